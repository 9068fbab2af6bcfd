using UnityEngine;

public class LevelUpView : MonoBehaviour {

	void OnEnable () {
	}
	/// <summary>
	/// Once disabled, Update stops running, so the view won't turn itself back on after ViewMenu
	/// ends.
	/// </summary>
	void Update () 
    {  
        if (GameManager.instance.gameMode == GameManager.GameMode.ViewMenu)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
	}
}
