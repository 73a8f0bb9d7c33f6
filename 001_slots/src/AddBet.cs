/*
 * Steps the bet on each state entry, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using slots;

[ActionCategory("Gambling")]
[HutongGames.PlayMaker.Tooltip("Add Bet Value")]
public class AddBet : FsmStateAction
{
	[RequiredField]		
	[CheckForComponent(typeof(int))]
	public FsmInt bet;
	
	public override void OnEnter()
	{
		// The checks run in sequence, so 25 becomes 0 and then 1, 9 becomes 10, and 10, 15 and 20
		// rise by 5.
		if(bet.Value == 25)
		{
			bet.Value = 0;
		}
		if(bet.Value >= 10)
		{
			bet.Value += 5;
		}
		if(bet.Value < 10)
		{
			bet.Value ++;
		}
		Finish();
	}
	
	public override void OnUpdate()
	{
		
	}
}
