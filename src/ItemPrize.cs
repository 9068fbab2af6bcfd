/*
 * Wraps one row of prize items so the grid serializes.
 */
using UnityEngine;
[System.Serializable]
public class ItemPrize
{
	public IdentPrizeInPanel[] data;
}
