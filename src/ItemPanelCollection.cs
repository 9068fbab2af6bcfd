/*
 * Serializable array of panel rows, indexed by prize type.
 */
using UnityEngine;

[System.Serializable]
public class ItemPanelCollection
{
	public ItemPanel[] itemPanel;
}
