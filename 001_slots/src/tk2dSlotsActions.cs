/*
 * Holds the actions that present a spin's result, plus the static MainSceneEnv they share with
 * CheckWin. ShowLines lights payline sprites. ShowSuperGame animates the bonus symbol on every
 * reel and then fires winEvent. ShowWinLines reveals each winning marker in turn and adds its
 * payout to win. MainSceneEnv keeps the last check's lines, markers and bonus count, and the
 * symbol pools the reels shuffle from.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using slots;

[ActionCategory("Gambling")]
[HutongGames.PlayMaker.Tooltip("Show Lines sprites")]
public class ShowLines : FsmStateAction
{
	[RequiredField]
	[CheckForComponent(typeof(tk2dSprite))]
	public FsmGameObject[] lineSprites;
	
	[CheckForComponent(typeof(int))]
	public FsmInt lines;
	
	[CheckForComponent(typeof(int))]
	public FsmInt[] winLines = new FsmInt[0];
	
	public override void OnEnter()
	{
		if(this.winLines.Length > 0)
		{
			for(int i = 0; i < lineSprites.Length; i ++)
			{
				lineSprites[i].Value.renderer.enabled =  false;
			}
		

			for(int i = 0; i < winLines.Length; i ++)
			{
				lineSprites[winLines[i].Value].Value.renderer.enabled = true;
			}
		}
		else
		{
			for(int i = 0; i < lineSprites.Length; i ++)
			{
				if((lines.Value - 1)>=i)
				{
					lineSprites[i].Value.renderer.enabled =  true;
				}
				else
				{
					lineSprites[i].Value.renderer.enabled =  false;
				}
			}
		}
		
		Finish();
	}
	
	public override void OnUpdate()
	{
		
	}
}

[ActionCategory("Gambling")]
[HutongGames.PlayMaker.Tooltip("Show SuperGame Win Symbols")]
public class ShowSuperGame : FsmStateAction
{
	[RequiredField]
	[CheckForComponent(typeof(ReelScript))]
	public FsmGameObject[] reels;
	
	[RequiredField]
	[CheckForComponent(typeof(string))]
	public FsmString superGameSymbolName;

	
	[RequiredField]
	[CheckForComponent(typeof(float))]
	public FsmFloat symbolsDelay = 0.3f;
	
	[RequiredField]
	public FsmEvent winEvent;
	
	private float deltaTime;
	
	public override void OnEnter()
	{
		this.deltaTime = 0;
		
		Debug.Log("SSSSSSSS:"+MainSceneEnv.superGame.ToString());
		
		// superGame is 0 when CheckWin found fewer bonus symbols than its threshold.
		if(MainSceneEnv.superGame == 0)
		{
			Finish();
		} 
		else
		{
			foreach(var reel in reels)
			{
				reel.Value.GetComponent<ReelScript>().PlaySymbol(superGameSymbolName.Value);
			}
		}
	}
	
	public override void OnUpdate()
	{
		deltaTime += Time.deltaTime;
		
		// After symbolsDelay seconds, winEvent moves the FSM on.
		if(deltaTime > symbolsDelay.Value)
		{
			Fsm.Event(winEvent);
		}
	}
	
}

[ActionCategory("Gambling")]
[HutongGames.PlayMaker.Tooltip("Show Win Lines")]
public class ShowWinLines : FsmStateAction
{
	[RequiredField]
	[CheckForComponent(typeof(tk2dSprite))]
	public FsmGameObject[] lineSprites;
	
	[CheckForComponent(typeof(int))]
	public FsmInt win;
	
	[CheckForComponent(typeof(float))]
	public FsmFloat lineDelay = 0.3f;
	
	
	private float deltaTime;
	
	[HutongGames.PlayMaker.Tooltip("The GameObject with the AudioSource component.")]
	[CheckForComponent(typeof(AudioSource))]
	[RequiredField]
	public FsmOwnerDefault audioGameObject;
	
	[HutongGames.PlayMaker.Tooltip("Optionally play a 'one shot' AudioClip.")]
	[ObjectType(typeof(AudioClip))]
	public FsmObject oneShotClip;
	
	private int index;
	
	[RequiredField]
	public FsmInt bet;
	
	public override void OnEnter()
	{
		
		index = 0;
	}
	
	public override void OnUpdate()
	{
		deltaTime += Time.deltaTime;
		
	
		// With no markers the action finishes on its first update.
		if(MainSceneEnv.markers.Length == 0)
		{
			Finish();
		}
		
		// One marker per lineDelay: with 0.3 s and three markers, lines light at about 0.3, 0.6
		// and 0.9 s and the action finishes near 1.2 s.
		if(deltaTime > lineDelay.Value)
		{
			if(index < MainSceneEnv.markers.Length)
			{
				var go = base.Fsm.GetOwnerDefaultTarget(audioGameObject);
				
				go.audio.clip = oneShotClip.Value as AudioClip;
				go.audio.Play();
				
				// Marker line ids start at 1, sprite indexes at 0.
				lineSprites[MainSceneEnv.markers[index].WinLine.id - 1].Value.renderer.enabled = true;
				// Each line pays its symbol value times bet; CalculateWin adds the total win to
				// credits.
				win.Value += MainSceneEnv.markers[index].Win * bet.Value;
				index ++;	
			}
			else
			{
				Finish();
			}
				

			// Subtracting keeps the leftover time, so the reveal pace holds when frames are long.
			deltaTime -= lineDelay.Value;
		}
	}
	
}

public class MainSceneEnv
{
	public static Line[] currentLines;
	public static WinMarker[] markers;
	
	/// <summary>
	/// Repeats set how often a symbol is dealt: here S4 fills 11 of 58 entries. Each pool must hold
	/// at least tailCount names.
	/// </summary>
	public static string[] normal_symbols = new string[]{ "S1", "S1", "S2", "S2", "S2", "S3", "S3", "S3", "S4", "S4", "S4", "S4", "S4", "S4", "S4", "S4", "S4", "S4", "S4", "S5", "S5", "S5", "S5", "S5", "S5", "S5", "S5", "S5", "S5", "S6", "S6", "S6", "S6", "S6", "S6", "S6", "S6", "S7", "S7", "S7", "S7", "S7", "S8", "S8", "S8", "S8", "S8", "S8", "S8", "S8", "S8", "S9", "S9", "S9", "S9", "S9", "S9", "S9" };
	public static string[] debug_symbols = new string[]{ "S1", "S1", "S2", "S2", "S3", "S3", "S4", "S4", "S4", "S4", "S4", "S4", "S4", "S4", "S4", "S4", "S4", "S5", "S5", "S5", "S5", "S5", "S5", "S5", "S5", "S5", "S5", "S6", "S6", "S6", "S6", "S6", "S6", "S6", "S6", "S7", "S7", "S7", "S7", "S7", "S8", "S8", "S8", "S8", "S8", "S8", "S8", "S8", "S8", "S9", "S9", "S9", "S9", "S9", "S9", "S9" };
	
	public static string[] symbols
	{
		get
		{
			// Read on every access, so toggling the global Debug flag switches pools for the next
			// shuffle.
			if(PlayMakerGlobals.Instance.Variables.GetFsmBool("Debug").Value)
			{
				return debug_symbols;
			}
			return normal_symbols;
		}
	}
	/// <summary>
	/// Bonus symbol count from the last CheckWin, or 0 below its threshold.
	/// </summary>
	public static int superGame = 0;
}
