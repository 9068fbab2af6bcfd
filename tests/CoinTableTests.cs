/*
 * Drives the coin table through MainScene. Each test starts the scene, then taps, touches or
 * collides coins with named collectors and runs frames. It then reads the stock, score, level and
 * popups back from UI texts and active flags. A new game shows level "1", "30" coins and "0/100",
 * and the expected figures below are traced from those values. Progress and the notification
 * choice outlive Host.Clear within one test, while the GameTest constructor wipes the saves
 * between tests.
 */
using UnityEngine;
using Xunit;

public class CoinTableTests : GameTest
{
	[Fact]
	public void TapDropsACoinFromTheStock()
	{
		// One tap drops one coin: the stock goes from 30 to 29 and the first bar slot switches to
		// the disabled image.
		MainScene scene = StartMainScene();
		TapTable();
		Assert.Equal("29", scene.Score.CoinsCount.UI_Data.Text);
		Assert.Same(scene.Tap.DisableBarImage, scene.Tap.TapCoinsBar[0].UI_Data.Image);
		Assert.NotNull(Object.FindObjectOfType(typeof(CoinBase)));
	}

	[Fact]
	public void TouchOverTheZoneDropsACoinAndATapBesideItDoesNot()
	{
		MainScene scene = StartMainScene();
		// A click at screen point (5, 5) lands beside the tap zone, so the stock stays at 30. Only
		// the touch over the table's origin below drops a coin.
		MainScene.Click(new Vector3(5f, 5f, 0f));
		Assert.Equal("30", scene.Score.CoinsCount.UI_Data.Text);
		// The touch array holds one began-touch for a single frame and is emptied right after, so
		// only one touch is seen.
		Input.touches = new Touch[] { new Touch { phase = TouchPhase.Began, position = Camera.main.WorldToScreenPoint(Vector3.zero) } };
		Host.Frame(MainScene.FrameTime);
		Input.touches = new Touch[0];
		Assert.Equal("29", scene.Score.CoinsCount.UI_Data.Text);
	}

	[Fact]
	public void EmptyStockOpensTheShopAlert()
	{
		MainScene scene = StartMainScene();
		// Forcing the stock text to "0" makes the tap fail: the shop alert opens and no coin is
		// created.
		scene.Score.CoinsCount.UI_Data.Text = "0";
		TapTable();
		Assert.True(scene.ShopAlert.activeSelf);
		Assert.Null(Object.FindObjectOfType(typeof(CoinBase)));
	}

	[Fact]
	public void FullBarBlocksTapsUntilTheIdleWaitRefillsIt()
	{
		MainScene scene = StartMainScene();
		// Six taps take only five coins (30 to 25). The fifth fills the bar and hides the tap
		// zone, so the sixth is ignored.
		for (int i = 0; i < 6; i++)
		{
			TapTable();
		}
		Assert.Equal("25", scene.Score.CoinsCount.UI_Data.Text);
		Assert.False(scene.Game.TapZone.activeSelf);
		// Waiting past WaitTime shows the zone again, resets TapCount to 0 and re-enables every
		// bar slot, after which a tap drops a coin again.
		MainScene.Run(scene.Game.WaitTime + 0.5f);
		Assert.True(scene.Game.TapZone.activeSelf);
		Assert.Equal(0, scene.Tap.TapCount);
		Assert.All(scene.Tap.TapCoinsBar, slot => Assert.Same(scene.Tap.EnableBarImage, slot.UI_Data.Image));
		TapTable();
		Assert.Equal("24", scene.Score.CoinsCount.UI_Data.Text);
	}

	[Fact]
	public void CollectedCoinsScoreAndLevelUp()
	{
		MainScene scene = StartMainScene();
		// A normal coin reaching Receivecoin_Bet adds 1 to the score and returns one coin to the
		// stock (30 to 31).
		MainScene.Collide(Drop(CoinBase.CoinType.Normal), "Receivecoin_Bet");
		Assert.Equal("1/100", scene.Score.Score.UI_Data.Text);
		Assert.Equal("31", scene.Score.CoinsCount.UI_Data.Text);
		MainScene.Collide(Drop(CoinBase.CoinType.XP50), "Receivecoin_Bet");
		Host.Frame(MainScene.FrameTime);
		// The score bar, 200 wide at full scale, is drawn 0.9 × 51/100 of that.
		Assert.Equal(91.8f, scene.Score.ScoreTexture.RectElement.width, 3);
		// A score of 1 + 50 + 50 = 101 passes the level-1 goal of 100. The level becomes 2, the
		// score is shown against the next goal of 203, and the level-up view turns on.
		MainScene.Collide(Drop(CoinBase.CoinType.XP50), "Receivecoin_Bet");
		Assert.Equal("2", scene.Score.Level.UI_Data.Text);
		Assert.Equal("101/203", scene.Score.Score.UI_Data.Text);
		Assert.True(scene.LevelUp.activeSelf);
		Assert.False(scene.RateUsPopup.activeSelf);
		// Seven XP15 coins add 105, and 101 + 105 = 206 passes 203. That reaches level 3 against
		// 309, and this second level-up also opens the rate-us popup, which the first one did not.
		for (int i = 0; i < 7; i++)
		{
			MainScene.Collide(Drop(CoinBase.CoinType.XP15), "Receivecoin_Bet");
		}
		Assert.Equal("3", scene.Score.Level.UI_Data.Text);
		Assert.Equal("206/309", scene.Score.Score.UI_Data.Text);
		Assert.True(scene.RateUsPopup.activeSelf);
	}

