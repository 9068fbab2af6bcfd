using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the coin table: the coins on it, the table shake, the tap-zone hint and the bar refill
/// after an idle wait, the bell each frame, and the progress loaded at start and saved on quit.
/// </summary>
public class GameManager : MonoBehaviour {

	public enum GameMode
	{
		Playing,
		ViewMenu,
	}

	public static GameManager instance;
	public GameMode gameMode = GameMode.Playing;
	public TapManager tapManager;
	public Bell bell;
	public Transform MainBet;
	public GameObject TapZone;
	public GameObject ShopAlert;
	public float WaitTime = 2f;
	public float VibroAmplitude = 0.1f;
	[HideInInspector]
	public int VibroCollisionCount;
	[HideInInspector]
	public bool Notification;

	private List<CoinBase> coins = new List<CoinBase>();
	private SaveManager saveManager;
	private float waitTime;
	private int vibroFrames;
	private Vector3 mainBetPosition;

	void Awake () {
		instance = this;
		saveManager = new SaveManager();
		// Notifications are on until the player turns them off.
		Notification = PlayerPrefs.GetString("Notification") != "false";
	}

	void Start () {
		ScoreManager.instance.SetScoreLoadData(saveManager.Load());
	}

	void Update () {
		if (gameMode == GameMode.Playing && bell) {
			bell.CheckBell();
		}

		// The wait runs out once after the last tap: the hint shows and the bar refills.
		if (waitTime < WaitTime) {
			waitTime += Time.deltaTime;
			if (waitTime >= WaitTime) {
				SetTapZoneState(true);
				StartCoroutine(tapManager.EnableBar());
			}
		}

		if (vibroFrames > 0) {
			vibroFrames--;
			float offset = vibroFrames % 2 == 0 ? VibroAmplitude : -VibroAmplitude;
			MainBet.position = vibroFrames > 0 ? mainBetPosition + new Vector3(offset, 0f, 0f) : mainBetPosition;
		}
	}

	void OnApplicationQuit () {
		saveManager.Save(ScoreManager.instance.GetScoreData());
	}

	public void AddCon(CoinBase coin) {
		coins.Add(coin);
	}

	public void RemoveCoin(CoinBase coin) {
		coins.Remove(coin);
	}

	/// <summary>
	/// Shakes the table for VibroCollisionCount frames, then puts it back where it stood.
	/// </summary>
	public void VibrateMainBet() {
		if (vibroFrames == 0) {
			mainBetPosition = MainBet.position;
		}
		vibroFrames = VibroCollisionCount;
	}

	public void SetTapZoneState(bool state) {
		if (TapZone) {
			TapZone.SetActive(state);
		}
	}

	public void SetZeroWait() {
		waitTime = 0f;
	}

	public void ShopAlertView() {
		Debug.Log("No coins left: shop alert");
		ShopAlert.SetActive(true);
	}

	public void setNotification(bool enable) {
		Notification = enable;
		PlayerPrefs.SetString("Notification", enable ? "true" : "false");
	}
}
