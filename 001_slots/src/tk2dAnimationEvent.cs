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
	}


}
