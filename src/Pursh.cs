/*
 * Coin-pack button that, when AdManager.instance exists, forwards a press to the
 * InAppPurchaseHandler method matching its inspector-chosen PurchCoin value.
 */
using UnityEngine;

public class Pursh : MonoBehaviour {


    public PurchCoin purchCoin;

	public void SetPress(){

		if (AdManager.instance) {
			switch (purchCoin) {

			case PurchCoin.One:
				InAppPurchaseHandler.Instance.CoinPackOne ();
				break;

			case PurchCoin.Two:
				InAppPurchaseHandler.Instance.CoinPackTwo ();
				break;

			case PurchCoin.Three:
				InAppPurchaseHandler.Instance.CoinPackThree ();
				break;

			case PurchCoin.Four:
				InAppPurchaseHandler.Instance.CoinPackFour ();
				break;
			}

		}
	}
}
