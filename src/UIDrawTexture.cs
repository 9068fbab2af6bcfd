/*
 * Draws UI_Data.Image with immediate-mode GUI, first resizing RectElement to the screen by the
 * chosen mode. Width and Height keep a 3:4 width-to-height shape.
 */
using UnityEngine;

public class UIDrawTexture : UIBase
{
    public enum SizeSate
    {
        None,
        FullScreen,
        Width,
        Height
    }

    public SizeSate sizeSate = SizeSate.None;

    protected override void CheckElement()
    {
        if (sizeSate == SizeSate.FullScreen)
        {
            // The size is rewritten only when the checked dimension differs from the screen, so it
            // follows resolution changes.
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
                // For example, a 720-pixel-wide screen gives a height of 960.
                RectElement.height = Screen.width*4/3f;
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
            GUI.DrawTexture(RectElement, UI_Data.Image);
        }
    }
}
