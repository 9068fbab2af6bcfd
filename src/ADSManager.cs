/*
 * Runs the app's interstitial and rewarded video ads across Chartboost, AppLovin and Unity Ads
 * from one scene object, reached through the static instance. Awake initializes the SDKs and
 * enables ads on first launch. When GameData.isProVersion is false, Start shows an interstitial
 * after three seconds and starts WaitForAds; that coroutine raises StartAgain, which Update
 * consumes to restart it, so an interstitial is tried about once a minute. Rewarded videos start
 * in MoreCoins, and each finished one reaches AdCallbackHandler, which grants the reward.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class ADSManager : MonoBehaviour {
	private int TimeStart;
	private bool StartAgain;
	/// <summary>
	/// Filled on the first read of instance and reused after that; it stays null if no ADSManager
	/// is in the scene.
	/// </summary>
	private static  ADSManager myInstance;
	
	public static ADSManager instance {
		get {
			if(myInstance == null)
			{
				myInstance = FindObjectOfType ( typeof ( ADSManager ) ) as ADSManager;
			}
			return myInstance; 
		}
	}
	
	private IEnumerator WaitForAds()
	{
		yield return new WaitForSeconds(60);
		// StartAgain is set before the preference check, so the loop keeps running even while ads
		// are switched off.
		StartAgain = true;
		if(PlayerPrefs.GetString("CanNotShowAds")=="false")
		{
			// The int overload excludes the upper bound, so ran is 1 or 2 with about even odds.
			int ran = UnityEngine.Random.Range(1,3);
			Debug.Log("**CheckingRandomValue:\t"+ran);
			if(ran == 1)
			{
				Chartboost.showInterstitial(CBLocation.Default);
				
			}
			else
			{
				AppLovin.ShowInterstitial();
			}
		}
	}
	
	void Awake()
	{
		
		Advertisement.Initialize(GameData.unityAdsKeyANDROID, false);
		AppLovin.InitializeSdk();
		
		// GetInt returns 0 for a key that was never saved, so this runs once per install and turns
		// ads on by writing "false".
		if (PlayerPrefs.GetInt("FirstTimeGameStart") == 0)
		{
			PlayerPrefs.SetInt("FirstTimeGameStart", 1);
			PlayerPrefs.SetString("CanNotShowAds", "false");
			
		}
	}
	
	void OnEnable()
	{
		// This is paired with the removal in OnDisable, so the handler is attached only while this
		// object is enabled.
		Chartboost.didCompleteRewardedVideo += ChartboostRewardedVideoCompleted;
	}
	
	void OnDisable()
	{
		Chartboost.didCompleteRewardedVideo -= ChartboostRewardedVideoCompleted;
	}
	
	void ChartboostRewardedVideoCompleted(CBLocation location)
	{
		AdCallbackHandler(ShowResult.Finished);
	}
	
	void Start()
	{
		Chartboost.cacheRewardedVideo(CBLocation.Default);
		Chartboost.cacheInterstitial(CBLocation.Default);
		AppLovin.PreloadInterstitial();
		AdManager.instance.initGameCenter();
		if(GameData.isProVersion==false)
		{
			Invoke("ShowAdss",3f);
			StartCoroutine("WaitForAds");
			
		}
		
	}
	
	public void ShowAdss()
	{
		Debug.Log(">>> Call Received ShowAds <<<");
		if(PlayerPrefs.GetString("CanNotShowAds")=="false")
		{
			Debug.Log(">>> Player Prefs  CanNotShowAds<<<");
			// AppLovin is used whenever it has an interstitial loaded; otherwise Chartboost is
			// asked directly.
			if(AppLovin.HasPreloadedInterstitial())
			{
				Debug.Log(">>> Control is In AppLovin<<<");
				AppLovin.ShowInterstitial();
			}
			else
			{
				Debug.Log(">>> Control is In ChartBoost<<<");
				Chartboost.showInterstitial(CBLocation.Default);
				
			}
			
		}
		
		
	}
	
	
	void Update()
	{
		if(GameData.isProVersion==false)
		{
			if(StartAgain==true)
			{
				StartAgain = false;
				StartCoroutine("WaitForAds");
			}
		}
		
	}
	
	void OnApplicationQuit() 
	{
		
		
		PlayerPrefs.SetInt("GameCount",PlayerPrefs.GetInt("GameCount")+1);
		Debug.Log(PlayerPrefs.GetInt("GameCount"));
		
	}
	
	public void MoreCoins()
	{
		int randomRewardVideoProvider = UnityEngine.Random.Range(1,3);
		
		ShowOptions options = new ShowOptions();
		// The Unity Ads shows report back here; a Chartboost video watched to its end reaches
		// AdCallbackHandler through ChartboostRewardedVideoCompleted.
		options.resultCallback = AdCallbackHandler;
		
		// Provider 1 tries Chartboost first and falls back to Unity Ads; provider 2 does the
		// reverse.
		if(randomRewardVideoProvider == 1)
		{
			if(Chartboost.hasRewardedVideo(CBLocation.Default))
			{
				Chartboost.showRewardedVideo(CBLocation.Default);
			}
			else 
			{
				Advertisement.Show( null, options );
			}
		}
		else
		{
			Debug.Log("- More Coins Function Body");
			
			
			if(Advertisement.isReady())
			{
				Debug.Log("- Advertisement.isReady is True ");
				Advertisement.Show( null, options );
			}
			else 
			{
				Chartboost.showRewardedVideo(CBLocation.Default);
			}
		}
		
		
		// The caches are refilled after every show request so that a later call can find an ad
		// ready.
		Chartboost.cacheRewardedVideo(CBLocation.Default);
		Chartboost.cacheInterstitial(CBLocation.Default);
		
	}
	
	void AdCallbackHandler (ShowResult result)
	{
		switch ( result )
		{
		// Only a finished ad grants the reward; skipped and failed results are only logged.
		case ShowResult.Finished:
			Debug.Log ("-- Ad Finished. Rewarding player...");
			ScoreManager.instance.SetPartyCoinsCount(2);
			break;
		case ShowResult.Skipped:
			Debug.Log ("-- Ad Skipped");
			break;
		case ShowResult.Failed:
			Debug.Log ("-- Ad failed");
			break;
		}
	}
	
}
