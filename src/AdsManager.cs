// The ad network is stood in by a printed line per request or show: no ad is fetched or shown.
using UnityEngine;

/// <summary>
/// Ads at launch, on entering play, on pause, at a challenge's start and at its end. None once ads
/// are removed (a bought pack or Removeads sets UserPrefs.isIgnoreAds).
/// </summary>
public class AdsManager : SingeltonBase<AdsManager> {

	public void DisplayAd () {
		if (UserPrefs.isIgnoreAds) {
			return;
		}
		Debug.Log ("ads: interstitial shown");
	}

	public void ShowMopubAdOnLevelEnd () {
		if (UserPrefs.isIgnoreAds) {
			return;
		}
		Debug.Log ("ads: level-end ad shown");
	}

	public void RequestForMopubAd () {
		if (UserPrefs.isIgnoreAds) {
			return;
		}
		Debug.Log ("ads: ad requested");
	}
}
