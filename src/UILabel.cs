/*
 * Draws a GUI label that prefers UI_Data.Image. Text with UI_Data.Style is shown only when there
 * is no image and the text is non-empty.
 */
using UnityEngine;

public class UILabel : UIBase
{
    protected override void  CheckElement()
    {
        if (UI_Data != null)
        {
            if (UI_Data.Image)
            {
                GUI.Label(RectElement, UI_Data.Image);
            }
            else if (UI_Data.Text != string.Empty)
            {
                GUI.Label(RectElement, UI_Data.Text, UI_Data.Style);
            }
        }
    }
}
