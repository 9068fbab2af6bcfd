/*
 * Waits one second after start, then loads the "MainGame" scene asynchronously, yielding until the
 * load completes.
 */
using UnityEngine;
using System.Collections;

public class AsyncLevelLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(LoadLevel());
	}
	
	IEnumerator LoadLevel()
	{
		yield return new WaitForSeconds(1f);
		AsyncOperation async = Application.LoadLevelAsync("MainGame");
		yield return async;
	}

}
