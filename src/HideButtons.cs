using UnityEngine;

public class HideButtons : MonoBehaviour {

	public GameObject removeAdsbutton;
	public GameObject restoreButton;
	private int flag;
	// Use this for initialization
	void Start () {
		// Only the paid edition hides these buttons. Unassigned references are skipped.
		if (GameData.isProVersion && flag == 0) {
			if (removeAdsbutton && removeAdsbutton.activeSelf) {
				removeAdsbutton.SetActive(false);
			}
			if (restoreButton && restoreButton.activeSelf) {
				restoreButton.SetActive(false);
			}
			flag = 1;
		}
	}
}
