// Stand-in for the ad service's wrapper (JalleraAndIOSWrapper): no ad is fetched or shown. Loading marks that kind of
// ad loaded; showing a loaded one prints a line naming it and uses it up; showing one that isn't loaded does nothing.
// There are no rewards.
using System;

public class JalleraAndIOSWrapper
{
	public static JalleraAndIOSWrapper instance = new JalleraAndIOSWrapper();
	bool interstitial, rewardedVideo;

	public void interstitialAdLoad() { interstitial = true; }
	public bool isInterstitialLoaded() { return interstitial; }

	public void interstitialAdShow()
	{
		if (interstitial) Console.WriteLine("Ad: interstitial shown");
		interstitial = false;
	}

	public void rewardedVideoLoad() { rewardedVideo = true; }
	public bool isRewardVideoLoaded() { return rewardedVideo; }

	public void rewardedVideoShow()
	{
		if (rewardedVideo) Console.WriteLine("Ad: rewarded video shown");
		rewardedVideo = false;
	}

	public void loadBanner() { Console.WriteLine("Ad: banner loaded"); }
	public void hideBanner() { Console.WriteLine("Ad: banner hidden"); }
}
