/*
 * On a failed rock pick, hides the cave sprite, the rocks and the man, then starts the rock-fail
 * clip, whose end brings in the angel animation. Both AnimationController and ManController must
 * sit on the animation object.
 */
using HutongGames.PlayMaker;
using UnityEngine;
[ActionCategory("Gambling"),Tooltip ("Fail Logic & Animation")]
public class Bonus1Fail:FsmStateAction
{
    
    

    [RequiredField]
    [CheckForComponent(typeof(AnimationController))]
	public FsmGameObject animation;

	
	public override void OnEnter()
	{
        tk2dSprite s = Fsm.GetFsmGameObject("cave").Value.GetComponent<tk2dSprite>();
        s.renderer.enabled = false;

        animation.Value.GetComponent<AnimationController>().hideRocks();
        animation.Value.GetComponent<ManController>().hideMan();
        animation.Value.GetComponent<AnimationController>().playRockFail();

		Finish();	
	}
	
	void Update ()
	{
	}
}