	[Fact]
	public void PrizeCoinJoinsThePrizeCollection()
	{
		StartMainScene();
		// Drop defaults to Prize3 and PrizeSub_2, which the collection counts at
		// SubTypeList[2].SubType2List.
		MainScene.Collide(Drop(CoinBase.CoinType.CoinPrize), "Receivecoin_Bet");
		Assert.Equal(1, PrizeManager.instance.GetPrizeCollection().SubTypeList[2].SubType2List);
	}

	[Fact]
	public void FailedCollectorOnlyRemovesTheCoin()
	{
		MainScene scene = StartMainScene();
		CoinBase coin = Drop(CoinBase.CoinType.Normal);
		MainScene.Collide(coin, "ReceiveFailedcoin_Bet");
		Host.Frame(MainScene.FrameTime);
		// Unity's bool conversion of a destroyed object is false. So this checks that the failed
		// collector destroyed the coin within a frame, without scoring it or refunding it.
		Assert.False(coin);
		Assert.Equal("0/100", scene.Score.Score.UI_Data.Text);
		Assert.Equal("30", scene.Score.CoinsCount.UI_Data.Text);
	}

	[Fact]
	public void GiantCoinShakesTheTableOnceAndPutsItBack()
	{
		MainScene scene = StartMainScene();
		CoinBase coin = Drop(CoinBase.CoinType.GiantCoin);
		// Touching TouchZone moves MainBet away from the origin, and half a second later it is
		// back. A second touch by the same coin leaves it still.
		MainScene.Collide(coin, "TouchZone");
		Host.Frame(MainScene.FrameTime);
		Assert.NotEqual(Vector3.zero, scene.Game.MainBet.position);
		MainScene.Run(0.5f);
		Assert.Equal(Vector3.zero, scene.Game.MainBet.position);
		MainScene.Collide(coin, "TouchZone");
		Host.Frame(MainScene.FrameTime);
		Assert.Equal(Vector3.zero, scene.Game.MainBet.position);
	}

	[Fact]
	public void NewGameStartsAtLevelOneWithThirtyCoinsOrAHundredWhenPaid()
	{
		MainScene scene = StartMainScene();
		Assert.Equal(new[] { "1", "30", "0/100" }, new[] { scene.Score.Level.UI_Data.Text, scene.Score.CoinsCount.UI_Data.Text, scene.Score.Score.UI_Data.Text });
		Host.Clear();
		scene = MainScene.Build();
		// The flag is set while Root is still inactive, before the scene's start-up code runs, so
		// the new game starts with 100 coins instead of 30.
		scene.Root.transform.Find("AdManager").GetComponent<AdManager>().isPaid = AdManager.IsPaid.Yes;
		scene.Root.SetActive(true);
		Host.Frame(MainScene.FrameTime);
		Assert.Equal("100", scene.Score.CoinsCount.UI_Data.Text);
	}

	[Fact]
	public void ProgressIsSavedOnQuitAndLoadedAtTheNextStart()
	{
		MainScene scene = StartMainScene();
		TapTable();
		MainScene.Collide(Drop(CoinBase.CoinType.XP50), "Receivecoin_Bet");
		MainScene.Collide(Drop(CoinBase.CoinType.XP50), "Receivecoin_Bet");
		// The tap (30 to 29) plus two XP50 refunds gives 31 coins. The score of exactly 100 meets
		// the goal, so level 2 starts at "100/203", and Host.Quit saves that for the rebuilt scene
		// to load.
		Host.Quit();
		Host.Clear();
		scene = StartMainScene();
		Assert.Equal(new[] { "2", "31", "100/203" }, new[] { scene.Score.Level.UI_Data.Text, scene.Score.CoinsCount.UI_Data.Text, scene.Score.Score.UI_Data.Text });
		MainScene.Collide(Drop(CoinBase.CoinType.XP50), "Receivecoin_Bet");
		Assert.Equal("150/203", scene.Score.Score.UI_Data.Text);
	}

