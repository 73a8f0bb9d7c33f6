/*
 * Sets up the next round of the first bonus game. While currStep is at most the FSM's maxStep, it
 * rerolls the empty rocks, shows and plays the rocks, and switches the cave sprite to the one
 * named cave plus the step. Past maxStep it hides the rocks and the cave instead.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling"),Tooltip ("Bonus1 Reset Rocks")]
public class Bonus1Reset:FsmStateAction
{
    
    [RequiredField]
    [CheckForComponent(typeof(RocksController))]
    public FsmGameObject rocks;

	[CheckForComponent(typeof(AnimationController))]
    [RequiredField]
	public FsmGameObject animation;

	[CheckForComponent(typeof(int))]
	[RequiredField]
	public FsmInt currStep;

	
	public override void OnEnter()
	{
        int maxStep = Fsm.GetFsmInt("maxStep").Value;
        tk2dSprite s = Fsm.GetFsmGameObject("cave").Value.GetComponent<tk2dSprite>();

        if (currStep.Value <= maxStep) {
        rocks.Value.GetComponent<RocksController>().reset();         
        animation.Value.GetComponent<AnimationController>().showRocks();
        
        // Example: currStep 2 selects the sprite named cave2.
        s.spriteId = s.GetSpriteIdByName("cave" + currStep.Value);
        s.renderer.enabled = true; 
        }else{
            animation.Value.GetComponent<AnimationController>().hideRocks(); 
            s.renderer.enabled = false;
        }

		Finish();
	}
	
	void Update ()
	{
	}
}
