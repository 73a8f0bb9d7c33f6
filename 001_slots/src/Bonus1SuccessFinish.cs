/*
 * Ends the first bonus game after a successful run by hiding the cave sprite and the man.
 * ManController is looked up on the animation object.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling"),Tooltip ("Success finish Bonus1 Action")]
public class Bonus1SuccessFinish:FsmStateAction
{
    

    [RequiredField]
    [CheckForComponent(typeof(AnimationController))]
	public FsmGameObject animation;

	
	public override void OnEnter()
	{
        tk2dSprite s = Fsm.GetFsmGameObject("cave").Value.GetComponent<tk2dSprite>();
        s.renderer.enabled = false;
        animation.Value.GetComponent<ManController>().hideMan();  
		Finish();
	}
	
	void Update ()
	{
	}
}
