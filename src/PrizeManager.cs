using UnityEngine;

/// <summary>
/// Keeps the prize collection: how many prizes the player holds in each row and column.
/// </summary>
public class PrizeManager : MonoBehaviour {

	public static PrizeManager instance;
	private PrizeRootTypeList prizeCollection = new PrizeRootTypeList();

	void Awake () {
		instance = this;
		for (int i = 0; i < 10; i++) {
			prizeCollection.SubTypeList.Add(new PrizeSubTypeList());
		}
	}

	public PrizeRootTypeList GetPrizeCollection() {
		return prizeCollection;
	}

	/// <summary>
	/// Adds count prizes (a negative count takes them away) to row type, column subType.
	/// </summary>
	public void AddPrize(int type, int subType, int count) {
		PrizeSubTypeList row = prizeCollection.SubTypeList[type];
		switch (subType) {
		case 0:
			row.SubType1List += count;
			break;
		case 1:
			row.SubType2List += count;
			break;
		case 2:
			row.SubType3List += count;
			break;
		case 3:
			row.SubType4List += count;
			break;
		}
	}
}
