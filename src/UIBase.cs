using UnityEngine;

/// <summary>
/// What an element draws: its text, its image and style, and its size on screen.
/// </summary>
[System.Serializable]
public class UI_Data
{
	public string Text = string.Empty;
	public Texture Image;
	public GUIStyle Style = new GUIStyle();
	public Vector2 ManualSize;
}

/// <summary>
/// An on-screen element: while enabled it is drawn by UIManager.OnGUI in the order of its Depth.
/// </summary>
public abstract class UIBase : MonoBehaviour
{
	public UI_Data UI_Data = new UI_Data();
	public Rect RectElement;
	public float Depth;

	void OnEnable()
	{
		UIManager.AddGuiElement(Depth, this);
	}

	void OnDisable()
	{
		UIManager.RemoveGuiElement(UIManager.GUIElements.IndexOfValue(this));
	}

	/// <summary>
	/// Places RectElement, ManualSize times the object's scale in x and y, centred where the object
	/// stands on screen (GUI y runs down), then draws the element.
	/// </summary>
	public void Check()
	{
		Vector3 screenPos = UIManager.UICamera.WorldToScreenPoint(transform.position);
		Vector2 size = new Vector2(UI_Data.ManualSize.x * transform.localScale.x, UI_Data.ManualSize.y * transform.localScale.y);
		RectElement = new Rect(screenPos.x - size.x / 2f, Screen.height - screenPos.y - size.y / 2f, size.x, size.y);
		CheckElement();
	}

	protected abstract void CheckElement();
}
