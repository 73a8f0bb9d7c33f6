/*
 * Checks the first bonus round and the barrel and raft steps by running each game action in a
 * PlayMakerFSM and reading sprites, clips, variables and the state reached. Cave builds the scene,
 * points the controllers at one machine that waits in "Done", and runs a frame; the test then sets
 * the action's object fields and sends "Again" to run it in "Run". Events that controllers raise
 * are seen by swapping their fsm for a Listener, whose state names the event heard. The barrel and
 * raft tests use Run instead, so their action runs on that first frame.
 */
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class BonusTests : SceneTest
{
	/// <summary>
	/// Set by Cave and read by the test that called it; xUnit makes a new instance for each test,
	/// so nothing carries over.
	/// </summary>
	AnimationController controller;
	ManController man;
	RocksController rocks;
	tk2dSprite cave;

	// The cave scene: rocks, the man and the fail animations, with a machine that holds the
	// action and the variables the scene gives it, waiting in "Done" for "Again".
	PlayMakerFSM Cave(FsmStateAction action, int step, params string[] events)
	{
		controller = Add<AnimationController>("Bonus");
		controller.rockFail = Animated("RockFail", Clip("Fall"));
		controller.angel = Animated("Angel", Clip("Fly", true, "angelSings"));
		// Five rocks whose Shine clip loops, since Clip plays once only when its second argument
		// is true.
		controller.Rocks = Enumerable.Range(0, 5).Select(i => Animated("Rock", Clip("Shine", false))).ToArray();
		man = controller.gameObject.AddComponent<ManController>();
		// TakeRock plays once and raises "rockTaken" on its second frame, which the walking test
		// waits for.
		man.man = Animated("Man", Clip("WalkRight", false), Clip("WalkLeft", false), Clip("Stay", false), Clip("TakeRock", true, "rockTaken"));
		// The places the man stands on, one unit apart; the position checks in the walking test
		// rely on these values.
		man.xPos = new float[] { 0, 1, 2, 3, 4 };
		man.moveTime = 0.2f;
		cave = Add<tk2dSprite>("Cave");
		cave.spriteNames.AddRange(new[] { "cave0", "cave1", "cave2", "cave3" });
		rocks = Add<RocksController>("Rocks");
		PlayMakerFSM fsm = Machine(new[] { action }, events);
		// All three raise their events on, and read their variables from, this one machine.
		controller.fsm = man.fsm = rocks.fsm = fsm;
		fsm.FsmVariables.GetFsmInt("CurrentStep").Value = step;
		fsm.FsmVariables.GetFsmInt("maxStep").Value = 3;
		fsm.FsmVariables.GetFsmGameObject("cave").Value = cave.gameObject;
		// Starting in "Done" keeps the action from running before the test fills in its fields;
		// "Again" then leads to "Run".
		fsm.Fsm.StartState = "Done";
		Loop.Frame(Frame);
		return fsm;
	}

	[Fact]
	public void Bonus1StartStopsAndHidesTheFailAnimations()
	{
		Bonus1Init init = new Bonus1Init();
		PlayMakerFSM fsm = Cave(init, 0);
		init.animation = controller.gameObject;
		// The fail animations are started first so the test can see the init action stop and hide
		// them.
		controller.playRockFail();
		controller.angel.renderer.enabled = true;
		controller.angel.Play();
		fsm.SendEvent("Again");
		Assert.False(Shown(controller.rockFail) || controller.rockFail.Playing || Shown(controller.angel) || controller.angel.Playing);
	}

	[Fact]
	public void NewRocksHideAsManyLosingRocksAsTheStepUpToTheLastStep()
	{
		Bonus1Reset reset = new Bonus1Reset();
		PlayMakerFSM fsm = Cave(reset, 2);
		reset.rocks = rocks.gameObject;
		reset.animation = controller.gameObject;
		reset.currStep = fsm.FsmVariables.GetFsmInt("CurrentStep");
		controller.hideRocks();
		fsm.SendEvent("Again");
		// At step 2 exactly two of the five rocks pay nothing (getWin 0); all rocks show and
		// shine, and the cave shows its third sprite.
		Assert.Equal(2, Enumerable.Range(0, 5).Count(i => rocks.getWin(i) == 0));
		Assert.All(controller.Rocks, r => Assert.True(Shown(r) && r.Playing));
		Assert.True(Shown(cave) && Shows(cave, "cave2"));

		// 4 is past maxStep 3 set by Cave, so the reset hides the cave and every rock.
		reset.currStep.Value = 4;
		fsm.SendEvent("Again");
		Assert.False(Shown(cave) || controller.Rocks.Any(Shown));
	}

	[Fact]
	public void PickingARockPaysTheBetTimesItsMultiplierOrFails()
	{
		FsmInt prize = 0, bonusWon = 10;
		Bonus1CheckWin check = new Bonus1CheckWin { prize = prize, bonusWon = bonusWon, tBet = 3 };
		PlayMakerFSM fsm = Cave(check, 3, "doWin", "doFail");
		check.rocks = rocks.gameObject;
		rocks.reset();
		// After reset the test takes the first losing and the first winning rock so both outcomes
		// are checked.
		int losing = Enumerable.Range(0, 5).First(i => rocks.getWin(i) == 0), winning = Enumerable.Range(0, 5).First(i => rocks.getWin(i) > 0);
		fsm.FsmVariables.GetFsmInt("CurrentChecked").Value = losing;
		fsm.SendEvent("Again");
		Assert.Equal("doFail", State(fsm));
		// The losing pick leaves prize at 0.
		Assert.Equal(0, prize.Value);
		fsm.FsmVariables.GetFsmInt("CurrentChecked").Value = winning;
		fsm.SendEvent("Again");
		Assert.Equal("doWin", State(fsm));
		// prize divided by tBet 3 must be one of the multipliers; a 30 pays 90, for example.
		Assert.Contains(prize.Value / 3, new[] { 25, 30, 35, 40, 45, 50 });
		// bonusWon keeps its starting 10 through the fail and gains exactly the prize on the win.
		Assert.Equal(10 + prize.Value, bonusWon.Value);
	}

	[Fact]
	public void TheManWalksToTheNextPlaceTurningAtTheEnds()
	{
		PlayMakerFSM fsm = Cave(new DoubleReadyAction(), 0);
		PlayMakerFSM listener = Listener("onStay", "rockTaken");
		// The listener takes the man's events, so the state it reaches shows which event was sent.
		man.fsm = listener;
		man.StartMove();
		Assert.Equal("WalkRight", man.man.CurrentClip.name);
		// Eight frames are about 0.27 s, past moveTime 0.2; the range lets the walk fall a little
		// short of place 1.
		Loop.Frame(Frame, 8);
		Assert.Equal("onStay", State(listener));
		Assert.InRange(man.man.transform.position.x, 0.8f, 1.01f);
		man.StopMove();
		// StopMove puts the man exactly on his place and plays Stay.
		Assert.Equal(1f, man.man.transform.position.x);
		Assert.Equal("Stay", man.man.CurrentClip.name);

		// From the last place the next move turns him round, so he walks left and stops on 3.
		man.moveTo(4);
		man.StartMove();
		Assert.Equal("WalkLeft", man.man.CurrentClip.name);
		man.StopMove();
		Assert.Equal(3f, man.man.transform.position.x);

		// A fresh listener, because one already in "onStay" has no transition to "rockTaken".
		listener = Listener("onStay", "rockTaken");
		man.fsm = listener;
		man.takeRock();
		// Four frames are about 0.13 s, past the 0.1 s at which TakeRock reaches its second frame
		// and raises "rockTaken".
		Loop.Frame(Frame, 4);
		Assert.Equal("rockTaken", State(listener));
		man.hideMan();
		Assert.False(Shown(man.man));
	}

	[Fact]
	public void AFailHidesTheCaveThenPlaysTheRockFallAndTheAngel()
	{
		Bonus1Fail fail = new Bonus1Fail();
		PlayMakerFSM fsm = Cave(fail, 0);
		fail.animation = controller.gameObject;
		// The fall is stopped first so the test can see the fail action start it.
		controller.stopRockFail();
		PlayMakerFSM listener = Listener("angelSings");
		controller.fsm = listener;
		fsm.SendEvent("Again");
		Assert.False(Shown(cave) || Shown(man.man) || controller.Rocks.Any(Shown));
		Assert.True(Shown(controller.rockFail) && controller.rockFail.Playing);
		// Seven frames are about 0.23 s, longer than the two-frame Fall clip of 0.2 s, after which
		// the angel shows and plays.
		Loop.Frame(Frame, 7);
		Assert.True(Shown(controller.angel) && controller.angel.Playing);
		// By now the angel's clip has passed its second frame, raised "angelSings" and the angel
		// is hidden.
		Loop.Frame(Frame, 7);
		Assert.Equal("angelSings", State(listener));
		Assert.False(Shown(controller.angel));
	}

	[Fact]
	public void ASuccessfulFinishHidesTheCaveAndTheMan()
	{
		Bonus1SuccessFinish finish = new Bonus1SuccessFinish();
		PlayMakerFSM fsm = Cave(finish, 0);
		finish.animation = controller.gameObject;
		fsm.SendEvent("Again");
		Assert.False(Shown(cave) || Shown(man.man));
	}

	[Fact]
	public void BarrelsShowAsBarrelsThenAsBoardsFromStepTwo()
	{
		tk2dAnimatedSprite first = Animated("Barrel1", Clip("Barrel"), Clip("Board")), second = Animated("Barrel2", Clip("Barrel"), Clip("Board"));
		// Both barrels start hidden so ShowBarrels has to show them.
		first.renderer.enabled = second.renderer.enabled = false;
		Run(new ShowBarrels { barrel1 = first.gameObject, barrel2 = second.gameObject, step = 1 });
		Assert.True(first.CurrentClip.name == "Barrel" && second.CurrentClip.name == "Barrel" && Shown(first) && Shown(second));
		Run(new ShowBarrels { barrel1 = first.gameObject, barrel2 = second.gameObject, step = 2 });
		Assert.True(first.CurrentClip.name == "Board" && second.CurrentClip.name == "Board");
	}

	[Fact]
	public void ABarrelPaysAnyEntryOfItsStepsTableOrBowsOut()
	{
		tk2dAnimatedSprite barrel = Animated("Barrel", Clip("Barrel"), Clip("Bow"));
		FsmInt step = 0, bonusWin = 0, win = 0;
		PlayMakerFSM fsm = Run(new BarrelWinAction { barrel = barrel.gameObject, step = step, totalBet = 3, bonusWin = bonusWin, win = win,
			winEvent = new FsmEvent("Won"), loseEvent = new FsmEvent("Lost") }, "Won", "Lost");
		// At step 0 the barrel wins, hides, and moves step on to 1.
		Assert.Equal("Won", State(fsm));
		Assert.False(Shown(barrel));
		Assert.Equal(1, step.Value);
		HashSet<int> paid = new HashSet<int>();
		int total = bonusWin.Value;
		// Three hundred rounds from step 0 should draw every entry of the table; each pay is
		// bonusWin divided by totalBet 3.
		for (int i = 0; i < 300; i++)
		{
			step.Value = 0;
			fsm.SendEvent("Again");
			paid.Add(bonusWin.Value / 3);
			total += bonusWin.Value;
		}
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, paid.OrderBy(v => v));
		// win adds up every pay, the first round's included.
		Assert.Equal(total, win.Value);

		// At step 7 the barrel loses: it plays Bow and step stays at 7.
		step.Value = 7;
		fsm.SendEvent("Again");
		Assert.Equal("Lost", State(fsm));
		Assert.Equal("Bow", barrel.CurrentClip.name);
		Assert.Equal(7, step.Value);
	}

	[Fact]
	public void TheRaftShowsItsStep()
	{
		tk2dSprite raft = Add<tk2dSprite>("Raft");
		raft.spriteNames.AddRange(new[] { "r1", "r2", "r3" });
		// Step 0 hides the raft; step 3 shows its third sprite, "r3".
		Run(new ShowRaftProgressAction { raft = raft.gameObject, step = 0 });
		Assert.False(Shown(raft));
		Run(new ShowRaftProgressAction { raft = raft.gameObject, step = 3 });
		Assert.True(Shown(raft) && Shows(raft, "r3"));
	}
}
