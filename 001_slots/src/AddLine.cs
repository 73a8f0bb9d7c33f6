/*
 * Adds two lines on each state entry and wraps past 9 to 1, so the count cycles 1, 3, 5, 7, 9.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using slots;

[ActionCategory("Gambling")]
[HutongGames.PlayMaker.Tooltip("Add Line Value")]
public class AddLine : FsmStateAction
{
	[RequiredField]		
	[CheckForComponent(typeof(int))]
	public FsmInt lines;
	
	public override void OnEnter()
	{
		lines.Value += 2;
		
		if(lines.Value > 9)
		{
			lines.Value = 1;
		}
		
		Finish();
	}
	
	public override void OnUpdate()
	{
		
	}
}
