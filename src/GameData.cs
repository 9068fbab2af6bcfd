/*
 * Holds game-wide store, leaderboard and ad settings in static fields that other scripts read
 * directly. Awake keeps the object alive across scene loads. It then fills the coin-pack,
 * leaderboard and store-page identifiers from one of two sets chosen by isProVersion, so that flag
 * has to be set before Awake runs to take effect. HideButtons reads isProVersion, and the rating
 * download uses SBR as its lookup key.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{

    public static bool isProVersion;

    public static string coinPack1Id;
    public static string coinPack2Id;
    public static string coinPack3Id;
    public static string coinPack4Id;

    public static string removeAdsId;

    public static string leaderBoardID;

    public static string appURL;

    /// <summary>
    /// Used as the key into the downloaded dictionary of server URLs, so it must match a key in
    /// that plist.
    /// </summary>
    public static string SBR = "19";
    public static string applovinSDKKey = "YOUR_APPLOVIN_SDK_KEY";


    public static string unityAdsKeyIOS = "YOUR_UNITY_ADS_IOS_GAME_ID";
    public static string unityAdsKeyANDROID = "YOUR_UNITY_ADS_ANDROID_GAME_ID";

    public static string adMobKeyIOS = "YOUR_ADMOB_IOS_AD_UNIT_ID";
    public static string adMobKeyANDROID = "YOUR_ADMOB_ANDROID_AD_UNIT_ID";

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        if (isProVersion)
        {
            coinPack1Id = "com.velleria.candydozerpro.coins120";
            coinPack2Id = "com.velleria.candydozerpro.coins455";
            coinPack3Id = "com.velleria.candydozerpro.coins1050";
            coinPack4Id = "com.velleria.candydozerpro.coins1800";
            leaderBoardID = "com.velleria.candydozerpro.LB";
            appURL = "https://play.google.com/store/apps/details?id=com.velleria.candydozerpro";
        }
        else
        {
            coinPack1Id = "com.velleria.candydozer.coins120";
            coinPack2Id = "com.velleria.candydozer.coins455";
            coinPack3Id = "com.velleria.candydozer.coins1050";
            coinPack4Id = "com.velleria.candydozer.coins1800";
            removeAdsId = "com.velleria.candydozer.RemoveAds";
            leaderBoardID = "com.velleria.candydozer.LB";
            appURL = "https://play.google.com/store/apps/details?id=com.velleria.candydozer";
        }
    }
}
