/*
 * Builds GUI elements under an inactive root whose camera carries a UIManager targeting 540 by
 * 960. After activating it, the tests read GUI.drawn across frames on GameTest's 640 by 960
 * screen, checking depth order, layout, disabling, and presses that hide elements.
 */
using UnityEngine;
using Xunit;

public class UITests : GameTest
{
	/// <summary>
	/// Counts the SetPress messages a button sends, and on each press can hide another element.
	/// </summary>
	public class Receiver : MonoBehaviour
	{
		public int presses;
		public GameObject hides;

		void SetPress()
		{
			presses++;
			if (hides)
			{
				hides.SetActive(false);
			}
		}
	}

	private readonly GameObject root;

	private T Element<T>(string text, float depth) where T : UIBase, new()
	{
		// Text is set to the element's name and the image cleared, so each draw entry names its
		// element.
		T element = MainScene.Element<T>(text, root.transform, Vector3.zero, depth);
		element.UI_Data.Text = text;
		element.UI_Data.Image = null;
		return element;
	}

	public UITests()
	{
		root = MainScene.Make("UI", null, Vector3.zero);
		root.SetActive(false);
		GameObject camera = MainScene.Make("UICamera", root.transform, new Vector3(0f, 10f, 0f));
		camera.AddComponent<Camera>();
		camera.AddComponent<UIManager>().TargetResolution = new Vector2(540f, 960f);
	}

	[Fact]
	public void ElementsDrawEachPassInDepthOrder()
	{
		UIDrawTexture background = Element<UIDrawTexture>("Background", 3f);
		background.sizeSate = UIDrawTexture.SizeSate.FullScreen;
		background.UI_Data.Image = new Texture2D(1, 1) { name = "Table" };
		Element<UILabel>("Label", 1f);
		UILabelNew labelNew = Element<UILabelNew>("LabelNew", 2f);
		labelNew.Size = new Rect(0.5f, 0.5f, 0.25f, 0.1f);
		labelNew.Style = new GUIStyle();
		UIRatePanel panel = Element<UIRatePanel>("Panel", 2f);
		panel.Size = new Rect(0f, 0f, 0.5f, 0.5f);
		UIRateButtons button = Element<UIRateButtons>("Button", 0f);
		button.UI_Data.Style.normal.background = new Texture2D(1, 1);
		root.SetActive(true);
		// Elements are keyed by depth: the second element at depth 2 is moved to 2.01 so keys stay
		// distinct, and the keys run in ascending order.
		Assert.Equal(new[] { 0f, 1f, 2f, 2.01f, 3f }, UIManager.GUIElements.Keys);
		for (int pass = 0; pass < 2; pass++)
		{
			Host.Frame(MainScene.FrameTime);
			// The default label box is 60 by 30, centred on the 640 by 960 screen: 320 - 30 = 290
			// and 480 - 15 = 465. LabelNew's rect (0.5, 0.5, 0.25, 0.1) gives 320, 480, 160, 96,
			// and the half-size panel is 320 by 480. Both passes match, so the list is rebuilt
			// every frame.
			Assert.Equal(new[] {
				"Button \"Button\" (x:0, y:0, width:0, height:0)",
				"Label \"Label\" (x:290, y:465, width:60, height:30)",
				"Label \"LabelNew\" (x:320, y:480, width:160, height:96)",
				"DrawTexture none (x:0, y:0, width:320, height:480)",
				"DrawTexture Table (x:290, y:465, width:640, height:960)" }, GUI.drawn);
		}
		// Drawing LabelNew leaves its style at font size 30.
		Assert.Equal(30, labelNew.Style.fontSize);
	}

	[Fact]
	public void DisabledElementIsNoLongerDrawn()
	{
		UILabel first = Element<UILabel>("First", 1f);
		Element<UILabel>("Second", 1f);
		root.SetActive(true);
		// Disabling the first of two labels at the same depth leaves only Second drawn.
		first.enabled = false;
		Host.Frame(MainScene.FrameTime);
		Assert.Equal(new[] { "Label \"Second\" (x:290, y:465, width:60, height:30)" }, GUI.drawn);
	}

