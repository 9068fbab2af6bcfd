// Stand-in for the Chartboost ad service (ChartboostSDK): a plain stand-in; caching marks an ad
// ready, a show prints what it shows, and a cached rewarded video is watched to its end.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static bool rewardedVideoCached;
		public static event Action<CBLocation> didCompleteRewardedVideo;

		public static void cacheInterstitial(CBLocation location)
		{
		}

		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine("[chartboost] interstitial shown");
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			rewardedVideoCached = true;
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return rewardedVideoCached;
		}

		public static void showRewardedVideo(CBLocation location)
		{
			bool cached = rewardedVideoCached;
			rewardedVideoCached = false;
			Console.WriteLine("[chartboost] rewarded video shown");
			if (cached && didCompleteRewardedVideo != null)
			{
				didCompleteRewardedVideo(location);
			}
		}

		public static void showMoreApps(CBLocation location)
		{
			Console.WriteLine("[chartboost] more apps shown");
		}
	}
}
