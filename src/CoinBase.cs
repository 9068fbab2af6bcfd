/*
 * Handles a coin's collisions. It plays a table sound once for normal coins. Hitting a receiver
 * named like "Receivecoin_Bet" reports the coin to CoinManager, plays its type's sound,
 * unregisters it from GameManager and destroys it. A "ReceiveFailedcoin_Bet" receiver unregisters
 * and destroys it without collecting. Giant coins trigger one vibration until re-armed through
 * EnableGiantProcessed.
 */
using UnityEngine;


public class CoinBase : MonoBehaviour {

	public enum CoinType 
	{
		 Normal,
		 BonusCoin1,
		 CoinWall,
		 CoinShower,
		 CoinGift,
		 BonusCoinGiant,
		 XP15,
		 XP30,
		 XP50,
		 GiantCoin,
		 CoinPrize,
	}

	public enum PrizeType
	{
		Prize1,
		Prize2,
		Prize3,
		Prize4,
		Prize5,
		Prize6,
		Prize7,
		Prize8,
		Prize9,
		Prize10,
	}
	
	public enum PrizeSubType
	{
		PrizeSub_1,
		PrizeSub_2,
		PrizeSub_3,
		PrizeSub_4,
	}
	
	public CoinType cointType;
	public PrizeType prizeType;
	public PrizeSubType prizeSubType;

	private bool isCollision = false;
	[HideInInspector]
	public bool soundIsPlay = false;
	private bool collisionProcessed = false;

	private GameManager gameManager;	
	private SoundManager  soundManager;
	private CoinManager  coinManager;


	// Use this for initialization
	void Start () {
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		if (gameManager == null) {
			Debug.LogError ("GameManager is not found!");
		}

		soundManager = FindObjectOfType(typeof(SoundManager)) as SoundManager;
		if (soundManager == null) {
			Debug.LogError ("SoundManager is not found!");
		}

		coinManager= FindObjectOfType(typeof(CoinManager)) as CoinManager;
		if (coinManager == null) {
			Debug.LogError ("CoinManager is not found!");
		}

		if (cointType == CoinType.GiantCoin) 
		{
		} else 	if (cointType == CoinType.CoinPrize) 
		{
		}  
	}
	
	
	
	void OnCollisionEnter(Collision collision)
	{ 
		if (cointType == CoinType.Normal && soundManager!= null&& !soundIsPlay) { 
			SoundManager.SoundType sound_type = SoundManager.SoundType.Sound_CoinOnTable;
			soundIsPlay = true;
			soundManager.PlayPointSound(sound_type ,transform.position);
		}
	    // Collection runs only when CoinManager was found in Start; without it the coin stays in
	    // play.
	    if (collision.gameObject.name.Contains("Receivecoin_Bet")) 
	    { 
			if (coinManager) {
				coinManager.OnCoinCollected(this);
				SoundManager.SoundType sound_type = soundManager.GetSoundTypeOfCoin(this);
				soundManager.PlayPointSound(sound_type ,transform.position);

				gameManager.RemoveCoin(this);
				Destroy (this.gameObject);
			}
	    } else if (collision.gameObject.name.Contains("ReceiveFailedcoin_Bet")) 
		{
			gameManager.RemoveCoin(this);
			Destroy (this.gameObject);
		}

		// Destroy is deferred to the end of the frame, so a giant coin that was just collected
		// still reaches this check in the same call.
		if (cointType == CoinType.GiantCoin&& !collisionProcessed) {
			collisionProcessed = true;
			gameManager.VibroCollisionCount = 10; 
			gameManager.VibrateMainBet();
		}
	}	

	/// <summary>
	/// Turns emission on or off for child particle systems named BonusParticle and PrizeParticle; a
	/// child that is absent is skipped.
	/// </summary>
	public void EnableParticle(bool enable)
	{
		Transform trBonusParticle = transform.Find("BonusParticle");
		if (trBonusParticle != null) {	
			GameObject  objBonus = trBonusParticle.gameObject;
			ParticleSystem particleBonus = objBonus.particleSystem;
			particleBonus.enableEmission = enable;
		}

		trBonusParticle = transform.Find("PrizeParticle");
		if (trBonusParticle != null) {	
			GameObject  objBonus = trBonusParticle.gameObject;
			ParticleSystem particleBonus = objBonus.particleSystem;
			particleBonus.enableEmission = enable;
		}

	}

	public void EnableGiantProcessed(bool enable)
	{
		collisionProcessed = enable;
	}
}
