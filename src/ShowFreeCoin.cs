using UnityEngine;

public class ShowFreeCoin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void SetPress() {
        // Marking the rating as done stops the prompts in SetLevel and TapManager.
        PlayerPrefs.SetString("RateUsDone", "true");
        Application.OpenURL(GameData.appURL);
		ScoreManager.instance.SetPartyCoinsCount(200);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
