/*
 * Shows the raft progress sprite for the current step. Step 0 hides it, and any other step shows
 * it with the sprite named r plus the step, such as r2 for step 2.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling"),Tooltip ("Show raft ")]
public class ShowRaftProgressAction:FsmStateAction
{
    [CheckForComponent(typeof(tk2dSprite))]
    [RequiredField]
	public FsmGameObject raft;

    [RequiredField]
	public FsmInt step;

	
	public override void OnEnter()
	{
        if (step.Value==0) {
            raft.Value.renderer.enabled = false;
        }else {
            raft.Value.renderer.enabled = true;
            raft.Value.GetComponent<tk2dSprite>().spriteId = raft.Value.GetComponent<tk2dSprite>().GetSpriteIdByName("r"+ step.Value.ToString());
        }		 
		Finish();
	}
	
	
}