	[Fact]
	public void ButtonPressSendsSetPressAndAButtonWithoutBackgroundDrawsNothing()
	{
		UIRateButtons button = Element<UIRateButtons>("Press", 0f);
		button.Size = new Rect(0.5f, 0f, 0.5f, 0.5f);
		Receiver receiver = button.gameObject.AddComponent<Receiver>();
		root.SetActive(true);
		// Without a background, the button draws nothing and ignores a click inside its rect.
		MainScene.Click(new Vector3(600f, 900f, 0f));
		Assert.Empty(GUI.drawn);
		Assert.Equal(0, receiver.presses);
		button.UI_Data.Style.normal.background = new Texture2D(1, 1);
		// The rect spans x 320 to 640 and the top half. (100, 900) misses on x, while (600, 900),
		// which is GUI y 60 after flipping, hits once.
		MainScene.Click(new Vector3(100f, 900f, 0f));
		Assert.Equal(0, receiver.presses);
		MainScene.Click(new Vector3(600f, 900f, 0f));
		Assert.Equal(1, receiver.presses);
	}

	[Fact]
	public void PressThatHidesAnElementDrawsOnWithoutIt()
	{
		UIRateButtons button = Element<UIRateButtons>("Sell", 0f);
		button.Size = new Rect(0f, 0f, 1f, 1f);
		button.UI_Data.Style.normal.background = new Texture2D(1, 1);
		button.gameObject.AddComponent<Receiver>().hides = Element<UILabel>("Count", 1f).gameObject;
		Element<UILabel>("Title", 2f);
		root.SetActive(true);
		// Holding the button draws Title in that frame, and the release presses the button and
		// hides Count.
		Input.mousePosition = new Vector3(100f, 100f, 0f);
		Input.SetMouseButton(true);
		Host.Frame(MainScene.FrameTime);
		Assert.Contains("Label \"Title\" (x:290, y:465, width:60, height:30)", GUI.drawn);
		Input.SetMouseButton(false);
		Host.Frame(MainScene.FrameTime);
		Assert.DoesNotContain("Count", string.Join(" ", GUI.drawn));
		// Hiding an element during a press does not throw, and later frames draw without it.
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void LabelDrawsItsImageBeforeItsText()
	{
		UILabel label = Element<UILabel>("Text", 1f);
		label.UI_Data.Image = new Texture2D(1, 1) { name = "Icon" };
		root.SetActive(true);
		Host.Frame(MainScene.FrameTime);
		// The image and text make a single entry, and it is named after the image.
		Assert.StartsWith("Label Icon", Assert.Single(GUI.drawn));
	}

	[Fact]
	public void PanelsShiftForTheScreensShape()
	{
		Screen.width = 600;
		root.SetActive(true);
		// The panels are added after the root is active, and one frame places each one by its
		// alignment on a 600-wide screen.
		UIPanel down = MainScene.Make("Down", null, Vector3.zero).AddComponent<UIPanel>();
		down.consideYReposition = UIPanel.ConsideYReposition.Down;
		UIPanel center = MainScene.Make("Center", null, Vector3.zero).AddComponent<UIPanel>();
		center.consideYReposition = UIPanel.ConsideYReposition.VCenter;
		UIPanel top = MainScene.Make("Top", null, Vector3.zero).AddComponent<UIPanel>();
		top.consideYReposition = UIPanel.ConsideYReposition.Top;
		Host.Frame(MainScene.FrameTime);
		Assert.Equal(17.5f, down.transform.localPosition.y, 3);
		Assert.Equal(3.125f, center.transform.localPosition.y, 3);
		Assert.Equal(0f, top.transform.localPosition.y);
	}
}
