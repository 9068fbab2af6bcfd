using UnityEngine;

public class InfoViewManager : MonoBehaviour {

	/// <summary>
	/// The object that holds LevelUpView and LevelUpEffect.
	/// </summary>
	public GameObject LevelUpView;

	public void ViewLevelUp() {
		LevelUpView.SetActive(true);
	}
}
