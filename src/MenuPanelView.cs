/*
 * Each enable registers this panel as instance and shows NotifyOn or NotifyOff to match
 * GameManager's Notification flag.
 */
using UnityEngine;

public class MenuPanelView : MonoBehaviour {

	public GameObject NotifyOn;
	public GameObject NotifyOff;

	public static MenuPanelView instance;

	void OnEnable () 
	{
		instance = this;

		// Without a GameManager, both notification objects keep their current state.
		if (GameManager.instance) {
			if(NotifyOn)
			{				
				NotifyOn.SetActive (GameManager.instance.Notification);
			}
			if(NotifyOff)
			{
				NotifyOff.SetActive (!GameManager.instance.Notification);
			}
		}
	}

}
