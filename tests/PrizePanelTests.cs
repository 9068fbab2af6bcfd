/*
 * Builds a prize panel of ten rows and checks what opening, picking, selling, dragging and tilting
 * do to it. Each row is an ItemPanel of labels and textures with four IdentPrizeInPanel objects,
 * and the panel's cameras, preview, name label and sell button are wired in. The panel stays
 * inactive until a test calls Open, so its opening code reads the counts that test first wrote
 * into the shared prize collection. Rows match prize types and columns match subtypes, so
 * itemPrizes[row].data[col] stands for SubTypeList[row].SubType(col+1)List.
 */
using UnityEngine;
using Xunit;

public class PrizePanelTests : GameTest
{
	private readonly MainScene scene;
	private readonly InitPrizePanelData panel;
	private readonly PrizeRootTypeList prizes;

	/// <summary>
	/// The panel is created inactive so none of its start-up code runs before every field below is
	/// assigned.
	/// </summary>
	public PrizePanelTests()
	{
		scene = MainScene.Build();
		GameObject panelObject = MainScene.Make("PrizePanel", scene.Root.transform, Vector3.zero);
		panelObject.SetActive(false);
		panel = panelObject.AddComponent<InitPrizePanelData>();
		panel.itemPanelCollection = new ItemPanelCollection { itemPanel = new ItemPanel[10] };
		panel.itemPrizes = new ItemPrize[10];
		for (int row = 0; row < 10; row++)
		{
			ItemPanel item = panel.itemPanelCollection.itemPanel[row] = new ItemPanel();
			// Every public ItemPanel field is filled by reflection: UILabel fields get a UILabel
			// and all others a UIDrawTexture. Only the Subtype fields start active, so the bonus
			// markers and highlights start hidden.
			foreach (var field in typeof(ItemPanel).GetFields())
			{
				GameObject element = MainScene.Make(field.Name + row, panelObject.transform, Vector3.zero);
				element.SetActive(field.Name.StartsWith("Subtype"));
				field.SetValue(item, field.FieldType == typeof(UILabel) ? element.AddComponent<UILabel>() : (object)element.AddComponent<UIDrawTexture>());
			}
			panel.itemPrizes[row] = new ItemPrize { data = new IdentPrizeInPanel[4] };
			for (int col = 0; col < 4; col++)
			{
				// Prizes sit on a 3-unit grid, with the column along x and the row along z.
				IdentPrizeInPanel prize = MainScene.Make("Prize" + row + col, panelObject.transform, new Vector3(col * 3f, 0f, row * 3f)).AddComponent<IdentPrizeInPanel>();
				prize.prizeType = (IdentPrizeInPanel.PrizeType)row;
				prize.prizeSubType = (IdentPrizeInPanel.PrizeSubType)col;
				panel.itemPrizes[row].data[col] = prize;
			}
		}
		panel.PrizeViewCamera = MainScene.Make("PrizeViewCamera", scene.Root.transform, Vector3.zero).AddComponent<Camera>();
		panel.cameraStartPosition = new Vector3(0f, 10f, 0f);
		panel.ViewCamera = MainScene.Make("ViewCamera", scene.Root.transform, Vector3.zero).AddComponent<Camera>();
		panel.DrawText = MainScene.Element<UIDrawTexture>("Preview", panelObject.transform, Vector3.zero, 5f);
		panel.ViewText = MainScene.Make("ViewText", panelObject.transform, Vector3.zero);
		panel.ViewText.AddComponent<UILabel>();
		// There are ten names, one per prize type, so the row index picks the shown name: row 4 is
		// Toffee.
		panel.ViewText.AddComponent<IdentTextLabel>().PrizeNames = new[] { "Candy", "Cake", "Jelly", "Gum", "Toffee", "Lolly", "Mint", "Fudge", "Drop", "Chew" };
		panel.SellButton = MainScene.Make("SellButton", panelObject.transform, Vector3.zero);
		panel.SellButton.AddComponent<SellPrize>().Price = 25;
		// Activating Root and running a frame starts the scene's managers before the collection is
		// fetched, so tests can edit its counts directly.
		scene.Root.SetActive(true);
		Host.Frame(MainScene.FrameTime);
		prizes = PrizeManager.instance.GetPrizeCollection();
	}

