/*
 * Persistent singleton that works out the device family, signs the player in to the platform
 * Social API and maps the four coin packs to store product ids. Awake registers the static
 * instance and keeps it across scene loads. Start then starts authentication. PurchaseSuccessed
 * uses PurchCoins to turn a store product id back into a coin amount and hands it to ScoreManager.
 */
using UnityEngine;

using System;


using System.Collections.Generic;

using JsonFx.Json;


public class AdManager : MonoBehaviour {

    public enum AppIs
    {
        iPhone,
        iPad,
        Android,
        Amazon,
        AmazonHD
    }

    public enum IsPaid
    {
        No,
        Yes
    }

    public static AdManager instance;

    public AdManager.IsPaid isPaid = AdManager.IsPaid.No;

    [HideInInspector]
	public AppIs appIs;

    private SaveManager saveManager;

    private bool isPurchased = false;

    [HideInInspector]
	public bool googleIAB_enabled;    



    void Awake(){
		
		// The object survives scene loads, and each Awake overwrites instance, so the copy that
		// ran Awake last is the one other scripts reach.
		DontDestroyOnLoad(this.gameObject);             

		instance = this;

        // appIs is serialized though hidden, so a scene can preset AmazonHD to skip detection;
        // otherwise InitApp replaces the value on Android or iOS.
        if (appIs != AppIs.AmazonHD)
        {
            InitApp();
        }



        this.saveManager = new SaveManager();

		Debug.Log ("AdManager : Awake()");
		
	}


	void Start(){


		Debug.Log ("AdManager : Start()");     


		// config play gamescript
		initGameCenter();

	}


	public bool GetPurchased() {
		return this.isPurchased;
	}    

	public void ShowLEaderboard(){
		Social.ShowLeaderboardUI ();
	}

	public void initGameCenter() {
		
		// The callback runs once authentication finishes, and the leaderboard is set up only on
		// success.
		Social.localUser.Authenticate(success => {

			if (success) {
				
				ReportAchievement();
			}

			else
			{
				Debug.Log ("Failed to authenticate");
			}

			});
	}


	void ReportAchievement(){
		
		Social.CreateLeaderboard ().id = GameData.leaderBoardID;

	}


	void InitializeInAppPurchase(){


		List<string> productIds = new List<string>();

		productIds.Add(PurchCoins (PurchCoin.One, false));
		productIds.Add(PurchCoins (PurchCoin.Two, false));
		productIds.Add(PurchCoins (PurchCoin.Three, false));
		productIds.Add(PurchCoins (PurchCoin.Four, false));

	}



    public void SetPurchased(bool _isPurchased)
    {
        this.isPurchased = _isPurchased;
    }

    public string PurchCoins(PurchCoin purchCoin, bool purch = false)
    {
        // The enum is cast to int to index the array, so PurchCoin values must be 0 to 3 in pack
        // order; any other value throws IndexOutOfRangeException.
        string id = new string[] { GameData.coinPack1Id, GameData.coinPack2Id, GameData.coinPack3Id, GameData.coinPack4Id }[(int)purchCoin];

        if (purch)
        {
			Purch(id);
        }

        return id;
    }

	void Purch(string id){



	}

    public void ConsumeGoogleIABProduct(string _id)
    {     

        
    }


   public void PurchaseSuccessed(string id)
   {
       int partyCoins = 0;

       Debug.Log("purchase Successed called with id = " + id);
       string pack1Id = PurchCoins(PurchCoin.One, false);
       string pack2Id = PurchCoins(PurchCoin.Two, false);
       string pack3Id = PurchCoins(PurchCoin.Three, false);
       string pack4Id = PurchCoins(PurchCoin.Four, false);

       // CompareTo returns 0 only for equal strings; an id matching no pack leaves partyCoins at
       // 0, and a null id throws here.
       if (id.CompareTo(pack1Id) == 0)
       {
           partyCoins = 120;
       }
       else if (id.CompareTo(pack2Id) == 0)
       {
           partyCoins = 450;
       }
       else if (id.CompareTo(pack3Id) == 0)
       {
           partyCoins = 1050;
       }
       else if (id.CompareTo(pack4Id) == 0)
       {
           partyCoins = 1800;
       }
       
       // set partyCoins  
       if (ScoreManager.instance)
       {
           // Receives the pack's amount, for example 450 for the second pack's id, or 0 for an
           // unknown id.
           ScoreManager.instance.SetPartyCoinsCount(partyCoins);
       }
       
   }


   public void IAB_billingSupportedEvent()
   {
       this.googleIAB_enabled = true;

       List<string> productIds = new List<string>();
   }

	public void PurchaseCancelled(string error){

		Debug.Log ("purchase cancelled called with error = " + error);

	}
	
	public void PurchaseFailed(string error){

		Debug.Log ("purchase failed called with error = " + error);

	}



	void InitApp(){

		if (Application.platform == RuntimePlatform.Android) {

			appIs = AppIs.Android;

		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {

			// Only widths of 640 or 320 or heights of 568 or 1136 count as iPhone; every other iOS
			// resolution is treated as iPad.
			if (Screen.width==640 || Screen.width == 320 || Screen.height==568|| Screen.height == 1136) { 

				// iPhone
				appIs = AppIs.iPhone;

			} else {
	
				// iPad
				appIs = AppIs.iPad;

			}

		}
	
	}

    public void AppReview()
    {
        if (ScoreManager.instance)
        {
            ScoreData scoreData = ScoreManager.instance.GetScoreData();

        }
    }

	public bool isAmazon(){
		if (appIs == AppIs.Amazon || appIs == AppIs.AmazonHD) {
			return true;
		}
		return false;
	}



	void TimeSetSmalBanner(){

	}



}
