/*
 * Sets up the two barrels for a pick in the second bonus game. From step 2 on they play the Board
 * clip, and before that the Barrel clip. The second sprite starts from frame 3 of the same clip,
 * and then both are made visible.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling"),Tooltip ("Show Barrel or Board")]
public class ShowBarrels:FsmStateAction
{
    [RequiredField]
    [CheckForComponent(typeof(tk2dAnimatedSprite))]
	public FsmGameObject barrel1;

    [CheckForComponent(typeof(tk2dAnimatedSprite))]
    [RequiredField]
    public FsmGameObject barrel2;

	[RequiredField]
    public FsmInt step;

	
	public override void OnEnter()
	{   

        if (step.Value >= 2 ) {
            barrel1.Value.GetComponent<tk2dAnimatedSprite>().Play("Board");
            barrel2.Value.GetComponent<tk2dAnimatedSprite>().PlayFromFrame("Board",3);

            
        }else {
            barrel1.Value.GetComponent<tk2dAnimatedSprite>().Play("Barrel");
            barrel2.Value.GetComponent<tk2dAnimatedSprite>().PlayFromFrame("Barrel",3);
        }

    
        barrel1.Value.renderer.enabled = true;
        barrel2.Value.renderer.enabled = true;
	}
	
	
}