	private static void SetRow(PrizeSubTypeList row, int a, int b, int c, int d)
	{
		row.SubType1List = a;
		row.SubType2List = b;
		row.SubType3List = c;
		row.SubType4List = d;
	}

	/// <summary>
	/// Counts how many of the row's six bonus markers are active.
	/// </summary>
	private int Markers(int row)
	{
		ItemPanel item = panel.itemPanelCollection.itemPanel[row];
		UIDrawTexture[] bonus = { item.Bonus1, item.Bonus2, item.Bonus3, item.Bonus4, item.Bonus5, item.Bonus6 };
		return System.Array.FindAll(bonus, b => b.gameObject.activeSelf).Length;
	}

	private void Open()
	{
		panel.gameObject.SetActive(true);
		Host.Frame(MainScene.FrameTime);
	}

	[Fact]
	public void OpenPanelShowsCountsAndBonusMarkersWhileTheGameViewsTheMenu()
	{
		// The expected markers equal the row's smallest count, capped at six. For example,
		// min(3,5,2,4) = 2, min(7,9,8,7) = 7 shows 6, and a zero count, as in rows 2 and 3, shows
		// none.
		SetRow(prizes.SubTypeList[0], 3, 5, 2, 4);
		SetRow(prizes.SubTypeList[1], 7, 9, 8, 7);
		SetRow(prizes.SubTypeList[2], 4, 0, 4, 4);
		Open();
		Assert.Equal("x5", panel.itemPanelCollection.itemPanel[0].Subtype2.UI_Data.Text);
		Assert.Equal(new[] { 2, 6, 0, 0 }, new[] { Markers(0), Markers(1), Markers(2), Markers(3) });
		// Opening switches the game to ViewMenu and highlights the first subtype of row 0. Closing
		// restores Playing and hides the markers.
		Assert.Equal(GameManager.GameMode.ViewMenu, scene.Game.gameMode);
		Assert.True(panel.itemPanelCollection.itemPanel[0].BackgrountSubtypeText1.gameObject.activeSelf);
		panel.gameObject.SetActive(false);
		Assert.Equal(GameManager.GameMode.Playing, scene.Game.gameMode);
		Assert.Equal(0, Markers(0));
	}

	[Fact]
	public void EveryOpeningShowsTheCurrentCollectionAndHoldsTheTable()
	{
		SetRow(prizes.SubTypeList[7], 1, 1, 1, 0);
		Open();
		panel.gameObject.SetActive(false);
		// A Prize8 / PrizeSub_4 coin collected while the panel is shut raises row 7 to 1,1,1,1.
		// The reopened panel then shows x1 and one marker.
		MainScene.Collide(Drop(CoinBase.CoinType.CoinPrize, CoinBase.PrizeType.Prize8, CoinBase.PrizeSubType.PrizeSub_4), "Receivecoin_Bet");
		Open();
		Assert.Equal("x1", panel.itemPanelCollection.itemPanel[7].Subtype4.UI_Data.Text);
		Assert.Equal(1, Markers(7));
		string coinsBefore = scene.Score.CoinsCount.UI_Data.Text;
		// While the panel is open, a tap on the table drops nothing, so the stock text stays the
		// same.
		TapTable();
		Assert.Equal(coinsBefore, scene.Score.CoinsCount.UI_Data.Text);
	}

