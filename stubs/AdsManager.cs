// Stand-in for the ad service: no ads are shown; each request is printed.
using UnityEngine;

public class AdsManager
{
	static readonly AdsManager shared = new AdsManager();
	public static AdsManager SharedObject() { return shared; }
	public void ShowBanner() { Engine.Out.WriteLine("Ads: show banner"); }
	public void HideBanner() { Engine.Out.WriteLine("Ads: hide banner"); }
	public void ShowInterstitialAd() { Engine.Out.WriteLine("Ads: show interstitial"); }
}
