/*
 * Deals the next double-up card by passing the FSM's currentStep and CardVol to
 * DoubleCardMarker.addCard. That method places the card by step and picks black for 0 and red
 * otherwise.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling"),Tooltip ("Double Check Win Action")]
public class DoubleCheckWin:FsmStateAction
{
    
    [RequiredField]
    [CheckForComponent(typeof(DoubleCardMarker))]
    public FsmGameObject marker;
	
	public override void OnEnter()
	{	
        marker.Value.gameObject.GetComponent<DoubleCardMarker>().addCard(Fsm.GetFsmInt("currentStep").Value,Fsm.GetFsmInt("CardVol").Value);
		Finish();
	}
	
	void Update ()
	{
	}
}
