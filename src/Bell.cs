/*
 * Drives a shrinking indicator bar. CheckBell shrinks it while its height is above zero. SetPress
 * grows it by a third of the start height, but only when it is below two-thirds. The Effect object
 * shows while the bar is below two-thirds.
 */
using UnityEngine;

public class Bell : MonoBehaviour {

	private GameManager gameManager;
	public Transform Indicator;
	public GameObject Effect;
	public float SpeedDecrement = 5f;
	
	private Vector3 scale;
	private float startScale;
	private bool initScale;
	
	void Awake () {
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		if (gameManager == null) {
			Debug.LogError ("GameManager is not found!");
		}
		if (Indicator == null) {
			Debug.LogError ("Indicator is not assigned!");
		}
	}		
	
	public void SetPress()
	{
		
		// startScale stays 0 until the first Decrement, so before CheckBell has run this test
		// fails for any non-negative height and a press does nothing.
		if (Indicator.localScale.y < startScale*0.66)
		{
			gameManager.VibroCollisionCount = 20; 
			gameManager.VibrateMainBet();
			Increment();

			if (SoundManager.instance) 
			{
				SoundManager.SoundType sound_type = SoundManager.SoundType.Sound_Shake;
				SoundManager.instance.PlayPointSound(sound_type ,transform.position);
			}
		}
	}
	
	public void CheckBell()
	{
		if (Indicator.localScale.y > 0f)
		{
			Decrement();
		}
	}
		
	private void Decrement()
	{
		if (!initScale) {
			initScale = true;
			if (Indicator) {
				startScale = Indicator.localScale.y;
			}
		}
		
		scale = Indicator.localScale;
		// With SpeedDecrement 5 and a 1/60 s frame, each call removes about 0.00083 of height.
		scale.y  -= Time.deltaTime*SpeedDecrement/100;
		
		if (scale.y < 0.66*startScale && !Effect.activeSelf){			
			Effect.SetActive(true);
		}
			
		Indicator.localScale = scale;	
	}
	
	private void Increment()
	{		
		scale = Indicator.localScale;
		scale.y  += 0.33f*startScale;
		if (scale.y > 0.66f*startScale && Effect.activeSelf){  
			Effect.SetActive(false);
		}
		Indicator.localScale = scale;		
	}	
	
		
}
