/*
 * Presses coin-pack and menu buttons built on the fly, then checks the stock, the log and the
 * saved ad-removal flag. Only product ids listed in Store.PaidProducts count as paid, and the
 * GameTest constructor empties that list.
 */
using Billing;
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
	/// <summary>
	/// The button is created and pressed at once, with no scene UI around it.
	/// </summary>
	private static void Press(PurchCoin pack)
	{
		Pursh button = MainScene.Make("Pack" + pack, null, Vector3.zero).AddComponent<Pursh>();
		button.purchCoin = pack;
		button.SetPress();
	}

	private static void PressMenu(MenuPanelButton.ButtonState state)
	{
		GameObject menu = MainScene.Make("Menu", null, Vector3.zero);
		menu.AddComponent<MenuPanelView>();
		MenuPanelButton button = menu.AddComponent<MenuPanelButton>();
		button.buttonState = state;
		button.SetPress();
	}

	[Fact]
	public void UnpaidCoinPackCreditsNothingAndIsLoggedAsFailed()
	{
		MainScene scene = StartMainScene();
		Press(PurchCoin.Two);
		Assert.Equal("30", scene.Score.CoinsCount.UI_Data.Text);
		// With no paid ids, the pack credits nothing and the failure is logged with the pack's
		// product id.
		Assert.Contains("purchase failed called with error = " + GameData.coinPack2Id, log.ToString());
	}

	[Fact]
	public void PaidCoinPacksCreditTheirCoins()
	{
		MainScene scene = StartMainScene();
		int coins = 30;
		PurchCoin[] packs = { PurchCoin.One, PurchCoin.Two, PurchCoin.Three, PurchCoin.Four };
		// Pack credits stack on the 30-coin start: 150, 600, 1650, then 3450.
		int[] credits = { 120, 450, 1050, 1800 };
		for (int i = 0; i < 4; i++)
		{
			// PurchCoins returns the pack's product id, which is marked paid before the press.
			Store.PaidProducts.Add(scene.Root.transform.Find("AdManager").GetComponent<AdManager>().PurchCoins(packs[i]));
			Press(packs[i]);
			coins += credits[i];
			Assert.Equal(coins.ToString(), scene.Score.CoinsCount.UI_Data.Text);
		}
	}

	[Fact]
	public void PaidAdRemovalStopsInterstitialsAndRestoreFindsIt()
	{
		StartMainScene();
		Store.PaidProducts.Add(GameData.removeAdsId);
		PressMenu(MenuPanelButton.ButtonState.RemoveAds);
		Assert.Equal("true", PlayerPrefs.GetString("CanNotShowAds"));
		Assert.True(AdManager.instance.GetPurchased());
		// Once ads are removed, 65 seconds of play log no interstitial.
		MainScene.Run(65f);
		Assert.DoesNotContain("interstitial shown", log.ToString());
		Host.Clear();
		// Prefs are wiped but Store.PaidProducts is not, so Restore can find the purchase again.
		PlayerPrefs.DeleteAll();
		StartMainScene();
		PressMenu(MenuPanelButton.ButtonState.Restore);
		Assert.Equal("true", PlayerPrefs.GetString("CanNotShowAds"));
		Assert.True(AdManager.instance.GetPurchased());
	}

	[Fact]
	public void RestoreWithNothingBoughtChangesNothing()
	{
		StartMainScene();
		// With no paid id, neither RemoveAds nor Restore sets the flag, so it stays "false".
		PressMenu(MenuPanelButton.ButtonState.RemoveAds);
		PressMenu(MenuPanelButton.ButtonState.Restore);
		Assert.Equal("false", PlayerPrefs.GetString("CanNotShowAds"));
		Assert.False(AdManager.instance.GetPurchased());
	}
}
