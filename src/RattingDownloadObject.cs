/*
 * Downloads rating settings in two steps and stores them on the device. Start fetches a plist of
 * server URLs from the first address and falls back to the second and third on failure. The text
 * that succeeds is saved with ES2 under the Ratting tag and parsed, and its entry keyed by
 * GameData.SBR gives a second URL. That second plist is saved too, and its rating flags and
 * counters are copied into PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PlistCS;

public class RattingDownloadObject : MonoBehaviour
{

    /// <summary>
    /// Counts attempts: it starts at 1 for the first URL and rises on each failure, so 2 selects
    /// serverUrl2 and 3 selects serverUrl3, while a third failure reaches 4 and starts no further
    /// request.
    /// </summary>
    private int optionCounter;

    public string serverUrl1 = "https://config.example/s/1stSBR.plist";
    public string serverUrl2 = "https://config.example/s/2ndSBR.plist";
    public string serverUrl3 = "https://config.example/s/3rdSBR.plist";
    public string rattingObjectFile = "rattingObjectsFile.txt";
    public string sceneObjectFile = "sceneObjectsFile.txt";

    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        optionCounter = 1;
        StartCoroutine(startRatting(serverUrl1));
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator startRatting(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            StartCoroutine(startRattingToSelectedSBR(www));
        }
        else
        {
            Debug.Log(www.error);
            optionCounter += 1;

            if (optionCounter == 2)
            {
                StartCoroutine(startRatting(serverUrl2));
            }

            if (optionCounter == 3)
            {
                StartCoroutine(startRatting(serverUrl3));
            }
        }
    }

    IEnumerator startRattingToSelectedSBR(WWW www)
    {
        ES2.Save(www.text, rattingObjectFile + "?tag=Ratting");

        Dictionary<string, object> sbrUrls = (Dictionary<string, object>)Plist.readPlistSource(ES2.Load<string>(rattingObjectFile + "?tag=Ratting")); //read txt

        // A list without the GameData.SBR key makes this lookup throw KeyNotFoundException, ending
        // the coroutine before the second request.
        string url = sbrUrls[GameData.SBR].ToString();

        WWW wwwFinal = new WWW(url);
        yield return wwwFinal;

        if (string.IsNullOrEmpty(wwwFinal.error))
        {
            ES2.Save(wwwFinal.text, sceneObjectFile + "?tag=Ratting");
            Debug.Log(" == save ratting == ");
            Destroy(gameObject);

            Dictionary<string, object> ratingSettings = (Dictionary<string, object>)Plist.readPlistSource(ES2.Load<string>(sceneObjectFile + "?tag=Ratting"));
            PlayerPrefs.SetString("CanRate", ratingSettings["CanRate_"].ToString());
            PlayerPrefs.SetString("CanshowCustomPopup", ratingSettings["CanshowCustomPopup"].ToString());
            PlayerPrefs.SetInt("rateCounterAtOpening", (int)ratingSettings["rateCounterAtOpening"]);
            PlayerPrefs.SetInt("rateCounterAtNormal", (int)ratingSettings["rateCounterAtNormal"]);
            // rateCounter is reset to the opening value on every successful download.
            PlayerPrefs.SetInt("rateCounter", PlayerPrefs.GetInt("rateCounterAtOpening"));
        }
        else
        {
            Debug.Log(wwwFinal.error);
        }
    }
}
