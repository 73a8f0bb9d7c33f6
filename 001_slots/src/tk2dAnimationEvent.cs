/*
 * Turns a sprite's animation callbacks into FSM events while its state is active. OnEnter
 * subscribes to the sprite's completion and frame-event callbacks and OnExit removes them, so the
 * handlers only fire in this state. The state stays open until one of the events moves the FSM on.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling"), Tooltip("Обработка событий анимации")]
public class Tk2DAnimationEvent : FsmStateAction {

	#region For the editor

	[RequiredField]
	[CheckForComponent(typeof(tk2dAnimatedSprite))]
	public FsmGameObject animatedSprite;

    [RequiredField]
    [CheckForComponent(typeof(String))]
	public FsmString animationNames;

	public FsmEvent finishEvent;
    public FsmEvent triggerEvent;

	#endregion

	public override void OnEnter()
	{
		tk2dAnimatedSprite sprite = animatedSprite.Value.GetComponent<tk2dAnimatedSprite>();
		sprite.animationCompleteDelegate += AnimationCompleteDelegate;
		sprite.animationEventDelegate += AnimationEventDelegate;
	}

	public override void OnExit()
	{
		tk2dAnimatedSprite sprite = animatedSprite.Value.GetComponent<tk2dAnimatedSprite>();
		sprite.animationCompleteDelegate -= AnimationCompleteDelegate;
		sprite.animationEventDelegate -= AnimationEventDelegate;
	}

	void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		// animationNames is a comma-separated list, such as Win,Fail, matched exactly against the
		// clip name, so spaces after commas would stop a match.
		if (Array.IndexOf(animationNames.Value.Split(','), sprite.CurrentClip.name) >= 0)
			Fsm.Event(finishEvent);
	}

	void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
		// Fires for every frame event on the sprite, whatever clip is playing.
		Fsm.Event(triggerEvent);
	}


}
