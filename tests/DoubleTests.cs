/*
 * Checks the double-up round: DoubleCheckWin lays a card for each step along a marker, DoubleInit
 * clears them, the small-card history keeps the last five choices, and the ready action finishes
 * at once.
 */
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class DoubleTests : SceneTest
{
	[Fact]
	public void CardsArePlacedAlongTheMarkerAndClearedForANewRound()
	{
		tk2dAnimatedSprite prefab = Animated("Card", Clip("Win"), Clip("Fail"));
		prefab.spriteNames.AddRange(new[] { "black", "Red" });
		DoubleCardMarker marker = Add<DoubleCardMarker>("Double");
		marker.cardPrefab = prefab.gameObject;
		marker.marker = Add<Transform>("Marker", 1, 2).transform;
		marker.dx = 0.5f;
		PlayMakerFSM fsm = Run(new DoubleCheckWin { marker = marker.gameObject });
		// The first run, with both variables at 0, laid a card; setting step 1 and colour 1 before
		// "Again" lays the second.
		fsm.FsmVariables.GetFsmInt("currentStep").Value = 1;
		fsm.FsmVariables.GetFsmInt("CardVol").Value = 1;
		fsm.SendEvent("Again");
		tk2dAnimatedSprite first = marker.marker.GetChild(0).GetComponent<tk2dAnimatedSprite>(), last = marker.marker.GetChild(1).GetComponent<tk2dAnimatedSprite>();
		Assert.Equal(new Vector3(1, 2, 0), first.transform.position);
		// Each step moves a card dx 0.5 to the right and 0.01 nearer the camera: step 1 lands at
		// (1.5, 2, -0.01).
		Assert.Equal(new Vector3(1.5f, 2, -0.01f), last.transform.position);
		Assert.True(Shows(first, "black") && !Shown(first));
		Assert.True(Shows(last, "Red") && Shown(last));

		marker.playWin();
		Assert.Equal("Win", last.CurrentClip.name);
		marker.playFail();
		// Win and fail clips play only on the last card laid.
		Assert.True(last.Playing && last.CurrentClip.name == "Fail" && !first.Playing);

		Run(new DoubleInit { marker = marker.gameObject });
		// The extra frame lets the destroyed cards go at the frame's end, after which the
		// references compare equal to null.
		Loop.Frame(Frame);
		Assert.Equal(0, marker.marker.GetChildCount());
		Assert.True(first == null && last == null);
	}

	[Fact]
	public void TheHistoryShowsTheSelectedColoursAndShiftsWhenFull()
	{
		DoubleSmallCardController history = Add<DoubleSmallCardController>("History");
		history.sCard = Enumerable.Range(0, 5).Select(i => Add<tk2dSprite>("Small")).ToArray();
		foreach (tk2dSprite card in history.sCard) card.spriteNames.AddRange(new[] { "BlackSmall", "RedSmall" });
		history.fsm = Add<PlayMakerFSM>("Machine");
		history.resetCards();
		Assert.False(history.sCard.Any(Shown));
		// Six choices into five cards: step % 2 gives 1,0,1,0,1,0, and once the row is full it
		// shifts, leaving 0,1,0,1,0.
		for (int step = 1; step <= 6; step++)
		{
			history.fsm.FsmVariables.GetFsmInt("SelectedCardVol").Value = step % 2;
			history.showSelectedCard(step);
		}
		Assert.True(history.sCard.All(Shown));
		Assert.Equal(new[] { 0, 1, 0, 1, 0 }, history.sCard.Select(c => c.spriteId));
	}

	[Fact]
	public void TheDoubleUpIsReadyAtOnce()
	{
		Assert.Equal("Done", State(Run(new DoubleReadyAction())));
	}
}
