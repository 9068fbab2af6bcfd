// Stand-in for the Unity Ads service (UnityEngine.Advertisements): a plain stand-in; a show prints
// what it shows and answers with nextResult, Finished unless the host sets another.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready;
		public static ShowResult nextResult = ShowResult.Finished;

		public static void Initialize(string appId, bool testMode)
		{
			ready = true;
		}

		public static bool isReady()
		{
			return ready;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("[unity ads] video shown: " + nextResult);
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(nextResult);
			}
		}
	}
}
