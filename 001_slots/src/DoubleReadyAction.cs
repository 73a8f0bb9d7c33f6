/*
 * Finishes immediately, so its state only marks a point the FSM passes through.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling"),Tooltip ("Double Ready")]
public class DoubleReadyAction:FsmStateAction
{
	public override void OnEnter()
	{
		Finish();	
	}
	
	void Update ()
	{
	}
}
