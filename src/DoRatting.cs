using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Downloads the rating settings in two steps and saves them to PlayerPrefs. The first plist maps
/// keys to second-step URLs, and the entry under GameData.SBR is then fetched.
/// </summary>
public class DoRatting : MonoBehaviour {

	private int optionCounter;
	private WWW www;
	// URL to change plist data
	public string serverUrl1 = "https://config.example/s/1stSBR.plist";
	public string serverUrl2 = "https://config.example/s/2ndSBR.plist";
	public string serverUrl3 = "https://config.example/s/3rdSBR.plist";

	private Dictionary<string,string> ratingDictionary = new Dictionary<string, string>();
	private Dictionary<string,string> ratingDictionary2 = new Dictionary<string, string>();

	public void Awake(){
		DontDestroyOnLoad (this.gameObject);
	}
	
	private void Start(){
		Debug.Log (">>>> START");
		StartRatting ();
	}

	/// <summary>
	/// Starts to connect with the server to download the Rating File
	/// </summary>
	public void StartRatting (){
		Debug.Log (">>>> START RATTING");
		// Counts attempts at the first plist: 1 uses serverUrl1, and each failure moves to the
		// next URL. After the third failure nothing more is tried.
		optionCounter = 1;
		StartCoroutine(startRatting(serverUrl1));
	}

	/// <summary>
	/// Downloads and changes the rate variables according to the downloaded file
	/// </summary>
	/// <returns>The ratting.</returns>
	/// <param name="url">URL.</param>
	private IEnumerator startRatting(string url) {
		Debug.Log (">>>> STARTRattingIE");
		www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			// Start downloading the changes 
			StartCoroutine(startRattingToSelectedSBR(www));
		}else{
			Debug.Log(www.error);
			optionCounter += 1;
			if(optionCounter == 2){
				StartCoroutine(startRatting(serverUrl2));
			}else if(optionCounter == 3){
				StartCoroutine(startRatting(serverUrl3));
			}

		}
	}
	
	private IEnumerator startRattingToSelectedSBR(WWW www){
		ratingDictionary = manipulateXMLString (www.text);
		Debug.Log ("-->> " + GameData.SBR);
		// A missing key throws KeyNotFoundException, which stops this coroutine before anything is
		// saved.
		string url = ratingDictionary [GameData.SBR];
		Debug.Log ("-->> " + url);
		WWW wwwFinal = new WWW (url);
		yield return wwwFinal;
		// A failed second download is not retried, so the previously saved PlayerPrefs stay as
		// they were.
		if (string.IsNullOrEmpty (wwwFinal.error)) {
			ratingDictionary2 = manipulateXMLString (wwwFinal.text);
			
			PlayerPrefs.SetString("CanRate",ratingDictionary2["CanRate_"].ToString());
			PlayerPrefs.SetString("CanshowCustomPopup",ratingDictionary2["CanshowCustomPopup"].ToString());
			PlayerPrefs.SetInt("rateCounterAtOpening",int.Parse(ratingDictionary2["rateCounterAtOpening"]));
			PlayerPrefs.SetInt("rateCounterAtNormal",int.Parse(ratingDictionary2["rateCounterAtNormal"]));
			// Each successful download resets the live counter to the opening value.
			PlayerPrefs.SetInt("rateCounter", PlayerPrefs.GetInt("rateCounterAtOpening"));
			Debug.Log ("+++ CanRate: " + ratingDictionary2["CanRate_"].ToString());
			Debug.Log ("+++ rateCounterAtOpening:\t" + int.Parse(ratingDictionary2["rateCounterAtOpening"]));
			Debug.Log ("+++ rateCounterAtNormal:\t" + int.Parse(ratingDictionary2["rateCounterAtNormal"]));
			Debug.Log ("+++ rateCounter:\t" + PlayerPrefs.GetInt("rateCounter"));
		}
	}

	/// <summary>
	/// String the manipulate XML string to generate a Key=>Value dictionary
	/// </summary>
	/// <returns>The The dictionary.</returns>
	/// <param name="xmlFile">Xml file.</param>
	private Dictionary<string,string> manipulateXMLString(string xmlFile) {
		List<string> K = new List<string> ();
		List<string> V = new List<string> ();
		Dictionary<string, string> dictionary = new Dictionary<string, string> ();
		string kField = string.Empty;
		string vField = string.Empty;
		// Splitting on opening tags leaves each value ending at its closing tag; the last one is
		// followed by the plist's own closing tags, which are cut off. For example,
		// "<key>A</key><string>B</string>" gives "", "A</key>" and "B</string>", which becomes {A:
		// B}.
		string[] splitXML = xmlFile.Split (new string[]{"<key>", "<string>", "<integer>"}, System.StringSplitOptions.None);
		foreach (string str in splitXML) {
			if (str.Contains ("</key>")) {
				kField = str.Replace ("</key>", string.Empty);
				kField = kField.Trim ();
				K.Add (kField);
			}
			if (str.Contains ("</string>")) {
				vField = str.Substring (0, str.IndexOf ("</string>"));
				vField = vField.Trim ();
				V.Add (vField);
			} else if (str.Contains ("</integer>")) {
				vField = str.Substring (0, str.IndexOf ("</integer>"));
				vField = vField.Trim ();
				V.Add (vField);
			}
		}

		// Keys and values are paired only by position, so every key needs one string or integer
		// value. More keys than values throws ArgumentOutOfRangeException, and a repeated key
		// throws ArgumentException.
		for(int i=0;i<K.Count;i++){
			dictionary.Add(K[i],V[i]);
		}
		return dictionary;
	}
}
