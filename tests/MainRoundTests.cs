/*
 * Checks the main round: bet and line stepping, the total bet, line display, the reel spin, win
 * checking against the pay lines, the super-game animation, showing wins, collecting, and saving
 * numbers to a file. Reels builds five reels and lets them finish their starting spin, and InView
 * reads which symbols the tiles in each window show. Several tests set static members of
 * MainSceneEnv or global PlayMaker variables; one that swaps normal_symbols puts it back in
 * finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HutongGames.PlayMaker;
using slots;
using UnityEngine;
using Xunit;

public class MainRoundTests : SceneTest
{
	/// <summary>
	/// Each tile gets a clip for every name and for its "_Anim" form.
	/// </summary>
	static readonly string[] names = { "S1", "S2", "S3", "S4", "S5", "S6", "S7", "S8", "S9" };

	/// <summary>
	/// The first of the two border sprites each reel carries.
	/// </summary>
	static tk2dAnimatedSprite Border(ReelScript reel) { return reel.reelBackground.GetComponent<Reel>().reelBorder[0]; }

	// Five reels of the same length at rest after the spin they make when they start.
	static ReelScript[] Reels()
	{
		PlayMakerGlobals.Instance.Variables.GetFsmFloat("ReelSpiningSmooth").Value = 12;
		// With Debug off the reels draw from the normal symbol pool.
		PlayMakerGlobals.Instance.Variables.GetFsmBool("Debug").Value = false;
		ReelScript[] reels = new ReelScript[5];
		for (int i = 0; i < reels.Length; i++)
		{
			// Reels stand 2 units apart; each tile sits on its reel's x and is parented to it.
			reels[i] = Add<ReelScript>("Reel", 2 * i);
			reels[i].gameObject.AddComponent<AudioSource>().clip = new AudioClip();
			reels[i].tailCount = 12;
			reels[i].tile = Animated("Tile", names.Concat(names.Select(n => n + "_Anim")).Select(n => Clip(n, false)).ToArray());
			reels[i].tile.transform.position = new Vector3(2 * i, 0, 0);
			reels[i].tile.transform.parent = reels[i].transform;
			Reel border = Add<Reel>("Border");
			border.reelBorder = new[] { Animated("Top", Clip("ReelSpin", false), Clip("ReelStop")), Animated("Bottom", Clip("ReelSpin", false), Clip("ReelStop")) };
			reels[i].reelBackground = border.transform;
		}
		// Seventy frames, about 2.3 s, let the starting spin end.
		Loop.Frame(Frame, 70);
		return reels;
	}

	// The symbols of the three tiles in the reel's window, top to bottom.
	static string[] InView(ReelScript reel)
	{
		// Tiles between y -0.5 and 2.5 are the three in view; sorting by y downwards gives top to
		// bottom.
		return Enumerable.Range(0, reel.transform.GetChildCount()).Select(i => reel.transform.GetChild(i).GetComponent<tk2dAnimatedSprite>())
			.Where(t => t != null && t.transform.position.y > -0.5f && t.transform.position.y < 2.5f)
			.OrderByDescending(t => t.transform.position.y).Select(t => t.CurrentClip.name).ToArray();
	}

	[Fact]
	public void AddBetGoesUpToTenThenByFivesToTwentyFiveAndBackToOne()
	{
		FsmInt bet = 1;
		PlayMakerFSM fsm = Run(new AddBet { bet = bet });
		List<int> seen = new List<int> { bet.Value };
		for (int i = 0; i < 13; i++)
		{
			fsm.SendEvent("Again");
			seen.Add(bet.Value);
		}
		// Each "Again" steps the bet once: by one to 10, by five to 25, then back to 1.
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 25, 1, 2 }, seen);
	}

	[Fact]
	public void AddLineGoesByTwosToNineAndBackToOne()
	{
		FsmInt lines = 1;
		PlayMakerFSM fsm = Run(new AddLine { lines = lines });
		List<int> seen = new List<int> { lines.Value };
		for (int i = 0; i < 5; i++)
		{
			fsm.SendEvent("Again");
			seen.Add(lines.Value);
		}
		// Lines step 1, 3, 5, 7, 9 and wrap to 1.
		Assert.Equal(new[] { 3, 5, 7, 9, 1, 3 }, seen);
		Assert.Equal("Done", State(fsm));
	}

	[Fact]
	public void TotalBetIsBetTimesLines()
	{
		FsmInt totalBet = 0;
		// 5 × 9 = 45.
		Run(new CalculateTotalBetValue { bet = 5, liles = 9, totalBet = totalBet });
		Assert.Equal(45, totalBet.Value);
	}

	[Fact]
	public void ShowLinesShowsTheFirstLinesOrOnlyTheWinningOnes()
	{
		tk2dSprite[] sprites = Enumerable.Range(0, 9).Select(i => Add<tk2dSprite>("Line")).ToArray();
		Run(new ShowLines { lineSprites = Objects(sprites), lines = 3 });
		Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 9).Where(i => Shown(sprites[i])));
		Run(new ShowLines { lineSprites = Objects(sprites), lines = 3, winLines = new FsmInt[] { 1, 7 } });
		Assert.Equal(new[] { 1, 7 }, Enumerable.Range(0, 9).Where(i => Shown(sprites[i])));
	}

	[Fact]
	public void SpinSlidesEveryReelDownAndStopsOnTheSymbolsInView()
	{
		ReelScript[] reels = Reels();
		// The reels drew at random, so not all show the same three symbols.
		Assert.NotEqual(1, reels.Select(r => string.Join(" ", r.LastThree)).Distinct().Count());
		PlayMakerGlobals.Instance.Variables.GetFsmBool("Debug").Value = true;
		// With Debug on, the symbols in use are the debug ones.
		Assert.Same(MainSceneEnv.debug_symbols, MainSceneEnv.symbols);
		PlayMakerFSM fsm = Run(new ReelsAction { gameObjects = Objects(reels) });
		Assert.All(reels, r => Assert.Equal("ReelSpin", Border(r).CurrentClip.name));
		// On its first frame the spin dips the reel to y -0.3.
		Assert.Equal(-0.3f, reels[0].transform.position.y, 3);
		Assert.Equal("Run", State(fsm));

		Loop.Frame(Frame, 70);
		Assert.Equal("Done", State(fsm));
		foreach (ReelScript reel in reels)
		{
			Assert.False(reel.Spining);
			Assert.Equal("ReelStop", Border(reel).CurrentClip.name);
			Assert.True(reel.audio.isPlaying);
			// Each reel reports as LastThree the very symbols its tiles show.
			Assert.Equal(InView(reel), reel.LastThree);
		}
		// Return starts a new spin on every reel.
		Input.keys.Add(KeyCode.Return);
		Loop.Frame(Frame);
		Assert.All(reels, r => Assert.True(r.Spining));
	}

	[Fact]
	public void CheckWinPaysTheCountedLinesAndTriggersTheSuperGame()
	{
		string[] pool = MainSceneEnv.normal_symbols;
		MainSceneEnv.normal_symbols = Enumerable.Repeat("S4", 24).ToArray();
		try
		{
			ReelScript[] reels = Reels();
			PlayMakerGlobals.Instance.Variables.GetFsmInt("Lines").Value = 3;
			PlayMakerFSM fsm = Run(new CheckWin { reels = reels.Select(r => r.transform).ToArray(), superGameSymbolName = "S4" }, "Win");
			Assert.Equal("Win", State(fsm));
			Assert.Equal(new[] { 1, 2, 3 }, MainSceneEnv.markers.Select(m => m.WinLine.id));
			Assert.All(MainSceneEnv.markers, m => Assert.Equal("S4:20", m.WinSymbol + ":" + m.Win));
			Assert.Equal(15, PlayMakerGlobals.Instance.Variables.GetFsmInt("SuperGame").Value);
		}
		finally
		{
			MainSceneEnv.normal_symbols = pool;
		}
	}

	[Fact]
	public void CheckWinReadsTheNineLinesAndFinishesWhenNothingWon()
	{
		ReelScript[] reels = Reels();
		PlayMakerGlobals.Instance.Variables.GetFsmInt("Lines").Value = 0;
		PlayMakerFSM fsm = Run(new CheckWin { reels = reels.Select(r => r.transform).ToArray(), superGameSymbolName = "S0" }, "Win");
		Assert.Equal("Done", State(fsm));
		Assert.Empty(MainSceneEnv.markers);
		Assert.Equal(9, MainSceneEnv.currentLines.Length);
		for (int l = 0; l < 9; l++)
			for (int s = 0; s < 5; s++)
				Assert.Equal(reels[s].LastThree[Data.lineIndexes[l][s]], MainSceneEnv.currentLines[l][s].Name);
	}

	[Fact]
	public void ShowSuperGameAnimatesTheSymbolThenSendsItsEvent()
	{
		MainSceneEnv.superGame = 0;
		// With superGame 0 the action finishes at once without its event, even with no reels.
		Assert.Equal("Done", State(Run(new ShowSuperGame { reels = new FsmGameObject[0], superGameSymbolName = "S1" })));

		ReelScript[] reels = Reels();
		string symbol = reels[0].LastThree[0];
		MainSceneEnv.superGame = 3;
		PlayMakerFSM fsm = Run(new ShowSuperGame { reels = Objects(reels), superGameSymbolName = symbol, symbolsDelay = 0.2f, winEvent = new FsmEvent("Won") }, "Won");
		// Each tile showing the symbol switches to its "_Anim" clip; the others keep theirs.
		Assert.Equal(reels[0].LastThree.Select(s => s == symbol ? s + "_Anim" : s), InView(reels[0]));
		Assert.Equal("Run", State(fsm));
		// Six frames are 0.2 s, the symbolsDelay, after which the win event is sent.
		Loop.Frame(Frame, 6);
		Assert.Equal("Won", State(fsm));
	}

	[Fact]
	public void ShowWinLinesShowsEachWinningLineInTurnAndAddsItsPay()
	{
		tk2dSprite[] sprites = Enumerable.Range(0, 9).Select(i => Add<tk2dSprite>("Line")).ToArray();
		foreach (tk2dSprite s in sprites) s.renderer.enabled = false;
		string[] five = { "S4", "S4", "S4", "S1", "S1" };
		MainSceneEnv.markers = new[] { new WinMarker(Data.FindSymbol("S4"), 5, new Line(five, 2)), new WinMarker(Data.FindSymbol("S4"), 10, new Line(five, 5)) };
		FsmInt win = 0;
		AudioClip clip = new AudioClip();
		PlayMakerFSM fsm = Machine(new[] { new ShowWinLines { lineSprites = Objects(sprites), win = win, bet = 2, lineDelay = 0.11f,
			audioGameObject = new FsmOwnerDefault(), oneShotClip = new FsmObject { Value = clip } } });
		// The one-shot clip plays on this AudioSource, on the machine's own object.
		AudioSource audio = fsm.gameObject.AddComponent<AudioSource>();
		Loop.Frame(Frame, 4);
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, 9).Where(i => Shown(sprites[i])));
		Assert.Equal(10, win.Value);
		Assert.True(audio.clip == clip && audio.isPlaying);
		Loop.Frame(Frame, 10);
		Assert.Equal(new[] { 1, 4 }, Enumerable.Range(0, 9).Where(i => Shown(sprites[i])));
		Assert.Equal(30, win.Value);
		Assert.Equal("Done", State(fsm));

		MainSceneEnv.markers = new WinMarker[0];
		// With no markers the action finishes at once.
		Assert.Equal("Done", State(Run(new ShowWinLines { lineSprites = Objects(sprites), win = win, bet = 2 })));
	}

	[Fact]
	public void CollectAddsTheWinToTheCredits()
	{
		FsmInt credits = 100, lastPaid = 0, win = 30;
		Run(new CalculateWin { credits = credits, lastPaid = lastPaid, win = win });
		// Credits gain the win, lastPaid takes it and win goes back to 0.
		Assert.Equal(new[] { 130, 30, 0 }, new[] { credits.Value, lastPaid.Value, win.Value });
	}

	[Fact]
	public void SavedNumbersAreReadBackAndAMissingOrUnreadableFileGivesTheDefaults()
	{
		// A new temporary directory keeps the saved files of each run apart.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		string path = Path.Combine(Application.persistentDataPath, "state");
		Run(new SaveIntState { vars = new FsmInt[] { 5, 7, 9 }, containerName = "state" });
		// The numbers are stored in one line joined by colons.
		Assert.Equal("5:7:9", File.ReadAllText(path).Trim());

		FsmInt[] vars = { 1, 1, 1 }, defaults = { 100, 2, 3 };
		Run(new ReadIntState { vars = vars, defaults = defaults, containerName = "state" });
		Assert.Equal(new[] { 5, 7, 9 }, vars.Select(v => v.Value));
		Run(new ReadIntState { vars = vars, defaults = defaults, containerName = "missing" });
		Assert.Equal(new[] { 100, 2, 3 }, vars.Select(v => v.Value));
		// One entry that does not parse makes every variable take its default.
		File.WriteAllText(path, "5:x:9\n");
		Run(new ReadIntState { vars = vars, defaults = defaults, containerName = "state" });
		Assert.Equal(new[] { 100, 2, 3 }, vars.Select(v => v.Value));
	}
}
