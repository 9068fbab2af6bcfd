/*
 * Draws a button in a rectangle given as screen fractions and, when it is clicked, sends SetPress
 * to the same GameObject. No error is raised if nothing handles the message.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRateButtons : UIBase
{
    public Rect Size;
    SendMessageOptions messageOptions = SendMessageOptions.DontRequireReceiver;

    protected override void CheckElement()
    {
        // The button is drawn only when the style has a normal background texture.
        if (UI_Data != null)
            if (UI_Data.Style.normal.background)
                if (GUI.Button(new Rect(Size.x*Screen.width, Size.y*Screen.height, Size.width*Screen.width, Size.height*Screen.height), UI_Data.Text, UI_Data.Style))
                {
                    Press();
                }
    }

    void Press()
    {
        gameObject.SendMessage("SetPress",messageOptions);
    }
}
