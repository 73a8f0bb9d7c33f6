// The start: does the engine's and the scene's part for rounds of the slot machine on the
// stand-ins. It builds the main screen, runs its state machine with the game's own actions, and
// takes the player's clicks from its arguments: bet, lines, spin, checkin, score.
using System;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Runs the slot machine without a display. Main builds a camera, the global and Main-FSM
/// variables, five reels with tiles and borders, three on-screen buttons, six counter texts and the
/// Heyzap adapter, then wires Main's states from the game's actions. Each command-line word becomes
/// a simulated press and release at a fixed screen point. After each press, settle runs frames
/// until Main is back in Idle with no reel spinning. The counters and three reel rows are then
/// printed, plus the win markers after a spin.
/// </summary>
static class Program
{
	/// <summary>
	/// One simulated frame is 1/30 s, so a 10 fps clip from Clip advances a third of a frame per
	/// Loop frame, which is one animation frame every three Loop frames.
	/// </summary>
	const float FrameTime = 1 / 30f;
	static readonly string[] symbolNames = { "S1", "S2", "S3", "S4", "S5", "S6", "S7", "S8", "S9" };
	static Camera view;

	static tk2dSpriteAnimationClip Clip(string name, tk2dSpriteAnimationClip.WrapMode wrapMode)
	{
		return new tk2dSpriteAnimationClip { name = name, frames = new[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() }, fps = 10, wrapMode = wrapMode };
	}

