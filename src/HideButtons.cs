/*
 * Once at start, and only in the pro version, deactivates the remove-ads and restore buttons,
 * skipping any that is unassigned or already inactive.
 */
using UnityEngine;

public class HideButtons : MonoBehaviour {

	public GameObject removeAdsbutton;
	public GameObject restoreButton;
	private int buttonsHidden;
	// Use this for initialization
	void Start () {
		if (GameData.isProVersion && buttonsHidden == 0) {
			if (removeAdsbutton && removeAdsbutton.activeSelf) {
				removeAdsbutton.SetActive(false);
			}
			if (restoreButton && restoreButton.activeSelf) {
				restoreButton.SetActive(false);
			}
			buttonsHidden = 1;
		}
	}
}
