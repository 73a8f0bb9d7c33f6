/*
 * Before the first bonus game starts, stops and hides the rock-fail and angel sprites left from an
 * earlier failure.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling"),Tooltip ("Bonus1 INIT")]
public class Bonus1Init:FsmStateAction
{
    

	[CheckForComponent(typeof(AnimationController))]
    [RequiredField]
	public FsmGameObject animation;

	
	public override void OnEnter()
	{
        animation.Value.GetComponent<AnimationController>().stopRockFail();
		Finish();
	}
	
	void Update ()
	{
	}
}
