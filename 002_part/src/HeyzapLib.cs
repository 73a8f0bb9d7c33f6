using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Static wrapper over the native heyzapbridge library. A single instance also stays alive as the
/// target of the requestLevel and setAdDisplayState messages.
/// </summary>
public class HeyzapLib: MonoBehaviour {

	/***

	FLAG_NO_HEYZAP_INSTALL_SPLASH
	disable Heyzap install splash screen
	
	***/
	public static int FLAG_NO_HEYZAP_INSTALL_SPLASH = (1 << 1);
	
	/***

	FLAG_NO_NOTIFICATION
	disable showing any notifications
	
	***/
	public static int FLAG_NO_NOTIFICATION = (1 << 23);
	/***

	FLAG_SUBTLE_NOTIFICATION
	make notifications very subtle so that they do not attract the
	user's attention, such as when only trying to report score
	
	***/
	public static int FLAG_SUBTLE_NOTIFICATION = (1 << 24);
	
	/***

	FLAG_MINIMAL_ACHIEVEMENT_DIALOG
	disable showing achievement dialog.  achievement/unlock call will return immediately
	
	***/
	public static int FLAG_MINIMAL_ACHIEVEMENT_DIALOG = (1 << 25);
	
	/***
	
	POSITION_TOP
	Specify the position as top.  Ad will be fixed on the top middle of the screen and adjust for screen width/height.
	
	***/
	public static string POSITION_TOP = "top";
	
	/***
	
	POSITION_BOTTOM
	Specify the position as bottom.  Ad will be fixed on the bottom middle of the screen and adjust for screen width/height.
	
	***/
	public static string POSITION_BOTTOM = "bottom";

	public static void load_platform(int b, string appID, string appURL) {
		load_platform(b);
	}

	public static void load_platform(int b, string appID) {
		load_platform(b);
	}

	/***

	load(bool b)

	Parameter b, set whether debug output should be produced to the Unity log output.  Enable for testing integration and see errors. Disable for production use.

	***/
	public static void load(bool b)	
	{
		// True becomes 1, which is bit 0. None of the FLAG_ constants use bit 0, so the bool
		// overloads carry no flags.
		load(b?1:0);
	}
	
	/***

	load(int b)

	Parameter b, set whether debug output should be produced to the Unity log output. Mux in behavior using flags, e.g. FLAG_NO_HEYZAP_INSTALL_SPLASH

	***/
	public static void load(int b) {
		// Creates the receiver before the bridge loads. initReceiver does nothing when a receiver
		// already exists, so repeated loads add no second object.
		initReceiver();
		load_platform(b);
	}
	
	
	
	/***

	load(bool b, string appID)

	Parameter b, set whether debug output should be produced to the Unity log output.  Enable for testing integration and see errors. Disable for production use.	

	***/	
	public static void load(bool b, string appID)
	{
		load(b?1:0, appID);
	}
	
	/***

	load(int b, string appID)

	Parameter b, Mux in behavior using flags, e.g. FLAG_NO_HEYZAP_INSTALL_SPLASH

	***/
	public static void load(int b, string appID) {
		initReceiver();
		load_platform(b, appID);
	}
	
	/***

	load(bool b, string appID, string appURL)
	
	Parameter b, set whether debug output should be produced to the Unity log output.  Enable for testing integration and see errors. Disable for production use.	

	***/
	public static void load(bool b, string appID, string appURL)
	{
		load(b?1:0, appID, appURL);
	}
	
	/***

	load(int b, string appID, string appURL)
	
	Parameter b, Mux in behavior using flags, e.g. FLAG_NO_HEYZAP_INSTALL_SPLASH	

	***/
	public static void load(int b, string appID, string appURL) {
		initReceiver();
		load_platform(b, appID, appURL);
	}
	public static void unlockAchievement(string[] achievementIds)
	{
		// Ids are sent as one comma-separated string, so an id that contains a comma would be
		// split. An empty array sends an empty string.
		unlockAchievement(string.Join(",",achievementIds));	
	}
	
	public static void initReceiver() {
		// Unity's == treats a destroyed component as null, so a destroyed receiver is recreated
		// here.
		if (_instance == null) {
			GameObject obj = new GameObject("HeyzapLib");
			// Keeps the receiver across scene loads so callbacks still have a target.
			Object.DontDestroyOnLoad (obj);
			_instance = obj.AddComponent<HeyzapLib>();
		}
	}
	
	public static void checkin() {
		checkin("");
	}
	
	/***

	showLeaderboards()
	
	Call to display leaderboards for current app.  Pass parameter to display for specific level
	
	***/

