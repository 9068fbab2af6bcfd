/*
 * Marks one prize item in the panel. Its enum values become integer row and column indexes when it
 * is clicked.
 */
using UnityEngine;

public class IdentPrizeInPanel : MonoBehaviour {
	
	public enum PrizeType
	{
		Prize1,
		Prize2,
		Prize3,
		Prize4,
		Prize5,
		Prize6,
		Prize7,
		Prize8,
		Prize9,
		Prize10,
	}
	
	public enum PrizeSubType
	{
		PrizeSub_1,
		PrizeSub_2,
		PrizeSub_3,
		PrizeSub_4,
		
	}
	
	public PrizeType prizeType;
	public PrizeSubType prizeSubType;
	
	private bool fSet = false;
	
	void OnEnable () {
		// Runs once per object. Screen 1280x800 against a 960x640 target shifts x by 320/4/27.3 ≈
		// 2.93 and z by −160/2/27.3 ≈ −2.93.
		if(!fSet)
		{
			Vector3 vectorPos = new Vector3(transform.position.x+(Screen.width-UIManager.instance.TargetResolution.x)/4.0f/27.3f,
		 		                                transform.position.y,
		 		                                transform.position.z - (Screen.height-UIManager.instance.TargetResolution.y)/2.0f/27.3f);
			transform.position = vectorPos;
			Vector3 vectorScale = new Vector3(UIManager.instance.GetScale(),
													UIManager.instance.GetScale(),
													UIManager.instance.GetScale());
			transform.localScale = vectorScale;
			fSet = true;
		}
	}
	
	void OnMouseDown()
	{
		if (InitPrizePanelData.instance) {
			InitPrizePanelData.instance.IdentSelectedPrize ((int)prizeType, (int)prizeSubType, transform);
		}
	}
}
