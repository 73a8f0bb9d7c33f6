/*
 * Starts a double-up game by having DoubleCardMarker destroy every card dealt in the previous one.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling"), Tooltip ("Double Init")]
public class DoubleInit:FsmStateAction
{
    [RequiredField]
    [CheckForComponent(typeof(DoubleCardMarker))]
	public FsmGameObject marker;

	public override void OnEnter()
	{	
        marker.Value.gameObject.GetComponent<DoubleCardMarker>().clearCards();
		Finish();
	}
	
	void Update ()
	{
	}
}
