/*
 * Shows the rate-us button only when rating isn't done and custom popups are allowed, then hides
 * this object after time seconds.
 */
using UnityEngine;

public class CloseThroughTime : MonoBehaviour {

	public float time = 3f;
	public GameObject rateUsButton;
	void OnEnable() {
		if (PlayerPrefs.GetString ("RateUsDone") != "true" && PlayerPrefs.GetString("CanshowCustomPopup")== "YES") {
			rateUsButton.SetActive (true);
		} else {
			rateUsButton.SetActive (false);
		}
		Invoke ("Close", time);
	}	
	
	void Close()
	{
		gameObject.SetActive(false);
	}
	
}
