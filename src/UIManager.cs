/*
 * Keeps a static, depth-sorted list of UI elements and calls Check on each one in ascending depth
 * every OnGUI pass. OnEnable publishes the instance and camera and caches the target aspect ratio.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Keys are depths. SortedList rejects duplicate keys, which AddElement works around.
    /// </summary>
    public static SortedList<float, UIBase> GUIElements = new SortedList<float, UIBase>();
    public static UIManager instance;
    [HideInInspector] public float ratio;
    public static Camera UICamera;
    //Чтобы потом не зависить от размеров экрана
    public Vector2 TargetResolution;

    private void OnGUI()
    {
        if (GUIElements.Count > 0)
        {
            // A copy, as a press may show or hide an element, which changes GUIElements.
            foreach (var GUIElement in new List<KeyValuePair<float, UIBase>>(GUIElements))
            {
                GUIElement.Value.Check();
            }
        }
    }

    private void OnEnable()
    {
        instance = this;
        UICamera = gameObject.GetComponent<Camera>();
        // A 1080x1920 target gives 0.5625. The ratio is recomputed only on enable.
        ratio = TargetResolution.x/TargetResolution.y;
    }

    public float GetScale()
    {
        // A 540-wide screen with a 1080 target gives 0.5.
        return (Screen.width/TargetResolution.x);
    }

    public float GetRatio()
    {
        return ratio;
    }

    public static void AddGuiElement(float depth , UIBase element)
    {
        AddElement(depth, element);
    }

    public static void AddElement(float depth, UIBase element)
    {
        try
        {
            // A taken depth makes Add throw. The catch retries 0.01 higher, recursing until a free
            // key is found, so 1.0 twice becomes 1.0 and 1.01.
            GUIElements.Add(depth, element);
        }
        catch (Exception)
        {
            depth += 0.01f;
            AddElement(depth,element);
        }
    }

    /// <summary>
    /// Index is a position in sorted order, not a depth.
    /// </summary>
    public static void RemoveGuiElement(int index)
    {
        GUIElements.RemoveAt(index);
    }
}
