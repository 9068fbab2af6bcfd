using UnityEngine;

/// <summary>
/// Plays the game's sounds at a point; Clips holds one clip a SoundType, in its order.
/// </summary>
public class SoundManager : MonoBehaviour {

	public enum SoundType
	{
		Sound_CoinOnTable,
		Sound_Shake,
		Sound_Levelup,
		Sound_CoinCollect,
		Sound_BonusCollect,
		Sound_PrizeCollect,
	}

	public static SoundManager instance;
	public AudioClip[] Clips = new AudioClip[0];

	void Awake () {
		instance = this;
	}

	public void PlayPointSound(SoundType type, Vector3 position) {
		if ((int)type < Clips.Length) {
			AudioSource.PlayClipAtPoint(Clips[(int)type], position);
		}
	}

	public SoundType GetSoundTypeOfCoin(CoinBase coin) {
		switch (coin.cointType) {
		case CoinBase.CoinType.XP15:
		case CoinBase.CoinType.XP30:
		case CoinBase.CoinType.XP50:
			return SoundType.Sound_BonusCollect;
		case CoinBase.CoinType.CoinPrize:
			return SoundType.Sound_PrizeCollect;
		default:
			return SoundType.Sound_CoinCollect;
		}
	}
}
