/*
 * Draws UI_Data.Image in Size, given as screen fractions. RectElement is still resized by the same
 * FullScreen, Width and Height rules as the texture element, but this draw uses Size.
 */
using UnityEngine;

public class UIRatePanel : UIBase
{
    public enum SizeSate
    {
        None,
        FullScreen,
        Width,
        Height
    }

    public SizeSate sizeSate = SizeSate.None;
    public Rect Size;
    protected override void CheckElement()
    {
        if (sizeSate == SizeSate.FullScreen)
        {
            if (RectElement.width != Screen.width)
            {
                RectElement.width = Screen.width;
                RectElement.height = Screen.height;
            }
        }
        else if (sizeSate == SizeSate.Width)
        {
            if (RectElement.width != Screen.width)
            {
                RectElement.width = Screen.width;
                // Width mode makes the height 4/3 of the width, so 600 wide gives 800.
                RectElement.height = Screen.width * 4 / 3f;
            }
        }
        else if (sizeSate == SizeSate.Height)
        {
            if (RectElement.height != Screen.height)
            {
                RectElement.height = Screen.height;
                RectElement.width = Screen.height * 3 / 4f;
            }
        }
        if (UI_Data != null)
        {
            // For example, Size (0.25, 0.1, 0.5, 0.2) on an 800x600 screen draws at (200, 60, 400,
            // 120).
            GUI.DrawTexture(new Rect(Size.x*Screen.width , Size.y*Screen.height, Size.width*Screen.width, Size.height*Screen.height), UI_Data.Image);
        }
    }

}
