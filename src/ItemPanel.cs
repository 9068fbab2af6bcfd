/*
 * Holds one prize row's inspector references: four count labels and four selection backgrounds
 * indexed by subtype, and six bonus markers switched by InitPrizePanelData.
 */
using UnityEngine;

[System.Serializable]
public class ItemPanel
{
	public UILabel Subtype1;
	public UILabel Subtype2;
	public UILabel Subtype3;
	public UILabel Subtype4;
	public UIDrawTexture BackgrountSubtypeText1;  
	public UIDrawTexture BackgrountSubtypeText2;  
	public UIDrawTexture BackgrountSubtypeText3;  
	public UIDrawTexture BackgrountSubtypeText4;  
	public UIDrawTexture Bonus1;
	public UIDrawTexture Bonus2;
	public UIDrawTexture Bonus3;
	public UIDrawTexture Bonus4;
	public UIDrawTexture Bonus5;
	public UIDrawTexture Bonus6;
}
