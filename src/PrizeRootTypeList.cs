using System.Collections.Generic;

/// <summary>
/// The prize collection: one row a CoinBase.PrizeType, in its order.
/// </summary>
[System.Serializable]
public class PrizeRootTypeList
{
	public List<PrizeSubTypeList> SubTypeList = new List<PrizeSubTypeList>();
}

/// <summary>
/// The counts of one prize row, one a CoinBase.PrizeSubType.
/// </summary>
[System.Serializable]
public class PrizeSubTypeList
{
	public int SubType1List;
	public int SubType2List;
	public int SubType3List;
	public int SubType4List;
}
