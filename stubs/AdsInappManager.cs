// Stand-in for the game's ad and in-app manager, which talks to the ad networks. No ad network is
// reachable here: each show method prints one line saying what was asked, and no video is ever
// available.
using UnityEngine;

/// <summary>
/// One instance is kept across scenes, as MusicManager keeps itself.
/// </summary>
public class AdsInappManager : MonoBehaviour {

	private static AdsInappManager instance = null;

	void Awake () {
		if (instance) {
			DestroyImmediate (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			instance = this;
		}
	}

	void OnDestroy () {
		if (instance == this) instance = null;
	}

	public void showInterstitialAd () {
		System.Console.WriteLine ("Ads: an interstitial ad was asked for (no ad network here)");
	}

	public void showVideoAd () {
		System.Console.WriteLine ("Ads: a video ad was asked for (no ad network here)");
	}

	public void showMoreApps () {
		System.Console.WriteLine ("Ads: the more apps page was asked for (no ad network here)");
	}

	public void showRateUs () {
		System.Console.WriteLine ("Ads: the rating page was asked for (no store here)");
	}

	public bool _isChartboostHasRewardedVideo () {
		return false;
	}

	public bool isLeadboltVideoAvailable () {
		return false;
	}

	public bool isUnityAdsVideoAvailable () {
		return false;
	}
}
