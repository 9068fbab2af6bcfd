using UnityEngine;

/// <summary>
/// Makes the dropped coins and credits the ones that reach the collector.
/// </summary>
public class CoinManager : MonoBehaviour {

	public CoinBase CreateCoin(CoinBase.CoinType type, CoinBase.PrizeType prizeType, CoinBase.PrizeSubType prizeSubType, Vector3 position, Quaternion rotation) {
		GameObject coin = new GameObject("Coin");
		coin.transform.position = position;
		coin.transform.rotation = rotation;
		CoinBase coinBase = coin.AddComponent<CoinBase>();
		coinBase.cointType = type;
		coinBase.prizeType = prizeType;
		coinBase.prizeSubType = prizeSubType;
		return coinBase;
	}

	/// <summary>
	/// One coin back into the stock and the coin's score; a prize coin also joins the prize collection.
	/// </summary>
	public void OnCoinCollected(CoinBase coin) {
		ScoreManager.instance.SetCoinsCount();
		ScoreManager.instance.SetScoreCoinsUp(GetCoinScore(coin.cointType));
		if (coin.cointType == CoinBase.CoinType.CoinPrize) {
			PrizeManager.instance.AddPrize((int)coin.prizeType, (int)coin.prizeSubType, 1);
		}
	}

	private int GetCoinScore(CoinBase.CoinType type) {
		switch (type) {
		case CoinBase.CoinType.XP15:
			return 15;
		case CoinBase.CoinType.XP30:
			return 30;
		case CoinBase.CoinType.XP50:
			return 50;
		default:
			return 1;
		}
	}
}
