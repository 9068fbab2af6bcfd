using UnityEngine;
using Billing;

/// <summary>
/// Asks the store to buy the coin packs and the ad removal, or to restore, and hands the answers on
/// to AdManager.
/// </summary>
public class InAppPurchaseHandler : MonoBehaviour {

	public static InAppPurchaseHandler Instance;

	void Awake () {
		Instance = this;
	}

	public void CoinPackOne() {
		Store.Buy(AdManager.instance.PurchCoins(PurchCoin.One), OnPurchase);
	}

	public void CoinPackTwo() {
		Store.Buy(AdManager.instance.PurchCoins(PurchCoin.Two), OnPurchase);
	}

	public void CoinPackThree() {
		Store.Buy(AdManager.instance.PurchCoins(PurchCoin.Three), OnPurchase);
	}

	public void CoinPackFour() {
		Store.Buy(AdManager.instance.PurchCoins(PurchCoin.Four), OnPurchase);
	}

	public void RemoveAds() {
		Store.Buy(GameData.removeAdsId, OnPurchase);
	}

	/// <summary>
	/// Only the ad removal is restored; coin packs are used up when bought.
	/// </summary>
	public void Restore() {
		Store.Restore(id => {
			if (id == GameData.removeAdsId) {
				AdsRemoved();
			}
		});
	}

	void OnPurchase(string id, PurchaseResult result) {
		switch (result) {
		case PurchaseResult.Paid:
			if (id == GameData.removeAdsId) {
				AdsRemoved();
			} else {
				AdManager.instance.PurchaseSuccessed(id);
			}
			break;
		case PurchaseResult.Failed:
			AdManager.instance.PurchaseFailed(id);
			break;
		case PurchaseResult.Cancelled:
			AdManager.instance.PurchaseCancelled(id);
			break;
		}
	}

	void AdsRemoved() {
		PlayerPrefs.SetString("CanNotShowAds", "true");
		AdManager.instance.SetPurchased(true);
		Debug.Log("Ads removed");
	}
}
