using UnityEngine;

/// <summary>
/// Shows the name of the selected prize row in the label on this object.
/// </summary>
public class IdentTextLabel : MonoBehaviour {

	public string[] PrizeNames;

	public void SetText(int type) {
		GetComponent<UILabel>().UI_Data.Text = PrizeNames[type];
	}
}
