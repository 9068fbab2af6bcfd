// Stand-in for the AppLovin ad service: a plain stand-in; a preload makes one interstitial ready,
// a show prints it and uses it up.
using System;

public static class AppLovin
{
	public static bool interstitialPreloaded;

	public static void InitializeSdk()
	{
	}

	public static void PreloadInterstitial()
	{
		interstitialPreloaded = true;
	}

	public static bool HasPreloadedInterstitial()
	{
		return interstitialPreloaded;
	}

	public static void ShowInterstitial()
	{
		interstitialPreloaded = false;
		Console.WriteLine("[applovin] interstitial shown");
	}
}
