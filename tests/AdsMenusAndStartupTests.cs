/*
 * Drives the game's scripts through the engine imitation and checks the results. Each test builds
 * objects with MainScene.Make, advances time with MainScene.Run or Host.Frame, then checks log
 * text, PlayerPrefs, static fields or whether objects are active. Many tests add a component to an
 * inactive object and activate it afterwards, so its fields are already set when Host.Wake sends
 * Awake and OnEnable.
 */
using System.Text.RegularExpressions;
using System.Xml;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsMenusAndStartupTests : GameTest
{
	/// <summary>
	/// Counts the literal text across the whole log so far; Regex.Escape keeps the brackets in
	/// "[applovin] ..." from being read as a character class. Text without a network prefix counts
	/// the lines from both networks.
	/// </summary>
	private int Shown(string what)
	{
		return Regex.Matches(log.ToString(), Regex.Escape(what)).Count;
	}

	[Fact]
	public void InterstitialsShowThreeSecondsAfterStartAndEverySixtySeconds()
	{
		StartMainScene();
		MainScene.Run(2.8f);
		Assert.Equal(0, Shown("interstitial shown"));
		MainScene.Run(0.3f);
		// The runs of 2.8 and 0.3 together pass the three-second mark, and the first interstitial
		// is expected from AppLovin.
		Assert.Equal(1, Shown("[applovin] interstitial shown"));
		ADSManager.instance.ShowAdss();
		Assert.Equal(1, Shown("[chartboost] interstitial shown"));
		MainScene.Run(58f);
		// The total of 3 includes the Chartboost interstitial shown by hand through ShowAdss.
		Assert.Equal(3, Shown("interstitial shown"));
		MainScene.Run(60f);
		Assert.Equal(4, Shown("interstitial shown"));
	}

	[Fact]
	public void NoInterstitialsInThePaidEditionOrOnceAdsAreRemoved()
	{
		GameData.isProVersion = true;
		StartMainScene();
		MainScene.Run(65f);
		// Host.Clear resets objects, clock and input, but not GameData.isProVersion or
		// PlayerPrefs. The edition flag is therefore reset by hand, and CanNotShowAds is set after
		// the clear so the second start sees it.
		GameData.isProVersion = false;
		Host.Clear();
		PlayerPrefs.SetString("CanNotShowAds", "true");
		StartMainScene();
		MainScene.Run(65f);
		// The zero covers both 65-second runs: one in the paid edition, one with ads removed.
		Assert.Equal(0, Shown("interstitial shown"));
		Assert.Equal("true", PlayerPrefs.GetString("CanNotShowAds"));
	}

	[Fact]
	public void RewardVideoGivesTwoCoinsOnlyWhenFinished()
	{
		MainScene scene = StartMainScene();
		Chartboost.rewardedVideoCached = false;
		ADSManager.instance.MoreCoins();
		// 32 is the starting coin text here. A failed show and a Skipped result both leave it
		// unchanged.
		Assert.Equal("32", scene.Score.CoinsCount.UI_Data.Text);
		Advertisement.nextResult = ShowResult.Skipped;
		Chartboost.rewardedVideoCached = false;
		ADSManager.instance.MoreCoins();
		Assert.Equal("32", scene.Score.CoinsCount.UI_Data.Text);
		// With Unity Ads not ready, a cached Chartboost video is shown, whichever network is drawn.
		for (int start = 0; start < 2; start++)
		{
			Advertisement.ready = false;
			Chartboost.rewardedVideoCached = true;
			ADSManager.instance.MoreCoins();
			// 34 is the starting 32 plus the two reward coins. Each pass rebuilds the scene, so
			// the count starts again from 32.
			Assert.Equal(start == 0 ? "34" : "32", scene.Score.CoinsCount.UI_Data.Text);
			Host.Clear();
			scene = StartMainScene();
		}
	}

	private static MenuPanelButton Button(MenuPanelButton.ButtonState state, GameObject[] open, GameObject[] closed)
	{
		// The fields are set after AddComponent on an active object, so Awake and OnEnable have
		// already run without them.
		MenuPanelButton button = MainScene.Make(state.ToString(), null, Vector3.zero).AddComponent<MenuPanelButton>();
		button.buttonState = state;
		button.OpenMenu = open;
		button.ClosedMenu = closed;
		return button;
	}

	[Fact]
	public void MenuButtonsSwitchPanelsAndReachTheirTargets()
	{
		StartMainScene();
		GameObject shop = MainScene.Make("Shop", null, Vector3.zero);
		GameObject menu = MainScene.Make("Menu", null, Vector3.zero);
		shop.SetActive(false);
		// Menu is in both lists and ends up closed, so the test expects the closing list to take
		// effect after the opening one.
		Button(MenuPanelButton.ButtonState.coinskey, new[] { shop, menu }, new[] { menu }).SetPress();
		Assert.True(shop.activeSelf);
		Assert.False(menu.activeSelf);
		PlayerPrefs.SetInt("rateCounter", 1);
		PlayerPrefs.SetInt("rateCounterAtNormal", 8);
		Button(MenuPanelButton.ButtonState.Back, new[] { menu }, new[] { shop }).SetPress();
		Assert.True(menu.activeSelf);
		Assert.False(shop.activeSelf);
		// After the Back press, rateCounter is expected to hold the rateCounterAtNormal value of 8
		// instead of the 1 stored before it.
		Assert.Equal(8, PlayerPrefs.GetInt("rateCounter"));
		Button(MenuPanelButton.ButtonState.Facebook, null, null).SetPress();
		Assert.StartsWith("fb://profile/", Application.openedURL);
		Button(MenuPanelButton.ButtonState.MoreGames, null, null).SetPress();
		Assert.Equal(1, Shown("[chartboost] more apps shown"));
		Button(MenuPanelButton.ButtonState.GameCenter, null, null).SetPress();
		Assert.Equal(1, Shown("[social] leaderboard shown"));
	}

	[Fact]
	public void NoMenuButtonActsWithoutAnAdManager()
	{
		// StartMainScene is not called, so neither the shop panel nor the URL should change.
		GameObject shop = MainScene.Make("Shop", null, Vector3.zero);
		shop.SetActive(false);
		Button(MenuPanelButton.ButtonState.coinskey, new[] { shop }, new GameObject[0]).SetPress();
		Button(MenuPanelButton.ButtonState.Facebook, null, null).SetPress();
		Assert.False(shop.activeSelf);
		Assert.Equal(string.Empty, Application.openedURL);
	}

	[Fact]
	public void StoreButtonsHideOnlyInThePaidEdition()
	{
		for (int paid = 0; paid < 2; paid++)
		{
			GameData.isProVersion = paid == 1;
			GameObject holder = MainScene.Make("Buttons", null, Vector3.zero);
			// The holder stays inactive until both buttons are assigned. SetActive(true) then
			// sends Awake and OnEnable, and Host.Frame runs Start.
			holder.SetActive(false);
			HideButtons hide = holder.AddComponent<HideButtons>();
			hide.removeAdsbutton = MainScene.Make("RemoveAds", null, Vector3.zero);
			hide.restoreButton = MainScene.Make("Restore", null, Vector3.zero);
			holder.SetActive(true);
			Host.Frame(MainScene.FrameTime);
			Assert.Equal(paid == 0, hide.removeAdsbutton.activeSelf);
			Assert.Equal(paid == 0, hide.restoreButton.activeSelf);
		}
	}

	[Fact]
	public void EnableDisableGoSwitchesItsObjectsWithIt()
	{
		GameObject holder = MainScene.Make("Holder", null, Vector3.zero);
		holder.SetActive(false);
		EnableDisableGo go = holder.AddComponent<EnableDisableGo>();
		GameObject kept = MainScene.Make("Kept", null, Vector3.zero);
		GameObject gone = MainScene.Make("Gone", null, Vector3.zero);
		go.EnableObjects = new[] { kept, gone };
		kept.SetActive(false);
		gone.SetActive(false);
		holder.SetActive(true);
		Assert.True(kept.activeSelf && gone.activeSelf);
		// Destroy takes effect at the end of the next frame. Deactivating afterwards must still
		// switch off the surviving object despite the destroyed entry in the list.
		Object.Destroy(gone);
		Host.Frame(MainScene.FrameTime);
		holder.SetActive(false);
		Assert.False(kept.activeSelf);
	}

	private static string LoadedLanguage(SystemLanguage language)
	{
		Application.systemLanguage = language;
		GameObject holder = MainScene.Make("Localisation", null, Vector3.zero);
		holder.SetActive(false);
		holder.AddComponent<Localisation>().LandXML = new Object[] {
			new TextAsset(System.IO.File.ReadAllText("Languages/English.xml")),
			new TextAsset(System.IO.File.ReadAllText("Languages/Russian.xml")) };
		holder.SetActive(true);
		Host.Frame(MainScene.FrameTime);
		// Reads the private static rootElement by reflection to see which file was loaded. The XML
		// files are read from a Languages folder relative to the working directory.
		XmlElement root = (XmlElement)typeof(Localisation).GetField("rootElement", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		return root.GetAttribute("name");
	}

	[Fact]
	public void LanguageFileFollowsTheSystemLanguageAndFallsBackToEnglish()
	{
		Assert.Equal("Russian", LoadedLanguage(SystemLanguage.Russian));
		// German has no file of its own among the two given, so English is expected.
		Assert.Equal("English", LoadedLanguage(SystemLanguage.German));
	}

	[Fact]
	public void LoadingScreenLoadsTheMainGameAfterOneSecond()
	{
		MainScene.Make("Loading", null, Vector3.zero).AddComponent<AsyncLevelLoad>();
		MainScene.Run(0.9f);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		// The two runs total 1.1, which crosses the one-second mark.
		MainScene.Run(0.2f);
		Assert.Equal("MainGame", Application.loadedLevelName);
	}

	[Fact]
	public void EditionChoosesItsIds()
	{
		MainScene.Make("Free", null, Vector3.zero).AddComponent<GameData>();
		string freePack = GameData.coinPack1Id;
		Assert.NotNull(GameData.removeAdsId);
		// The static removeAdsId is cleared so that the Null check shows the paid edition leaving
		// it unset, rather than the value from the free run.
		GameData.removeAdsId = null;
		GameData.isProVersion = true;
		MainScene.Make("Paid", null, Vector3.zero).AddComponent<GameData>();
		Assert.NotEqual(freePack, GameData.coinPack1Id);
		Assert.Null(GameData.removeAdsId);
	}

	[Fact]
	public void SignInSetsTheLeaderboardOnlyOnSuccess()
	{
		Social.lastLeaderboard = null;
		StartMainScene();
		// Sign-in fails by default here, so no leaderboard is set and the failure is logged.
		Assert.Null(Social.lastLeaderboard);
		Assert.Contains("Failed to authenticate", log.ToString());
		Social.signInSucceeds = true;
		AdManager.instance.initGameCenter();
		Assert.Equal(GameData.leaderBoardID, Social.lastLeaderboard.id);
	}

	private static AdManager Platform(RuntimePlatform platform, int width, int height, AdManager.AppIs preset)
	{
		Application.platform = platform;
		Screen.width = width;
		Screen.height = height;
		GameObject holder = MainScene.Make("AdManager", null, Vector3.zero);
		holder.SetActive(false);
		AdManager ads = holder.AddComponent<AdManager>();
		ads.appIs = preset;
		// No frame is run, so only Awake and OnEnable have acted on the preset before appIs is
		// read.
		holder.SetActive(true);
		return ads;
	}

	[Fact]
	public void PlatformIsDetectedAndBothAmazonsCountAsAmazon()
	{
		Assert.Equal(AdManager.AppIs.Android, Platform(RuntimePlatform.Android, 640, 960, AdManager.AppIs.iPhone).appIs);
		Assert.Equal(AdManager.AppIs.iPhone, Platform(RuntimePlatform.IPhonePlayer, 750, 1136, AdManager.AppIs.Android).appIs);
		// A 768×1024 iPhone-player screen is expected to count as an iPad, and 750×1136 as an
		// iPhone.
		Assert.Equal(AdManager.AppIs.iPad, Platform(RuntimePlatform.IPhonePlayer, 768, 1024, AdManager.AppIs.Android).appIs);
		AdManager amazon = Platform(RuntimePlatform.Android, 640, 960, AdManager.AppIs.AmazonHD);
		Assert.True(amazon.isAmazon());
		amazon.appIs = AdManager.AppIs.Amazon;
		Assert.True(amazon.isAmazon());
		// An AmazonHD preset survives detection on Android but an Amazon preset does not, though
		// Amazon set after activation still counts.
		Assert.False(Platform(RuntimePlatform.Android, 640, 960, AdManager.AppIs.Amazon).isAmazon());
	}

	[Fact]
	public void TextShowsOnEnableAndTheAppMenuIsKept()
	{
		GameObject holder = MainScene.Make("Text", null, Vector3.zero);
		holder.SetActive(false);
		// GUIText is added before TextIdent so that it already exists when TextIdent is enabled on
		// activation.
		holder.AddComponent<GUIText>();
		holder.AddComponent<TextIdent>().Text = "Hello";
		AppMenu menu = holder.AddComponent<AppMenu>();
		holder.SetActive(true);
		Assert.Equal("Hello", holder.GetComponent<GUIText>().text);
		Assert.Same(menu, AppMenu.instance);
	}
}
