// Stand-in for the AdMob plug-in (AdmobAd), not the plug-in itself: it shows no ad and prints one line a call.
using System;

public class AdmobAd
{
	public enum BannerAdType { Banner }

	public enum AdLayout { Top }

	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void Init(string publisherId)
	{
		Console.WriteLine("ad: init " + publisherId);
	}

	public void SetTestMode(bool testMode)
	{
		Console.WriteLine("ad: test mode " + (testMode ? "on" : "off"));
	}

	public void LoadInterstitialAd()
	{
		Console.WriteLine("ad: interstitial loaded");
	}

	public void ShowInterstitialAd()
	{
		Console.WriteLine("ad: interstitial shown");
	}

	public void LoadBannerAd(BannerAdType type, AdLayout layout)
	{
		Console.WriteLine("ad: banner loaded, " + type + " at the " + layout);
	}

	public void ShowBannerAd()
	{
		Console.WriteLine("ad: banner shown");
	}

	public void HideBannerAd()
	{
		Console.WriteLine("ad: banner hidden");
	}
}