	[Fact]
	public void BellDrainsWhilePlayingAndAPressUnderTwoThirdsRefillsAndShakes()
	{
		MainScene scene = StartMainScene();
		scene.Bell.SetPress();
		Assert.Equal(1f, scene.Bell.Indicator.localScale.y, 2);
		// The indicator drains 0.05 per second while playing: 1 becomes 0.75 after 5 s and holds
		// there in ViewMenu. Two more playing seconds bring it to 0.65, below two thirds, which
		// shows the effect.
		MainScene.Run(5f);
		Assert.Equal(0.75f, scene.Bell.Indicator.localScale.y, 2);
		Assert.False(scene.Bell.Effect.activeSelf);
		scene.Game.gameMode = GameManager.GameMode.ViewMenu;
		MainScene.Run(2f);
		Assert.Equal(0.75f, scene.Bell.Indicator.localScale.y, 2);
		scene.Game.gameMode = GameManager.GameMode.Playing;
		MainScene.Run(2f);
		Assert.True(scene.Bell.Effect.activeSelf);
		// This point, 87.5% across and 10% up the screen, hits the bell. The press refills the
		// indicator, hides the effect and shakes MainBet.
		MainScene.Click(new Vector3(0.875f * Screen.width, 0.1f * Screen.height, 0f));
		Assert.Equal(0.98f, scene.Bell.Indicator.localScale.y, 2);
		Assert.False(scene.Bell.Effect.activeSelf);
		Assert.NotEqual(Vector3.zero, scene.Game.MainBet.position);
	}

	private static MenuPanelView OpenMenu()
	{
		// The menu stays inactive while both buttons are wired, so the view only reads the saved
		// toggle once it is activated.
		GameObject menu = MainScene.Make("Menu", null, Vector3.zero);
		menu.SetActive(false);
		MenuPanelView view = menu.AddComponent<MenuPanelView>();
		view.NotifyOn = MainScene.Make("NotifyOn", menu.transform, Vector3.zero);
		view.NotifyOff = MainScene.Make("NotifyOff", menu.transform, Vector3.zero);
		view.NotifyOn.AddComponent<MenuPanelButton>().buttonState = MenuPanelButton.ButtonState.NotifyOn;
		view.NotifyOff.AddComponent<MenuPanelButton>().buttonState = MenuPanelButton.ButtonState.NotifyOff;
		menu.SetActive(true);
		return view;
	}

	[Fact]
	public void NotificationToggleIsKeptAndShownWhenTheMenuOpens()
	{
		StartMainScene();
		MenuPanelView view = OpenMenu();
		Assert.True(view.NotifyOn.activeSelf);
		Assert.False(view.NotifyOff.activeSelf);
		// Pressing NotifyOn switches notifications off. The choice outlives Host.Clear, so the
		// next menu shows NotifyOff.
		view.NotifyOn.GetComponent<MenuPanelButton>().SetPress();
		Assert.False(view.NotifyOn.activeSelf);
		Host.Clear();
		StartMainScene();
		view = OpenMenu();
		Assert.False(view.NotifyOn.activeSelf);
		Assert.True(view.NotifyOff.activeSelf);
		view.NotifyOff.GetComponent<MenuPanelButton>().SetPress();
		Assert.True(GameManager.instance.Notification);
		Assert.True(view.NotifyOn.activeSelf);
	}

	[Fact]
	public void LevelUpViewGrowsFromNothingAndHidesWhileAMenuIsViewed()
	{
		MainScene scene = StartMainScene();
		((InfoViewManager)Object.FindObjectOfType(typeof(InfoViewManager))).ViewLevelUp();
		Host.Frame(MainScene.FrameTime);
		// One frame after ViewLevelUp the view is barely scaled, and after a second it is about
		// 0.2. While a menu is viewed, its LevelUp texture is left out of GUI.drawn.
		Assert.InRange(scene.LevelUp.transform.localScale.x, 0.001f, 0.01f);
		MainScene.Run(1f);
		Assert.InRange(scene.LevelUp.transform.localScale.x, 0.19f, 0.22f);
		scene.Game.gameMode = GameManager.GameMode.ViewMenu;
		Host.Frame(MainScene.FrameTime);
		Assert.DoesNotContain(GUI.drawn, drawn => drawn.StartsWith("DrawTexture LevelUp"));
		scene.Game.gameMode = GameManager.GameMode.Playing;
		Host.Frame(MainScene.FrameTime);
		Assert.Contains(GUI.drawn, drawn => drawn.StartsWith("DrawTexture LevelUp"));
	}
}