	static T Place<T>(string name, float x, float y) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		return go.AddComponent<T>();
	}

	// Puts an object under a point of the screen.
	static T OnScreen<T>(string name, float x, float y) where T : Component, new()
	{
		// The stub camera maps each pixel to 2 × 5 / 768 world units around the screen centre
		// (512, 384). With the camera at x, y 0, the point (200, 60) lands at about (-4.06,
		// -4.22).
		Vector3 at = view.ScreenPointToRay(new Vector3(x, y, 0)).origin;
		return Place<T>(name, at.x, at.y);
	}

	static void Click(float x, float y)
	{
		// The press lasts one frame and the release one more. Input.NextFrame at the start of the
		// first frame sees the button newly down, so GetMouseButtonDown is true only in that
		// frame, for both Update and OnGUI.
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseButton = true;
		Loop.Frame(FrameTime);
		Input.mouseButton = false;
		Loop.Frame(FrameTime);
	}

	static void Main(string[] args)
	{
		view = Place<Camera>("Main Camera", 0, 0);
		// Depth -10 puts the ray origins in front of the objects at z 0, and the stub's rays run
		// along +z, so they can reach the box colliders there.
		view.transform.position = new Vector3(0, 0, -10);
		FsmVariables globals = PlayMakerGlobals.Instance.Variables;
		globals.GetFsmFloat("ReelSpiningSmooth").Value = 12;
		globals.GetFsmBool("Debug").Value = false;
		globals.GetFsmInt("SuperGame").Value = 0;
		FsmInt lines = globals.GetFsmInt("Lines");
		lines.Value = 1;

		PlayMakerFSM main = Place<PlayMakerFSM>("Main", 0, 0);
		main.gameObject.AddComponent<AudioSource>();
		FsmVariables vars = main.FsmVariables;
		FsmInt credits = vars.GetFsmInt("Credits"), bet = vars.GetFsmInt("Bet"), totalBet = vars.GetFsmInt("TotalBet");
		FsmInt win = vars.GetFsmInt("Win"), lastPaid = vars.GetFsmInt("LastPaid");
		credits.Value = 1000;
		bet.Value = 1;

		ReelScript[] reels = new ReelScript[5];
		for (int i = 0; i < reels.Length; i++)
		{
			reels[i] = Place<ReelScript>("Reel" + (i + 1), 2 * i - 4, -1);
			reels[i].gameObject.AddComponent<AudioSource>().clip = new AudioClip();
			reels[i].tailCount = 12 + 3 * i;
			reels[i].tile = Place<tk2dAnimatedSprite>("Tile", 2 * i - 4, -1);
			reels[i].tile.transform.parent = reels[i].transform;
			// Clip ids 0 to 8 are S1 to S9 and ids 9 to 17 are their _Anim clips, so each symbol's
			// animated clip sits nine ids after its still one.
			reels[i].tile.library = symbolNames.Select(s => Clip(s, tk2dSpriteAnimationClip.WrapMode.Loop))
				.Concat(symbolNames.Select(s => Clip(s + "_Anim", tk2dSpriteAnimationClip.WrapMode.Loop))).ToArray();
			Reel border = Place<Reel>("Border" + (i + 1), 2 * i - 4, 0);
			for (int b = 0; b < 2; b++)
			{
				border.reelBorder[b] = Place<tk2dAnimatedSprite>("Border", 2 * i - 4, 2 * b - 1);
				border.reelBorder[b].library = new[] { Clip("ReelSpin", tk2dSpriteAnimationClip.WrapMode.Loop), Clip("ReelStop", tk2dSpriteAnimationClip.WrapMode.Once) };
			}
			reels[i].reelBackground = border.transform;
		}
		FsmGameObject[] reelObjects = reels.Select(r => (FsmGameObject)r.gameObject).ToArray();
		FsmGameObject[] lineSprites = Enumerable.Range(1, 9).Select(n => (FsmGameObject)Place<tk2dSprite>("Line" + n, 0, 0).gameObject).ToArray();

		string[] clicks = { "bet", "lines", "spin" };
		string[] events = { "Bet", "Lines", "Spin" };
		tk2dFSMButton[] buttons = new tk2dFSMButton[3];
		for (int i = 0; i < buttons.Length; i++)
		{
			// Button i sits at screen point (200 + 300i, 60), the same point Click uses for it
			// below. Its sprite ids are up 0, down 1 and disable 2.
			tk2dSprite sprite = OnScreen<tk2dSprite>(events[i], 200 + 300 * i, 60);
			sprite.spriteNames.AddRange(new[] { "up", "down", "disable" });
			buttons[i] = sprite.gameObject.AddComponent<tk2dFSMButton>();
			buttons[i].fsms = new[] { main };
			buttons[i].eventName = events[i];
		}
		FsmGameObject[] buttonObjects = buttons.Select(b => (FsmGameObject)b.gameObject).ToArray();

		string[] shown = { "Credits", "Win", "LastPaid", "Bet", "Lines", "TotalBet" };
		tk2dTextMesh[] texts = new tk2dTextMesh[shown.Length];
		for (int i = 0; i < shown.Length; i++)
		{
			texts[i] = OnScreen<tk2dTextMesh>(shown[i], 100 + 150 * i, 740);
			tk2dFSMVariableIntText text = texts[i].gameObject.AddComponent<tk2dFSMVariableIntText>();
			// Lines is kept among the globals rather than in Main's variables, and it is the only
			// counter given no fsm.
			text.fsm = shown[i] == "Lines" ? null : main;
			text.variableName = shown[i];
		}

		HeyzapAdapter heyzap = Place<HeyzapAdapter>("Heyzap", 0, 0);
		heyzap.heyzapButtonBig = new GUIStyle { normal = { background = new Texture2D(200, 100) } };
		heyzap.heyzapButtonCIrcle = new GUIStyle { normal = { background = new Texture2D(100, 100) } };

		FsmString container = "slots.state";
		FsmInt[] kept = { credits, bet, lines };
		Fsm fsm = main.Fsm;
		// Added first, Start becomes the stub's start state, and its defaults pair with kept in
		// order: 1000, 1, 1. A round runs Idle, Spin and CheckWin, then either Collect directly or
		// SuperGame and WinLines first, and returns to Idle.
		fsm.AddState("Start", new ReadIntState { vars = kept, defaults = new FsmInt[] { 1000, 1, 1 }, containerName = container })
			.AddTransition("FINISHED", "Idle");
		fsm.AddState("Idle", new CalculateTotalBetValue { bet = bet, liles = lines, totalBet = totalBet },
			new ShowLines { lineSprites = lineSprites, lines = lines },
			new Tk2DButtonAction { gameObjects = buttonObjects, bottonStates = Enumerable.Repeat(Tk2DButtonAction.tk2dButtonStates.Enable, 3).ToArray() })
			.AddTransition("Bet", "AddBet").AddTransition("Lines", "AddLine").AddTransition("Spin", "Spin");
		fsm.AddState("AddBet", new AddBet { bet = bet }).AddTransition("FINISHED", "Idle");
		fsm.AddState("AddLine", new AddLine { lines = lines }).AddTransition("FINISHED", "Idle");
		fsm.AddState("Spin", new Tk2DButtonAction { gameObjects = buttonObjects, bottonStates = Enumerable.Repeat(Tk2DButtonAction.tk2dButtonStates.Disable, 3).ToArray() },
			new ReelsAction { gameObjects = reelObjects }).AddTransition("FINISHED", "CheckWin");
		fsm.AddState("CheckWin", new CheckWin { superGameSymbolName = "S1", reels = reels.Select(r => r.transform).ToArray() })
			.AddTransition("FINISHED", "Collect").AddTransition("Win", "SuperGame");
		fsm.AddState("SuperGame", new ShowSuperGame { reels = reelObjects, superGameSymbolName = "S1", winEvent = new FsmEvent("SuperGameShown") })
			.AddTransition("FINISHED", "WinLines").AddTransition("SuperGameShown", "WinLines");
		// A fresh FsmOwnerDefault has UseOwner, so audioGameObject resolves to Main, the object
		// given an AudioSource above.
		fsm.AddState("WinLines", new ShowWinLines { lineSprites = lineSprites, win = win, bet = bet, audioGameObject = new FsmOwnerDefault(), oneShotClip = new FsmObject { Value = new AudioClip() } })
			.AddTransition("FINISHED", "Collect");
		fsm.AddState("Collect", new CalculateWin { credits = credits, lastPaid = lastPaid, win = win }, new SaveIntState { vars = kept, containerName = container })
			.AddTransition("FINISHED", "Idle");

		// Runs frames until the machine is idle with the reels at rest, and one more for the texts to
		// follow; then hands the credits to the Heyzap adapter, as the scene does after each round.
		Action settle = () =>
		{
			// The loop stops once Main is in Idle and no reel reports Spining, or after 1000
			// frames, about 33 s of game time. Before the first frame Main has no active state,
			// because the stub enters Start from PlayMakerFSM.Start.
			for (int n = 0; n < 1000 && (fsm.ActiveState == null || fsm.ActiveState.Name != "Idle" || reels.Any(r => r.Spining)); n++) Loop.Frame(FrameTime);
			Loop.Frame(FrameTime);
			heyzap.Heyzap_updateCredits(credits.Value);
		};
		settle();

		// The middle of the Heyzap buttons' row, in screen coordinates.
		int guiY = Screen.height - Screen.height / 11 - (int)(Screen.height * 0.05f) / 2;
		foreach (string click in args)
		{
			int button = Array.IndexOf(clicks, click);
			if (button >= 0)
			{
				Click(200 + 300 * button, 60);
			}
			else if (click == "checkin")
			{
				// With the 768-pixel screen, guiY is 768 - 69 - 19 = 680, which GUI.Button reads
				// as 88 from the top. checkin presses at x 513 and score at 1024 / 3 + 1 = 342.
				Click(Screen.width / 2 + 1, guiY);
			}
			else if (click == "score")
			{
				Click(Screen.width / 3 + 1, guiY);
			}
			else
			{
				Console.WriteLine("unknown click '" + click + "', skipped");
				continue;
			}
			settle();

			Console.WriteLine("> " + click);
			Console.WriteLine(string.Join("  ", texts.Select(t => t.name + " " + t.shownText)));
			for (int row = 0; row < 3; row++)
				Console.WriteLine("  " + string.Join(" ", reels.Select(r => r.LastThree[row])));
			// Markers are printed only after a spin, each pay shown as the marker's Win times the
			// current bet.
			if (click == "spin")
				foreach (slots.WinMarker marker in MainSceneEnv.markers)
					Console.WriteLine("  line " + marker.WinLine.id + ": " + marker.WinSymbol + " pays " + marker.Win * bet.Value);
		}
	}
}
