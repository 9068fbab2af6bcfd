/*
 * Keeps one menu object alive across scene loads and publishes it through the static instance,
 * which each Awake overwrites.
 */
using UnityEngine;
using JsonFx.Json;

using System.Security;
using System.Security.Cryptography;

public class AppMenu : MonoBehaviour {
	
	public static AppMenu instance;
	public static string UserName = "Anonymous";
	
	void Awake () {
		instance = this;
		DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start () {
		Debug.Log("Unity : AppMenu.Start()");
	}

	public void ShowPromotion()
	{
	}
}
