/*
 * Turns a tap on a touch zone into a dropped coin while the game is Playing. ConvertTouchPoint
 * checks the tap ray against the touch object's bounds and the tap bar, spends one coin from
 * ScoreManager's label, advances a rate-prompt counter in PlayerPrefs and asks CoinManager for the
 * coin. TapCount counts the greyed-out slots of TapCoinsBar and limits taps to its length, and
 * EnableBar restores the slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TapManager : MonoBehaviour {
	private GameManager gameManager;
	private CoinManager coinManager;
	/// <summary>
	/// Its screen-space z, the distance from the camera, sets the depth at which taps are projected
	/// into the world.
	/// </summary>
	private Vector3 firstScreenPosition;
	private Vector3 coinsPosition;
	private Quaternion coinsRotation;
	private ScoreManager scoreManager;
	
	public Transform TargetFirstScreenTransform;
	public Transform TouchObjectTransform;
	public int TapCount;
	public Texture2D EnableBarImage;
	public Texture2D DisableBarImage;
	public List<UIDrawTexture> TapCoinsBar = new List<UIDrawTexture>();

	/// <summary>
	/// Kept between taps, so if the touch object lacks a BoxCollider the previous bounds are
	/// reused.
	/// </summary>
	Bounds bounds;

	void Start () {
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		if (gameManager == null) {
			Debug.LogError("GameManager not found!");
		}
		coinManager = FindObjectOfType(typeof(CoinManager)) as CoinManager;
		if (coinManager == null) {
			Debug.LogError("CoinManager not found!");
		}
		scoreManager = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
		if (scoreManager == null) {
			Debug.LogError("ScoreManager not found!");
		}
		
		if (TargetFirstScreenTransform) {
			firstScreenPosition = Camera.main.WorldToScreenPoint(TargetFirstScreenTransform.position);
			coinsPosition = TargetFirstScreenTransform.position;
			coinsRotation = TargetFirstScreenTransform.rotation;
			
		} else {
			Debug.LogError("TargetFirstScreenPosition is not assigned!");
		}
		
		TapCount = 0;
	}

	void Update () {
		if (gameManager.gameMode == GameManager.GameMode.Playing) {
			if (Input.GetMouseButtonDown(0)) {
				ConvertTouchPoint(Input.mousePosition);
			} else if (Input.touches.Length > 0) {
				Touch touch = Input.touches[0];
				switch (touch.phase) {
				case TouchPhase.Began:
					ConvertTouchPoint(touch.position);
					break;
				case TouchPhase.Ended:
					break;
				case TouchPhase.Moved:
					break;
				}
			}
		}
	}

	private void ConvertTouchPoint(Vector3 touchPosition) {
		if (gameManager.gameMode != GameManager.GameMode.Playing) {
			return;
		}
		
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(touchPosition.x, touchPosition.y, firstScreenPosition.z));
		Ray ray;
		RaycastHit hit;
		ray = Camera.main.ScreenPointToRay (touchPosition);
		if (TouchObjectTransform) {
			if (TouchObjectTransform.GetComponent<BoxCollider>() != null) {
				bounds = TouchObjectTransform.collider.bounds;
			} else {
				Debug.LogError("TouchObjectTransform collaidet is null!");
			}
		} else {
			Debug.LogError("TouchObjectTransform is not assigned!");
		}

        // A coin drops only when the ray crosses the bounds, a bar slot is free and a physics ray
        // hits a collider, whose hit point supplies the depth.
        if (bounds.IntersectRay(ray) && TapCount < TapCoinsBar.Count && Physics.Raycast(ray, out hit)) {
			gameManager.SetTapZoneState(false);
			gameManager.SetZeroWait();
			
				float z = hit.point.z;
				if (z < coinsPosition.z) { //заглушка!
					z = coinsPosition.z;
				}
				int count = Convert.ToInt32(scoreManager.CoinsCount.UI_Data.Text);
				if (count > 0) {
					count--;

                    ///hardcodes//////
                    PlayerPrefs.SetInt("CountDownCoins", (PlayerPrefs.GetInt("CountDownCoins") + 1));
                    Debug.Log("--> CountDownCoins: " + PlayerPrefs.GetInt("CountDownCoins"));
                    Debug.Log("--> RateCounter: " + PlayerPrefs.GetInt("rateCounter"));
                    // GetInt returns 0 for a missing key, so an unset rateCounter is met by any
                    // count.
                    if ((PlayerPrefs.GetString("CanRate") == "YES") && (PlayerPrefs.GetInt("CountDownCoins") >= PlayerPrefs.GetInt("rateCounter")) && (PlayerPrefs.GetString("CanshowCustomPopup") == "YES"))
                    {
                        if (PlayerPrefs.GetString("RateUsDone") != "true")
                        {
                            RateUS.Instance.RateUSEnable();
                        }
                    {
                        PlayerPrefs.SetInt("CountDownCoins", 0);
                        PlayerPrefs.SetInt("rateCounter", PlayerPrefs.GetInt("rateCounterAtNormal"));
                        }
                    }

					TapBarViev();
					scoreManager.CoinsCount.UI_Data.Text = count.ToString();
					// The coin's x follows the tap, y comes from the target and z from the clamped
					// hit point.
					CoinBase coinBase = coinManager.CreateCoin(0, 0, 0, new Vector3(p.x, coinsPosition.y, z), coinsRotation);
					gameManager.AddCon(coinBase);
				} else {
					gameManager.ShopAlertView();
				}
		}
	}
	
	private void TapBarViev() {
		TapCoinsBar[TapCount].UI_Data.Image = DisableBarImage;
		TapCount ++;
	}
	
	/// <summary>
	/// Starts a fresh copy of itself every 0.06 seconds while TapCount stays positive; from
	/// TapCount 3, slots 2, 1 and 0 light up in turn.
	/// </summary>
	public IEnumerator EnableBar() {
		if (TapCount > 0) {
			EnableTapBarImage(TapCount);
			yield return new WaitForSeconds(0.06f);
			if (TapCount > 0) {
				StartCoroutine(EnableBar());
			}
			
		}
	}

    private void EnableTapBarImage(int index)
    {

        // Lights index - 1, the slot TapBarViev greyed last.
        TapCount --; 

        TapCoinsBar[index - 1].UI_Data.Image = EnableBarImage;

        if (TapCount < 0)
        {
            TapCount = 0;
        }
    }
}
