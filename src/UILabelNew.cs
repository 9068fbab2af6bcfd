/*
 * Draws a label whose text is placed in Size, given as fractions of the screen. An image still
 * uses RectElement.
 */
using UnityEngine;

public class UILabelNew : UIBase
{
    public Rect Size;
    public GUIStyle Style;

    protected override void CheckElement()
    {
        if (UI_Data != null)
        {
            if (UI_Data.Image)
            {
                GUI.Label(RectElement, UI_Data.Image);
            }
            else if (UI_Data.Text != string.Empty)
            {
                // Forces size 30 on every draw, overriding the inspector value.
                Style.fontSize = 30;
                // For example, Size.x 0.1 on a 1080-wide screen puts x at 108.
                GUI.Label(new Rect(Size.x * Screen.width, Size.y * Screen.height, Size.width * Screen.width, Size.height * Screen.height), UI_Data.Text,Style);
            }
        }
    }
}
