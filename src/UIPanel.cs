/*
 * Shifts the panel's local Y once, at Start, by the difference between the screen aspect ratio and
 * the UIManager target ratio. Only Down and VCenter move the panel; Left, Right and Top do
 * nothing. The UIManager must be enabled before this Start runs, otherwise the panel stays where
 * it is.
 */
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public enum ConsideYReposition{None , Left , Right , Top , Down , VCenter}
    public ConsideYReposition consideYReposition = ConsideYReposition.None;

    void Start()
    {
        switch (consideYReposition)
        {
            case ConsideYReposition.Left:
                break;
            case ConsideYReposition.Right:
                break;
            case ConsideYReposition.Top:
                break;
            case ConsideYReposition.Down:


                if (UIManager.instance)
                {
                    float UIRatio = UIManager.instance.GetRatio();
                    float width = Screen.width;
                    float height = Screen.height;
                    float ratio = width / height;
                    // With a 0.5625 target and a 1080x2160 screen (ratio 0.5), changeY is -0.0625.
                    // Scaled by 280, that lowers Y by 17.5.
                    float changeY = ratio - UIRatio;

                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + changeY*280, transform.localPosition.z);
                }

                break;

            case ConsideYReposition.VCenter:

                if (UIManager.instance)
                {
                    float UIRatio = UIManager.instance.GetRatio();
                    float width = Screen.width;
                    float height = Screen.height;
                    float ratio = width / height;
                    // Half the difference scaled by 100, so the same screens give -3.125.
                    float changeY = (ratio - UIRatio)/2f;

                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + changeY * 100, transform.localPosition.z);
                }
                break;
        } 
    }

    public bool ClickIsContains(Vector3 inputPosition)
    {
        return false;

    }

    void CheckUIElements(float scale)
    {
        
    }

    bool SetYReposition()
    {
        // True only for Top.
        return consideYReposition == ConsideYReposition.Top;
    }
}
