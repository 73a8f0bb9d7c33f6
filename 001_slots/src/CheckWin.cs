/*
 * Scores the stopped reels: GetLines turns each pattern in Data.lineIndexes into a numbered Line
 * of the five reels' visible symbols, and OnEnter keeps each active line's best-paying symbol as a
 * WinMarker and counts bonus symbols in every visible cell. Results land in the static
 * MainSceneEnv fields, then a Win event is sent or the action finishes.
 */
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using slots;

[ActionCategory("Gambling")]
[HutongGames.PlayMaker.Tooltip("Check Win")]
public class CheckWin : FsmStateAction
{
	[CheckForComponent(typeof(string))]
	[RequiredField]
	public FsmString superGameSymbolName;
	
	public Transform[] reels;

	[RequiredField]
	public int superGameCount = 3;
	
	public CheckWin()
	{			
	}
	
	Line[] GetLines()
	{
		List<Line> lines = new List<Line>();
		for(int l = 0; l < Data.lineIndexes.Length;l ++)
		{
			string[] syms = new string[5];
			for(int s = 0; s < 5; s ++)
			{
				string[] symbols = reels[s].GetComponent<ReelScript>().LastThree;
				// Each pattern entry picks row 0 to 2 of reel s, top row first.
				syms[s] = symbols[Data.lineIndexes[l][s]];
			}
			lines.Add(new Line(syms, l+1));
		}
		return lines.ToArray();
	}
	
	int SymbolCount(string symbolName)
	{
		int count = 0;
		foreach(var reel in reels)
		{
			var symbols =reel.GetComponent<ReelScript>().LastThree;
			foreach(var symbol in symbols)
			{
				if( symbol == symbolName)
					count ++;
			}
		}
		return count;
	}
	
	public override void OnEnter()
	{
		MainSceneEnv.currentLines = GetLines();
		MainSceneEnv.superGame = 0;
		MainSceneEnv.markers = null;
		List<WinMarker> markers = new List<WinMarker>();
		foreach(var l in MainSceneEnv.currentLines)
		{
			if(l.id <= PlayMakerGlobals.Instance.Variables.GetFsmInt("Lines").Value)
			{
				Debug.Log("TakeLine:"+l.id.ToString());
				WinMarker marker = new WinMarker(null, 0, null);
				
				foreach(var symbol in Data.symbols)
				{
					int w = symbol.GetWinValue(l);
					// Strictly greater keeps the earliest symbol on a tie; a line paying 0 for
					// every symbol adds no marker.
					if(w >  marker.Win)
					{
						marker.Win = w;
						marker.WinLine = l;
						marker.WinSymbol = symbol;
					}
				}
				
				if(marker.Win > 0)
				{
					markers.Add(marker);
				}
			}
				
		}
		
		int superCount = SymbolCount(superGameSymbolName.Value);
		if( superCount  >= superGameCount)
		{
			MainSceneEnv.superGame = superCount;
			
			PlayMakerGlobals.Instance.Variables.GetFsmInt( "SuperGame").Value = MainSceneEnv.superGame;
		}
		
		MainSceneEnv.markers = markers.ToArray();
		if(MainSceneEnv.markers.Length > 0 || MainSceneEnv.superGame > 0)
		{
			// Sending Win instead of calling Finish lets the FSM take its Win transition.
			Owner.GetComponent<PlayMakerFSM>().SendEvent("Win");
		}
		else
		{
			Finish();
		}
	}
	
	public override void OnUpdate()
	{
		
	}
}