	[Fact]
	public void PickingAPrizeShowsItsHighlightNameAndASellButtonOnlyWhenOwned()
	{
		prizes.SubTypeList[4].SubType3List = 1;
		Open();
		// Column 2 of row 4 is subtype 3. The pick lights BackgrountSubtypeText3, clears the
		// default row-0 highlight, and points the sell button at type 4, subtype 2.
		panel.itemPrizes[4].data[2].gameObject.SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		ItemPanel row = panel.itemPanelCollection.itemPanel[4];
		Assert.True(row.BackgrountSubtypeText3.gameObject.activeSelf);
		Assert.False(panel.itemPanelCollection.itemPanel[0].BackgrountSubtypeText1.gameObject.activeSelf);
		Assert.Equal("Toffee", panel.ViewText.GetComponent<UILabel>().UI_Data.Text);
		Assert.True(panel.SellButton.activeSelf);
		Assert.Equal(new[] { 4, 2 }, new[] { panel.SellButton.GetComponent<SellPrize>().Type, panel.SellButton.GetComponent<SellPrize>().SubType });
		// The preview is a RenderTexture, and the view camera is turned off while it is shown.
		Texture preview = Assert.IsType<RenderTexture>(panel.DrawText.UI_Data.Image);
		Assert.False(panel.ViewCamera.enabled);
		// Picking column 3, whose count is zero, hides the sell button and replaces the preview.
		panel.itemPrizes[4].data[3].gameObject.SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		Host.Frame(MainScene.FrameTime);
		// The earlier preview is destroyed once the next one replaces it.
		Assert.True(preview == null && panel.DrawText.UI_Data.Image != null);
		Assert.False(row.BackgrountSubtypeText3.gameObject.activeSelf);
		Assert.False(panel.SellButton.activeSelf);
	}

	[Fact]
	public void SellingLowersTheCountAndAddsThePrice()
	{
		prizes.SubTypeList[6].SubType1List = 2;
		Open();
		panel.itemPrizes[6].data[0].gameObject.SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		// Each sale takes one from the count and adds the price of 25: 30 + 25 = 55 coins and the
		// label shows x1. The second sale reaches 0 and hides the button.
		panel.SellButton.SendMessage("SetPress", SendMessageOptions.RequireReceiver);
		Assert.Equal(1, prizes.SubTypeList[6].SubType1List);
		Assert.Equal("55", scene.Score.CoinsCount.UI_Data.Text);
		Assert.Equal("x1", panel.itemPanelCollection.itemPanel[6].Subtype1.UI_Data.Text);
		panel.SellButton.SendMessage("SetPress", SendMessageOptions.RequireReceiver);
		Assert.Equal(0, prizes.SubTypeList[6].SubType1List);
		Assert.False(panel.SellButton.activeSelf);
	}

	[Fact]
	public void DragScrollsAndStopsAtItsLimits()
	{
		// Narrower than the target, so the camera starts 3 further on and the top limit stays.
		Screen.width = 540;
		// A 200-pixel upward drag moves the camera from z = 3 to 13 and the panel to about y =
		// 35.71. Huge drags stop at 124 and 400 at one end and at 3 and 0 at the other.
		Open();
		Input.mousePosition = new Vector3(100f, 100f, 0f);
		Input.SetMouseButton(true);
		Host.Frame(MainScene.FrameTime);
		Input.mousePosition = new Vector3(100f, 300f, 0f);
		Host.Frame(MainScene.FrameTime);
		Assert.Equal(13f, panel.PrizeViewCamera.transform.localPosition.z, 3);
		Assert.Equal(35.714f, panel.transform.localPosition.y, 2);
		Input.mousePosition = new Vector3(100f, 5000f, 0f);
		Host.Frame(MainScene.FrameTime);
		// Two frames run at each extreme, so the checks see positions that have stayed clamped
		// rather than one frame's step.
		Host.Frame(MainScene.FrameTime);
		Assert.Equal(124f, panel.PrizeViewCamera.transform.localPosition.z);
		Assert.Equal(400f, panel.transform.localPosition.y);
		Input.mousePosition = new Vector3(100f, -5000f, 0f);
		Host.Frame(MainScene.FrameTime);
		Host.Frame(MainScene.FrameTime);
		Assert.Equal(3f, panel.PrizeViewCamera.transform.localPosition.z);
		Assert.Equal(0f, panel.transform.localPosition.y);
		Input.SetMouseButton(false);
	}

	[Fact]
	public void TiltTurnsThePrizes()
	{
		Open();
		// One frame of acceleration (0, 0, -1) turns the prizes, and the last and first prizes end
		// with the same rotation.
		Input.acceleration = new Vector3(0f, 0f, -1f);
		Host.Frame(MainScene.FrameTime);
		Input.acceleration = Vector3.zero;
		Quaternion turned = panel.itemPrizes[9].data[3].transform.rotation;
		Assert.NotEqual(Quaternion.identity.ToString(), turned.ToString());
		Assert.Equal(turned.ToString(), panel.itemPrizes[0].data[0].transform.rotation.ToString());
	}
}
