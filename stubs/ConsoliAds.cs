// A plain stand-in for the ConsoliAds ad mediation plug-in: it shows no ad, it logs what it would
// show, and reports each video as shown.
using UnityEngine;

public class ConsoliAds {
	public static readonly ConsoliAds Instance = new ConsoliAds ();

	public void ShowSequence (int sequence) {
		Debug.Log ("Ad sequence " + sequence);
	}

	public void HideBanner () {
		Debug.Log ("Ad banner hidden");
	}

	public bool ShowSupersonicRewardedVideo () {
		Debug.Log ("Ad rewarded video");
		return true;
	}

	public bool ShowAdmobInterstitial () {
		Debug.Log ("Ad interstitial");
		return true;
	}
}
