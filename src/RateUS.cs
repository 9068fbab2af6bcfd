using UnityEngine;

public class RateUS : MonoBehaviour {

	public static RateUS Instance;
	/// <summary>
	/// The popup that holds CloseThroughTime and the ShowFreeCoin button.
	/// </summary>
	public GameObject RateUsPopup;

	void Awake () {
		Instance = this;
	}

	public void RateUSEnable() {
		RateUsPopup.SetActive(true);
	}
}
