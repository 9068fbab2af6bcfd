/*
 * Checks rating behaviour. This covers downloading rating settings through a chain of plist URLs,
 * the rate-us popup's counter and reward, the rating menu's every-Nth rule, and GamePublic's
 * shared helpers. Downloads are answered by a local HttpListener on a background task while the
 * test thread pumps frames. Settings land in PlayerPrefs, which each download seeds with values it
 * can tell apart from the downloaded ones.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class RatingTests : GameTest
{
	/// <summary>A loopback HTTP server of the test's own, serving the plists it is given.</summary>
	private sealed class PlistServer : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();
		public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
		public readonly string Url;
		/// <summary>The path of the last request answered.</summary>
		public volatile string LastServed;

		public PlistServer()
		{
			// Binding port 0 lets the system pick a free loopback port. The probe is stopped so
			// HttpListener can take that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			listener.Prefixes.Add(Url);
			listener.Start();
			// Serve keeps running on a pool thread until the listener is closed.
			Task.Run(Serve);
		}

		private async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				// Closing the listener in Dispose makes GetContextAsync throw, which ends the
				// loop.
				try { context = await listener.GetContextAsync(); } catch (Exception) { return; }
				string file;
				// Paths are looked up without their leading slash, and unknown names get 404 with
				// the body "missing".
				context.Response.StatusCode = Files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out file) ? 200 : 404;
				byte[] body = Encoding.UTF8.GetBytes(file ?? "missing");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
				// This is set only after the response is closed, so a reader that sees the name
				// knows the answer was already sent. It is volatile because the test thread reads
				// it.
				LastServed = context.Request.Url.AbsolutePath.TrimStart('/');
			}
		}

		public void Dispose()
		{
			listener.Close();
		}
	}

	private static string Plist(string entries)
	{
		return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><plist version=\"1.0\"><dict>" + entries + "</dict></plist>";
	}

	/// <summary>
	/// The settings give rateCounter 3 and rateCounterAtOpening 5, but the stored counter is
	/// expected to be 5.
	/// </summary>
	private static readonly string Settings = Plist("<key>CanRate_</key><string>YES</string><key>CanshowCustomPopup</key><string>YES</string>"
		+ "<key>rateCounterAtOpening</key><integer>5</integer><key>rateCounterAtNormal</key><integer>10</integer><key>rateCounter</key><integer>3</integer>");

	/// <summary>
	/// The first server is down; the second serves the first plist, whose SBR key names the settings.
	/// Frames run until the settings are stored, or for 100 more once the settings request is answered,
	/// and for no longer than WWW's own timeout.
	/// </summary>
	private static void Download<T>(PlistServer server, string settingsFile) where T : MonoBehaviour, new()
	{
		// Key 7 is filler, and the SBR key points the downloader at the settings file on this
		// server.
		server.Files["1st.plist"] = Plist("<key>7</key><string>nothing</string><key>" + GameData.SBR + "</key><string>" + server.Url + settingsFile + "</string>");
		GameObject go = new GameObject("Rating");
		go.SetActive(false);
		T downloader = go.AddComponent<T>();
		// Port 1 refuses the connection, so the first URL fails and the second answers. The third
		// URL's file is never registered.
		typeof(T).GetField("serverUrl1").SetValue(downloader, "http://127.0.0.1:1/1st.plist");
		typeof(T).GetField("serverUrl2").SetValue(downloader, server.Url + "1st.plist");
		typeof(T).GetField("serverUrl3").SetValue(downloader, server.Url + "3rd.plist");
		// The settings would replace these seeded values, so rateCounter still at 99 means nothing
		// has been stored yet.
		PlayerPrefs.SetString("CanRate", "NO");
		PlayerPrefs.SetInt("rateCounterAtNormal", 1);
		PlayerPrefs.SetInt("rateCounter", 99);
		go.SetActive(true);
		int framesAfterAnswer = 100;
		// The loop stops after 1000 frames, when rateCounter changes, or 100 frames after the
		// settings file was served.
		for (int i = 0; i < 1000 && PlayerPrefs.GetInt("rateCounter") == 99 && framesAfterAnswer > 0; i++)
		{
			if (server.LastServed == settingsFile)
			{
				framesAfterAnswer--;
			}
			Host.Frame(0.1f);
			// The short sleep gives the server task and the download time to progress between
			// frames.
			Thread.Sleep(10);
		}
	}

	private static void AssertSettingsStored()
	{
		Assert.Equal("YES", PlayerPrefs.GetString("CanRate"));
		Assert.Equal("YES", PlayerPrefs.GetString("CanshowCustomPopup"));
		Assert.Equal(10, PlayerPrefs.GetInt("rateCounterAtNormal"));
		Assert.Equal(5, PlayerPrefs.GetInt("rateCounterAtOpening"));
		// rateCounter takes the opening value 5, not the plist's own rateCounter of 3.
		Assert.Equal(5, PlayerPrefs.GetInt("rateCounter"));
	}

	private static void AssertSettingsKept()
	{
		Assert.Equal("NO", PlayerPrefs.GetString("CanRate"));
		Assert.Equal(1, PlayerPrefs.GetInt("rateCounterAtNormal"));
		Assert.Equal(99, PlayerPrefs.GetInt("rateCounter"));
	}

	[Fact]
	public void DoRattingFallsOverAndStoresTheSecondPlistsSettings()
	{
		using (PlistServer server = new PlistServer())
		{
			server.Files["settings.plist"] = Settings;
			Download<DoRatting>(server, "settings.plist");
			AssertSettingsStored();
			Host.Clear();
			// The settings file is now missing, so the 404 leaves the seeded values unchanged.
			Download<DoRatting>(server, "missing.plist");
			AssertSettingsKept();
		}
	}

	[Fact]
	public void RattingDownloadObjectStoresTheSettingsWhereTheRatingMenuReadsThem()
	{
		using (PlistServer server = new PlistServer())
		{
			server.Files["settings.plist"] = Settings;
			Download<RattingDownloadObject>(server, "settings.plist");
			AssertSettingsStored();
			// After storing, the downloader's "Rating" object is gone, and showCustomRate(6) then
			// adds a RatingMenu under Panel.
			Assert.Null(GameObject.Find("Rating"));
			MainScene.Make("Panel", null, Vector3.zero);
			GamePublic.showCustomRate(6);
			Assert.NotNull(GameObject.Find("Panel/RatingMenu(Clone)"));
			Host.Clear();
			Download<RattingDownloadObject>(server, "missing.plist");
			AssertSettingsKept();
		}
	}

	[Fact]
	public void RateUsOpensAfterTheSetNumberOfCoinsWhenAllowedAndNotOnceDone()
	{
		PlayerPrefs.SetString("CanRate", "YES");
		PlayerPrefs.SetString("CanshowCustomPopup", "YES");
		PlayerPrefs.SetInt("rateCounter", 2);
		// With rateCounter at 2, the second tap opens the popup and resets the counter to
		// rateCounterAtNormal, which is 4.
		PlayerPrefs.SetInt("rateCounterAtNormal", 4);
		MainScene scene = StartMainScene();
		TapTable();
		Assert.False(scene.RateUsPopup.activeSelf);
		TapTable();
		Assert.True(scene.RateUsPopup.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("rateCounter"));
		GameObject rateButton = scene.RateUsPopup.GetComponent<CloseThroughTime>().rateUsButton;
		Assert.True(rateButton.activeSelf);
		// The popup closes itself after about 3 seconds.
		MainScene.Run(3.1f);
		Assert.False(scene.RateUsPopup.activeSelf);
		// Once RateUsDone is "true", four more taps, as many as rateCounterAtNormal, open nothing.
		PlayerPrefs.SetString("RateUsDone", "true");
		for (int i = 0; i < 4; i++)
		{
			TapTable();
		}
		Assert.False(scene.RateUsPopup.activeSelf);
		PlayerPrefs.SetString("CanshowCustomPopup", "NO");
		PlayerPrefs.SetString("RateUsDone", "false");
		// With CanshowCustomPopup set to "NO", RateUSEnable hides the rate button.
		RateUS.Instance.RateUSEnable();
		Assert.False(rateButton.activeSelf);
	}

	[Fact]
	public void RatingGivesFreeCoinsAndOpensTheStorePage()
	{
		MainScene scene = StartMainScene();
		scene.RateUsPopup.GetComponent<CloseThroughTime>().rateUsButton.SendMessage("SetPress", SendMessageOptions.RequireReceiver);
		// Rating adds 200 coins to the 30 start, marks RateUsDone and opens appURL.
		Assert.Equal("230", scene.Score.CoinsCount.UI_Data.Text);
		Assert.Equal("true", PlayerPrefs.GetString("RateUsDone"));
		Assert.Equal(GameData.appURL, Application.openedURL);
	}

	[Fact]
	public void RatingMenuShowsOnEveryNthGameOverUntilRated()
	{
		// With the stored counter at 3, a count of 4 shows nothing and a count of 3 shows the
		// menu.
		ES2.Save(Plist("<key>rateCounter</key><string>3</string><key>CanRate_</key><string>YES</string>"), GamePublic.sceneObjectFile + "?tag=Ratting");
		MainScene.Make("Panel", null, Vector3.zero);
		GamePublic.showCustomRate(4);
		Assert.Null(GameObject.Find("Panel/RatingMenu(Clone)"));
		GamePublic.showCustomRate(3);
		// Renaming the shown menu means the later Find can only match a newly created one.
		GameObject.Find("Panel/RatingMenu(Clone)").name = "Shown";
		// With isRating saved as true, no menu appears even at 6, a multiple of 3.
		ES2.Save(true, GamePublic.sceneObjectFile + "?tag=isRating");
		GamePublic.showCustomRate(6);
		Assert.Null(GameObject.Find("Panel/RatingMenu(Clone)"));
	}

	[Fact]
	public void SharedHelpersFollowTheirRules()
	{
		GamePublic.current_level = 0;
		// Goals run from 20 at level 0 to 240 at level 9.
		Assert.Equal(20, GamePublic.getGoalInlevel());
		GamePublic.current_level = 9;
		Assert.Equal(240, GamePublic.getGoalInlevel());
		GamePublic.current_city = 2;
		Assert.Equal(new[] { "Coffe", "Bottle", "Cocacola", "Milk" }, GamePublic.getDrinkInLevel(0));
		Assert.Equal(5, GamePublic.activeFoodInlevel().Count);
		GamePublic.current_city = 0;
		// City 0 has no drink and no active drinks.
		Assert.Null(GamePublic.getDrink());
		Assert.Empty(GamePublic.activeDrinkInLevel());
		GamePublic.current_city = 1;

		GamePublic.current_level = 3;
		GamePublic.nextDay();
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// From level 3, the first call loads GamePlay and the next loads Washing. At level 9,
		// nextDay loads WorldScene and the level stays at 9.
		GamePublic.nextDay();
		Assert.Equal("Washing", Application.loadedLevelName);
		GamePublic.current_level = 9;
		GamePublic.nextDay();
		Assert.Equal("WorldScene", Application.loadedLevelName);
		Assert.Equal(9, GamePublic.current_level);
		Assert.Equal("02:05", GamePublic.convertTimeToHumanReading(125f));
		// Seconds are cut down, not rounded: 59.6 shows as 00:59, and 125 as 02:05.
		Assert.Equal("00:59", GamePublic.convertTimeToHumanReading(59.6f));

		string file = GamePublic.sceneObjectFile + "?tag=";
		ES2.Save<long>(7, file + "totalGem");
		ES2.Save<long>(9, file + "totalGem2");
		ES2.Save<long>(50, file + "totalMoney2");
		ES2.Save(3, file + "totalStar0");
		ES2.Save(4, file + "totalStar39");
		ES2.Save(5, file + "totalStar392");
		// Profile 0 reads keys with no suffix, and profile 2 reads them with "2" appended. Stars
		// add totalStar0 and totalStar39 to 7 for profile 0, while profile 2 sees only
		// totalStar392, giving 5. Profile 0 has no totalMoney, so its coins are 0.
		Assert.Equal(new long[] { 7, 9, 50, 0, 7, 5 }, new[] { GamePublic.getGemsByProfile(0), GamePublic.getGemsByProfile(2), GamePublic.getCoinsByProfile(2), GamePublic.getCoinsByProfile(0), GamePublic.getStarsByProfile(0), GamePublic.getStarsByProfile(2) });
		GamePublic.selectProfile = "2";
		// getGems and getCoins follow selectProfile, here profile 2.
		Assert.Equal(new long[] { 9, 50 }, new[] { GamePublic.getGems(), GamePublic.getCoins() });

		Assert.True(GamePublic.isActiveCity("1"));
		Assert.False(GamePublic.isActiveCity("3"));
		GamePublic.updateCityActive("3");
		Assert.True(GamePublic.isActiveCity("3"));
		GamePublic.selectProfile = null;
		// City activation is kept per selected profile, so with selectProfile null, city 3 reads
		// inactive again.
		Assert.False(GamePublic.isActiveCity("3"));

		GameObject camera = MainScene.Make("Camera", MainScene.Make("UI Root", null, Vector3.zero).transform, Vector3.zero);
		MainScene.Make("Panel", camera.transform, Vector3.zero);
		GamePublic.openGemPanel();
		// The gem panel is created under UI Root/Camera/Panel.
		Assert.NotNull(GameObject.Find("UI Root/Camera/Panel/GemPanel(Clone)"));
		Assert.Contains(GamePublic.getRandomMessage(), GamePublic.localNotify);
	}
}
