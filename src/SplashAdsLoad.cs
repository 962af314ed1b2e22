/*
 * After a one-second delay at scene start, requests an interstitial, a rewarded video and a banner
 * to load.
 */
using UnityEngine;
using System.Collections;

public class SplashAdsLoad : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(1);
		JalleraAndIOSWrapper.instance.interstitialAdLoad();
		JalleraAndIOSWrapper.instance.rewardedVideoLoad();
		JalleraAndIOSWrapper.instance.loadBanner();
	}
}
