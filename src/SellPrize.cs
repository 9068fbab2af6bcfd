using UnityEngine;

/// <summary>
/// The prize panel's sell button: sells one prize of the selected row and column for Price coins.
/// </summary>
public class SellPrize : MonoBehaviour {

	public int Type;
	public int SubType;
	public int Price = 10;

	public void SetPress() {
		PrizeManager.instance.AddPrize(Type, SubType, -1);
		ScoreManager.instance.SetPartyCoinsCount(Price);
		Debug.Log("Prize [" + Type + "][" + SubType + "] sold for " + Price);
		// The panel shows the new counts, and the selection again, which hides this button when none is left.
		InitPrizePanelData.instance.Init();
		InitPrizePanelData.instance.IdentSelectedPrize(Type, SubType, InitPrizePanelData.instance.itemPrizes[Type].data[SubType].transform);
	}
}
