using UnityEngine;

public class LevelUpView : MonoBehaviour {

	void OnEnable () {
	}
	/// <summary>
	/// Hides the view's texture, not its object, while a menu is viewed, so Update keeps running
	/// and shows it again after ViewMenu ends.
	/// </summary>
	void Update () 
    {  
        if (GameManager.instance.gameMode == GameManager.GameMode.ViewMenu)
        {
            GetComponent<UIDrawTexture>().enabled = false;
        }
        else
        {
            GetComponent<UIDrawTexture>().enabled = true;
        }
	}
}
