/*
 * Sets totalBet to bet times liles on state entry and finishes; for example, bet 5 with liles 9
 * gives 45.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Gambling")]
[HutongGames.PlayMaker.Tooltip("Calculate TotalBet Value")]
public class CalculateTotalBetValue : FsmStateAction
{
	[RequiredField]
	[CheckForComponent(typeof(int))]
	public FsmInt bet;
	
	[RequiredField]		
	[CheckForComponent(typeof(int))]
	public FsmInt liles;
	
	[RequiredField]		
	[CheckForComponent(typeof(int))]
	public FsmInt totalBet;
						
	public override void OnEnter()
	{
		totalBet.Value = bet.Value  * liles.Value;
		
		Finish();
	}
	
}
