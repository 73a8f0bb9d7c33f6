/*
 * Moves the pending win into credits on state entry, records it in lastPaid and zeroes it; e.g.
 * win 40 on 100 credits leaves credits 140, lastPaid 40 and win 0.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using slots;

[ActionCategory("Gambling")]
[HutongGames.PlayMaker.Tooltip("Calculate Win Value")]
public class CalculateWin : FsmStateAction
{
	[RequiredField]
	[CheckForComponent(typeof(int))]
	public FsmInt credits;

	[RequiredField]
	[CheckForComponent(typeof(int))]
	public FsmInt lastPaid;

	[RequiredField]
	[CheckForComponent(typeof(int))]
	public FsmInt win;
						
	public override void OnEnter()
	{
		credits.Value += win.Value;
		lastPaid.Value = win.Value;
		win.Value = 0;
		
		Finish();
	}
	
}