	public static void showLeaderboards() {
		showLeaderboards("");
	}
	
	/***

	setLevelRequestListener(LevelListener listener)
	
	Call to register a callback listener that is called with a level id when a player requests
	to view a leaderboard for its current level.
	
	***/
	public static void setLevelRequestListener(LevelListener listener) {
		levelRequestListener = listener;
		//Check to see if there is a request we haven't handled yet.
		if (pendingLevelId != null) {
			// Replays a level request that arrived before any listener was set.
			requestLevelS(pendingLevelId);	
		}
	}
	
	/***

	requestLevel(string levelId) - callback receiver
	
	This is the target that is called from Unity to initiate a request for a particular level.
	It sets up a callback to handle this level request
	
	***/
	
	public void requestLevel(string levelId) {
		requestLevelS(levelId);		
	}
	
	public static void requestLevelS(string levelId) {
		//If we have a listener, great.
		if (levelRequestListener != null) {
			levelRequestListener(levelId);
			// Cleared after delivery so a later setLevelRequestListener does not replay it.
			pendingLevelId = null;
		}
		//Otherwise, just store the level id and check for it later.
		else {
			// Only the most recent unhandled level id is kept; earlier ones are overwritten.
			pendingLevelId = levelId;	
		}
	}
	
	/***

	setAdDisplayListener(AdDisplayListener l)
	
	Call, passing a listener in order to receive callbacks when an
	ad is impressed/dismissed/clicked.
	
	***/
	public static void setAdDisplayListener(AdDisplayListener listener) {
		// Only one listener is held. Setting another replaces it, and null stops the callbacks.
		adDisplayListener = listener;
	}
	
	/***

	adDisplayState
	
	This is the target that is called from Unity to set the state of
	whether the ad is loaded/loading etc. You may use it from Objective C.
	
	***/
	public void setAdDisplayState(string state) {
		setAdDisplayStateS(state);
	}
	
	/***

	setAdDisplayState(String state)
	
	Call this from Objective-C to set the state of whether the ad is loaded/loading etc.
	
	***/	
	public static void setAdDisplayStateS(string state) {
		// Unlike level requests, ad states that arrive with no listener are dropped, not queued.
		if (adDisplayListener != null) {
			adDisplayListener(state);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	//This listener receives a callback when the user requests a leaderboard for a particular level.
	public delegate void LevelListener(string levelId);
	public delegate void AdDisplayListener(string action);
	
	//pendingLevelId - Because a leaderboard on a different level was requested before we had registered a listener
	//we should keep track of it to handle once we have one.
	private static LevelListener levelRequestListener;
	private static AdDisplayListener adDisplayListener;
	private static string pendingLevelId;
		
	private static HeyzapLib _instance;
	
	/// <summary>
	/// EntryPoint binds the native load function under a different name so it does not clash with
	/// the managed load overloads.
	/// </summary>
	[DllImport ("heyzapbridge", EntryPoint = "load")]
	public static extern void load_platform(int b);
	
	[DllImport ("heyzapbridge")]
	public static extern void promptCheckin();

	[DllImport ("heyzapbridge")]
	public static extern void showInterstitialAdForTag(string tag);

	[DllImport ("heyzapbridge")]
	public static extern void showInterstitialAd();
	
	[DllImport ("heyzapbridge")]
	public static extern void showBannerAd(string position);
	
	[DllImport ("heyzapbridge")]
	public static extern void showBannerAdForTag(string position, string tag);
	
	[DllImport ("heyzapbridge")]
	public static extern void hideBannerAd();
	
	[DllImport ("heyzapbridge")]
	public static extern void enableAds();

	[DllImport ("heyzapbridge")]
	public static extern void checkin(string s);
	
	/// <summary>
	/// The bool return uses default marshalling: a 4-byte int where any nonzero value means true.
	/// </summary>
	[DllImport ("heyzapbridge")]
	public static extern bool isSupported();
	
	[DllImport ("heyzapbridge")]
	public static extern void setFlags(int flags);
	
	[DllImport ("heyzapbridge")]
	public static extern void submitScore(string score, string displayScore, string levelId);

	[DllImport ("heyzapbridge")]
	public static extern void showLeaderboards(string levelId);
	
	[DllImport ("heyzapbridge")]
	public static extern void showAchievements();
	
	[DllImport ("heyzapbridge")]
	public static extern void unlockAchievement(string achievementIds);
	
	[DllImport ("heyzapbridge")]
	public static extern bool isInterstitialAdAvailable ();
}
