// The start: builds the main game's scene (MainScene) and runs it as the engine would: taps over the
// table, each new coin handed to a collector, a bell press, past the first interstitial, a quit that
// saves. RATING_SERVER points the rating download at a server (its 1stSBR.plist, 2ndSBR.plist, 3rdSBR.plist).
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		MainScene scene = MainScene.Build();
		string server = Environment.GetEnvironmentVariable("RATING_SERVER");
		if (!string.IsNullOrEmpty(server))
		{
			scene.Rating.serverUrl1 = server + "/1stSBR.plist";
			scene.Rating.serverUrl2 = server + "/2ndSBR.plist";
			scene.Rating.serverUrl3 = server + "/3rdSBR.plist";
		}
		scene.Root.SetActive(true);
		MainScene.Run(1.5f, 20);
		Console.WriteLine("At start: " + Labels(scene));
		// Taps over the table; each coin reaches a collector, every third the failed one.
		Vector3 tableOnScreen = Camera.main.WorldToScreenPoint(Vector3.zero);
		for (int i = 0; i < 6; i++)
		{
			MainScene.Click(tableOnScreen + new Vector3(20f * i - 50f, 40f, 0f));
			CoinBase coin = UnityEngine.Object.FindObjectOfType(typeof(CoinBase)) as CoinBase;
			if (coin)
			{
				string collector = i % 3 == 2 ? "ReceiveFailedcoin_Bet" : "Receivecoin_Bet";
				MainScene.Collide(coin, collector);
			}
			MainScene.Run(0.2f);
		}

		// Past three seconds, so the first interstitial shows, and on until the bell has drained.
		MainScene.Run(7f);
		Debug.Log("Bell indicator: " + scene.Bell.Indicator.localScale.y.ToString("0.00"));
		MainScene.Click(new Vector3(0.875f * Screen.width, Screen.height * (1f - 0.9f), 0f));
		Debug.Log("Bell indicator after the press: " + scene.Bell.Indicator.localScale.y.ToString("0.00"));
		MainScene.Run(1f);

		Console.WriteLine("On screen:");
		foreach (string drawn in GUI.drawn)
		{
			Console.WriteLine("  " + drawn);
		}
		Host.Quit();
		Console.WriteLine("At the end: " + Labels(scene));
	}

	static string Labels(MainScene scene)
	{
		return "Level " + scene.Score.Level.UI_Data.Text + ", coins " + scene.Score.CoinsCount.UI_Data.Text + ", score " + scene.Score.Score.UI_Data.Text;
	}
}
