/*
 * Click handler whose ButtonState, chosen in the inspector, decides what a press does: swap
 * panels, open a profile link, the leaderboard or the ad SDK's more-apps page, toggle
 * notifications, or forward ad removal and restore to InAppPurchaseHandler.
 */
using UnityEngine;

public class MenuPanelButton : MonoBehaviour {
    

	public enum ButtonState{

		Back, 				/// Go Back (Default)
		coinskey,
		Facebook,			
		MoreGames,			
		GameCenter,			
		NotifyOn,
		NotifyOff,
		RemoveAds,			/// For Ads Removal
		Restore
	}

	public ButtonState buttonState;

	public GameObject[] OpenMenu;
	public GameObject[] ClosedMenu;

	void Awake(){
		
		
	}

	/// <summary>
	/// Raises the click event
	/// </summary>
	public void SetPress(){
		
		// Without an AdManager instance the whole switch is skipped, even for cases that never
		// call it.
		if (AdManager.instance) {

			switch (buttonState) {

			case ButtonState.Back:
				ShowAndHideUIPanels ();
				break;

			case ButtonState.coinskey:
				ShowAndHideUIPanels ();
				break;

			case ButtonState.Facebook:
				Application.OpenURL ("fb://profile/100000000000000");
				break;

			case ButtonState.GameCenter:
				AdManager.instance.ShowLEaderboard ();
				break;

			case ButtonState.MoreGames:
                ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
				break;

			case ButtonState.NotifyOn:
				// Shows the opposite toggle and stores the new setting, so pressing NotifyOn turns
				// notifications off.
				if (MenuPanelView.instance) {
					MenuPanelView.instance.NotifyOn.SetActive (false);
					MenuPanelView.instance.NotifyOff.SetActive (true);
					GameManager.instance.setNotification (false);
				}
				break;

			case ButtonState.NotifyOff:	
				if (MenuPanelView.instance) {
					MenuPanelView.instance.NotifyOn.SetActive (true);
					MenuPanelView.instance.NotifyOff.SetActive (false);
					GameManager.instance.setNotification (true);
				}
				break;

			case ButtonState.RemoveAds:
				if (MenuPanelView.instance) {
					InAppPurchaseHandler.Instance.RemoveAds ();
				}
				break;

			case ButtonState.Restore:
				if (MenuPanelView.instance) {             
					InAppPurchaseHandler.Instance.Restore ();
				}
				break;
			}
		}
	}


	/// <summary>
	/// Shows the and hide UI panels.
	/// </summary>
	void ShowAndHideUIPanels(){

		if (buttonState == ButtonState.Back) {
			
			// Back resets rateCounter to the value stored under rateCounterAtNormal, which is 0 if
			// that key was never set.
			PlayerPrefs.SetInt ("rateCounter", PlayerPrefs.GetInt ("rateCounterAtNormal"));

		}

		// Panels are opened before others are closed, so an object listed in both arrays ends up
		// inactive.
		if (OpenMenu.Length > 0) {			

			foreach (GameObject g in OpenMenu) {					
				
				g.SetActive (true);

			}
		}
		
		if (ClosedMenu.Length > 0) {			

			foreach (GameObject g in ClosedMenu) {		
				
				g.SetActive (false);

			}

		}

	}
}
