/*
 * Each enable queues a reset to zero scale. Update then grows x and y by 0.2 per second until x
 * reaches 1, which takes about five seconds. z is left unchanged.
 */
using UnityEngine;

public class LevelUpEffect : MonoBehaviour {

	UIDrawTexture sourceTexture;
	Vector3 scale;
	Vector3 pos;
	bool init = false;

	void OnEnable () {
		sourceTexture = transform.gameObject.GetComponent<UIDrawTexture> ();
		pos = transform.position;
		init = false;
	}

	// Update is called once per frame
	void Update () {
		if (!init) {
			transform.localScale = Vector3.zero;
			init = true;
		}
		scale = transform.localScale; 
		if (scale.x < 1.0f) {
			transform.localScale = new Vector3(scale.x + Time.deltaTime*0.2f, scale.y + Time.deltaTime*0.2f, scale.z);
			Debug.Log ("!!!!! effect position = " + transform.position);
		}
	}
}
