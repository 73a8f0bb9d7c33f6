/*
 * Checks the HeyzapAdapter buttons and the HeyzapLib calls by capturing, through NativeOutput,
 * what the native bridge prints for each call. Adapter sizes the screen and button textures so
 * click points can be worked out; Click turns a top-based GUI point into a mouse press and release
 * over two frames. HeyzapLib keeps its listeners and receiver in static members, so the listener
 * test clears them first.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HeyzapTests : SceneTest
{
	// The adapter on a 1000 px high screen: both buttons 50 px high, the check-in one 100 px wide.
	static HeyzapAdapter Adapter()
	{
		// With textures 100 px high drawn 50 px high, the big check-in button is 100 px wide and
		// the round one 30 px.
		Screen.width = 1200;
		Screen.height = 1000;
		HeyzapAdapter adapter = Add<HeyzapAdapter>("Heyzap");
		adapter.heyzapButtonBig = new GUIStyle { normal = { background = new Texture2D(200, 100) } };
		adapter.heyzapButtonCIrcle = new GUIStyle { normal = { background = new Texture2D(60, 100) } };
		return adapter;
	}

	// A click at a point of the GUI, whose y counts from the top.
	static string Click(float x, float y)
	{
		return NativeOutput(() =>
		{
			// Mouse y counts from the bottom, so the GUI's top-based y is flipped.
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
			Input.mouseButton = true;
			Loop.Frame(Frame);
			Input.mouseButton = false;
			Loop.Frame(Frame);
		});
	}

	[Fact]
	public void StartLoadsHeyzapInDebugModeAndRequestsAnInterstitial()
	{
		HeyzapAdapter adapter = Adapter();
		StringWriter log = new StringWriter();
		// Standard error is swapped for a writer to catch the interstitial request's log line, and
		// put back in finally.
		TextWriter console = Console.Error;
		Console.SetError(log);
		try { Assert.Contains("load(1)", NativeOutput(() => Loop.Frame(Frame))); }
		finally { Console.SetError(console); }
		Assert.Contains("AdMob: interstitial ad requested", log.ToString());
	}

	[Fact]
	public void TheButtonsCheckInAndSubmitTheLastCreditsUnlessHidden()
	{
		HeyzapAdapter adapter = Adapter();
		// The adapter starts on this frame before credits are set.
		Loop.Frame(Frame);
		adapter.Heyzap_updateCredits(1234);
		// The check-in button spans x 600 to 700 and y 90 to 140, so 699,139 hits it and 701
		// misses.
		Assert.Contains("checkin(\"\")", Click(600 + 99, 90 + 49));
		Assert.Equal("", Click(600 + 101, 95));
		// The round button spans x 400 to 430 and submits the last credits passed to
		// Heyzap_updateCredits.
		Assert.Contains("submitScore(\"1234\", \"1234 credits\", \"1F3\")", Click(400 + 29, 95));
		Assert.Equal("", Click(400 + 31, 95));

		adapter.Heyzap_toggleButtons(false);
		// While hidden neither button answers a click.
		Assert.Equal("", Click(610, 95) + Click(410, 95));
		adapter.Heyzap_toggleButtons(true);
		Assert.Contains("checkin", Click(610, 95));
	}

	[Fact]
	public void LevelRequestsWaitForAListenerAndAdStatesNeedOne()
	{
		string heard = null;
		// Listeners are static, so both are cleared before the test.
		HeyzapLib.setLevelRequestListener(null);
		HeyzapLib.setAdDisplayListener(null);
		// An ad state sent with no listener set goes nowhere.
		HeyzapLib.setAdDisplayStateS("shown");
		HeyzapLib.requestLevelS("old");
		// Only the latest request waits; a new listener gets "level2", not "old".
		HeyzapLib.requestLevelS("level2");
		HeyzapLib.setLevelRequestListener(level => heard = level);
		Assert.Equal("level2", heard);
		HeyzapLib.setLevelRequestListener(null);
		// The waiting request is delivered once, so this listener hears nothing until a new
		// request comes.
		HeyzapLib.setLevelRequestListener(level => heard = "again " + level);
		Assert.Equal("level2", heard);

		// initReceiver makes the object that the native side calls back on.
		HeyzapLib.initReceiver();
		UnityEngine.Object.FindObjectsOfType<HeyzapLib>()[0].requestLevel("level3");
		Assert.Equal("again level3", heard);
		HeyzapLib.setAdDisplayListener(state => heard = state);
		UnityEngine.Object.FindObjectsOfType<HeyzapLib>()[0].setAdDisplayState("clicked");
		Assert.Equal("clicked", heard);
	}

	[Fact]
	public void EveryCallReachesTheBridgeWithOneReceiver()
	{
		string output = NativeOutput(() =>
		{
			HeyzapLib.load(false);
			HeyzapLib.load(true, "app");
			HeyzapLib.load(HeyzapLib.FLAG_NO_NOTIFICATION, "app", "url");
			HeyzapLib.unlockAchievement(new[] { "a1", "a2" });
			HeyzapLib.checkin();
			HeyzapLib.showLeaderboards();
			HeyzapLib.promptCheckin();
			HeyzapLib.showInterstitialAdForTag("tag");
			HeyzapLib.showInterstitialAd();
			HeyzapLib.showBannerAd(HeyzapLib.POSITION_TOP);
			HeyzapLib.showBannerAdForTag(HeyzapLib.POSITION_BOTTOM, "tag");
			HeyzapLib.hideBannerAd();
			HeyzapLib.enableAds();
			HeyzapLib.setFlags(HeyzapLib.FLAG_SUBTLE_NOTIFICATION);
			HeyzapLib.submitScore("1", "one", "L");
			HeyzapLib.showAchievements();
			Assert.True(HeyzapLib.isSupported());
			Assert.False(HeyzapLib.isInterstitialAdAvailable());
		});
		// Every load still leaves a single receiver object in the scene.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<HeyzapLib>());
		// Each call must appear in the output as it reached the bridge, prefixed "heyzapbridge: ",
		// with flags and positions in their passed form.
		foreach (string call in new[] { "load(0)", "load(1)", "load(8388608)", "unlockAchievement(\"a1,a2\")", "checkin(\"\")", "showLeaderboards(\"\")",
			"promptCheckin()", "showInterstitialAdForTag(\"tag\")", "showInterstitialAd()", "showBannerAd(\"top\")", "showBannerAdForTag(\"bottom\", \"tag\")",
			"hideBannerAd()", "enableAds()", "setFlags(16777216)", "submitScore(\"1\", \"one\", \"L\")", "showAchievements()", "isSupported()", "isInterstitialAdAvailable()" })
			Assert.Contains("heyzapbridge: " + call, output);
	}
}
