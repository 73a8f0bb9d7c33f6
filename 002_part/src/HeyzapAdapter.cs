/*
 * Draws two image buttons that call into HeyzapLib: one checks in, the other submits the stored
 * credits as a score. Other code sets credits and visibility through the two public methods, and
 * Start must size the buttons from their textures before OnGUI can draw them.
 */
using UnityEngine;

public class HeyzapAdapter : MonoBehaviour {

	public GUIStyle heyzapButtonBig;
	private int heyzapButtonBig_width;
	private int heyzapButtonBig_height;
	
	public GUIStyle heyzapButtonCIrcle;
	private int heyzapButtonCIrcle_width;
	private int heyzapButtonCIrcle_height;

	private bool isShowButtons = true;

	private int credits;

	public void Heyzap_updateCredits (int updCredits){
		this.credits = updCredits;
	}

	public void Heyzap_toggleButtons (bool isShow){
		this.isShowButtons = isShow;
	}
	
	// Use this for initialization
	void Start () {
		heyzapButtonCIrcle_height = (int)(Screen.height * 0.05f);
		// Keeps the texture's aspect ratio with integer math, e.g. a screen height of 800 gives a
		// height of 40, so a 200x100 texture becomes 80 wide.
		heyzapButtonCIrcle_width = heyzapButtonCIrcle.normal.background.width * heyzapButtonCIrcle_height / heyzapButtonCIrcle.normal.background.height;
		heyzapButtonBig_height = heyzapButtonCIrcle_height;
		heyzapButtonBig_width  = heyzapButtonBig.normal.background.width * heyzapButtonBig_height / heyzapButtonBig.normal.background.height;
		
		bool debugMode = true;//To enable logging
		HeyzapLib.load(debugMode);
		
		AdmobAd.Instance().LoadInterstitialAd (false);
	}
	
	void OnGUI () {
		if (!isShowButtons) {
			return;
		}
		//Check-in
		if(GUI.Button((new Rect(Screen.width / 2, Screen.height / 11, heyzapButtonBig_width, heyzapButtonBig_height)), string.Empty, heyzapButtonBig)){
			HeyzapLib.checkin();
		}
		//Posting score
		if(GUI.Button((new Rect(Screen.width/3, Screen.height / 11, heyzapButtonCIrcle_width, heyzapButtonCIrcle_height)), string.Empty, heyzapButtonCIrcle)){
			
			// The raw credit count is the score and the labelled text is what players see.
			HeyzapLib.submitScore (credits+"",credits+" credits","1F3");
		}			
	}
}
