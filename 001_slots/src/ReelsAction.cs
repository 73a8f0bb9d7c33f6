/*
 * Spins every listed reel on state entry, then finishes on the first update in which none reports
 * Spining; a single moving reel is enough to wait another frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using slots;

[ActionCategory("Gambling")]
[HutongGames.PlayMaker.Tooltip("掷色子 动作")]
public class ReelsAction : FsmStateAction
{
	[RequiredField]
	[CheckForComponent(typeof(ReelScript))]
	public FsmGameObject[] gameObjects;

	private bool started;
	
	public override void OnEnter()
	{			
		started = false;
		
		foreach(var go in gameObjects)
		{
			go.Value.GetComponent<ReelScript>().Spin();
		}
		
		started = true;
	}
	
	public override void OnUpdate()
	{
		if(started)
		{
			foreach(var go in this.gameObjects)
			{
				if(go.Value.GetComponent<ReelScript>().Spining)
					return;
			}
			
			Finish();
		}
	}
}
