// Stand-in for the AdMob ads plug-in: it logs the interstitial request; no ad is ever served.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() { return instance; }

	public void LoadInterstitialAd(bool isHidden)
	{
		Debug.Log("AdMob: interstitial ad requested (hidden: " + isHidden + "); no ad is served");
	}
}
