// The host's part (Unity is not rebuilt): the main game's objects built in code with the game's own
// components, as its scene would hold them, and the frames, clicks and touches the engine would run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Holds the scene's key objects and components after Build, so the host can drive frames and read
/// the score labels. Root is the parent of everything Build makes.
/// </summary>
public class MainScene
{
	/// <summary>
	/// Each simulated frame advances this long, so Run and Click step time in thirtieths of a
	/// second.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	public GameObject Root;
	public GameManager Game;
	public ScoreManager Score;
	public TapManager Tap;
	public Bell Bell;
	public GameObject RateUsPopup;
	public GameObject ShopAlert;
	public GameObject LevelUp;
	public RattingDownloadObject Rating;

	/// <summary>
	/// The position is local to the parent, so children of MainBet are placed relative to the
	/// table.
	/// </summary>
	public static GameObject Make(string name, Transform parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// Depth is set right after AddComponent because UIBase.OnEnable files the element under the
	/// Depth it has at that moment. Build keeps Root inactive, so the value set here is the one
	/// used when the scene wakes. ManualSize starts every element at 60x30 pixels before scale, and
	/// callers override it where needed.
	/// </summary>
	public static T Element<T>(string name, Transform parent, Vector3 position, float depth) where T : UIBase, new()
	{
		T element = Make(name, parent, position).AddComponent<T>();
		element.Depth = depth;
		element.UI_Data.ManualSize = new Vector2(60f, 30f);
		return element;
	}

	/// <summary>Frames for that long; a pause between them gives downloads real time.</summary>
	public static void Run(float seconds, int pauseMilliseconds = 0)
	{
		// The 1e-4 margin stops float drift from adding an extra frame. Run(1.5f) steps t by 1/30
		// and stops after 45 frames, even if the sum lands a hair under 1.5. A pause of 0 only
		// yields the thread.
		for (float t = 0f; t < seconds - 1e-4f; t += FrameTime)
		{
			Host.Frame(FrameTime);
			Thread.Sleep(pauseMilliseconds);
		}
	}

	/// <summary>A press and a release of the left button at a screen point, a frame each.</summary>
	public static void Click(Vector3 screenPosition)
	{
		// The position is set before the press so that the press frame sees it. GetMouseButtonDown
		// is true only in the press frame, so a GUI.Button answers there, and the release frame
		// gives GetMouseButtonUp.
		Input.mousePosition = screenPosition;
		Input.SetMouseButton(true);
		Host.Frame(FrameTime);
		Input.SetMouseButton(false);
		Host.Frame(FrameTime);
	}

	/// <summary>Hands the coin to a collector as physics would.</summary>
	public static void Collide(CoinBase coin, string collector)
	{
		// The path has to match the names Build gives: MainGame, then MainBet, then
		// Receivecoin_Bet or ReceiveFailedcoin_Bet. If one of them is renamed, Find returns null.
		coin.gameObject.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("MainGame/MainBet/" + collector)));
	}

	/// <summary>The scene's objects, wired while inactive; Root.SetActive(true) wakes them, as a loaded scene.</summary>
	public static MainScene Build()
	{
		MainScene s = new MainScene();
		s.Root = new GameObject("MainGame");
		// Root is made inactive before any component is added. Awake, OnEnable and Start then wait
		// until SetActive(true), when every reference below is already filled.
		s.Root.SetActive(false);
		Transform root = s.Root.transform;

		Make("GameData", root, Vector3.zero).AddComponent<GameData>();
		GameObject ads = Make("AdManager", root, Vector3.zero);
		ads.AddComponent<AdManager>();
		ads.AddComponent<InAppPurchaseHandler>();
		Make("ADSManager", root, Vector3.zero).AddComponent<ADSManager>();

		GameObject cameraObject = Make("Main Camera", root, new Vector3(0f, 20f, 0f));
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<UIManager>().TargetResolution = new Vector2(640f, 960f);

		InfoViewManager infoView = Make("InfoViewManager", root, Vector3.zero).AddComponent<InfoViewManager>();
		// LevelUpView stays hidden until InfoViewManager.ViewLevelUp activates it. Only then does
		// its texture register for drawing.
		infoView.LevelUpView = s.LevelUp = Make("LevelUp", root, new Vector3(0f, 0f, 4f));
		infoView.LevelUpView.SetActive(false);
		UIDrawTexture levelUpTexture = infoView.LevelUpView.AddComponent<UIDrawTexture>();
		levelUpTexture.UI_Data.Image = new Texture2D(1, 1) { name = "LevelUp" };
		levelUpTexture.UI_Data.ManualSize = new Vector2(400f, 200f);
		infoView.LevelUpView.AddComponent<LevelUpView>();
		infoView.LevelUpView.AddComponent<LevelUpEffect>();

		ScoreManager score = s.Score = Make("ScoreManager", root, Vector3.zero).AddComponent<ScoreManager>();
		// With the camera 20 units up at 20 pixels a unit, Level at x -12, z 20 lands at screen
		// (80, 880). In GUI coordinates its centre is (80, 80), near the top left.
		score.Level = Element<UILabel>("Level", root, new Vector3(-12f, 0f, 20f), 1f);
		score.CoinsCount = Element<UILabel>("CoinsCount", root, new Vector3(0f, 0f, 20f), 1f);
		score.Score = Element<UILabel>("Score", root, new Vector3(12f, 0f, 20f), 1f);
		score.ScoreTexture = Element<UIDrawTexture>("ScoreBar", root, new Vector3(12f, 0f, 18f), 0f);
		score.ScoreTexture.UI_Data.Image = new Texture2D(1, 1) { name = "ScoreBar" };
		score.ScoreTexture.UI_Data.ManualSize = new Vector2(200f, 20f);

		Make("CoinManager", root, Vector3.zero).AddComponent<CoinManager>();
		SoundManager sound = Make("SoundManager", root, Vector3.zero).AddComponent<SoundManager>();
		List<AudioClip> clips = new List<AudioClip>();
		// Clips are made from the enum's names in declaration order. PlayPointSound indexes Clips
		// by (int)type, so each SoundType finds its own clip.
		foreach (string clip in Enum.GetNames(typeof(SoundManager.SoundType)))
		{
			clips.Add(new AudioClip { name = clip });
		}
		sound.Clips = clips.ToArray();
		Make("PrizeManager", root, Vector3.zero).AddComponent<PrizeManager>();

		GameObject table = Make("MainBet", root, Vector3.zero);
		GameObject touchZone = Make("TouchZone", table.transform, Vector3.zero);
		touchZone.AddComponent<BoxCollider>();
		// The ray from a tap goes straight down and hits this box, which spans world x -8..8 and z
		// -10..10. On screen that is x 160..480 and y 280..680. Program's taps, from 50 px left to
		// 50 px right and 40 px up from the table's centre, all fall inside it.
		touchZone.transform.localScale = new Vector3(16f, 1f, 20f);
		Make("Receivecoin_Bet", table.transform, new Vector3(0f, 0f, -12f));
		Make("ReceiveFailedcoin_Bet", table.transform, new Vector3(0f, -5f, -12f));

		TapManager tap = s.Tap = Make("TapManager", root, Vector3.zero).AddComponent<TapManager>();
		tap.TargetFirstScreenTransform = Make("CoinTarget", table.transform, new Vector3(0f, 1f, -5f)).transform;
		tap.TouchObjectTransform = touchZone.transform;
		tap.EnableBarImage = new Texture2D(1, 1) { name = "BarOn" };
		tap.DisableBarImage = new Texture2D(1, 1) { name = "BarOff" };
		for (int i = 0; i < 5; i++)
		{
			// The bars stand at x -4, -2, 0, 2 and 4, which is screen x 240 to 400. Each one
			// starts showing the enabled image.
			tap.TapCoinsBar.Add(Element<UIDrawTexture>("Bar" + i, root, new Vector3(-4f + 2f * i, 0f, -20f), 2f));
			tap.TapCoinsBar[i].UI_Data.Image = tap.EnableBarImage;
		}

		GameObject bellObject = Make("Bell", root, new Vector3(12f, 0f, -18f));
		Bell bell = s.Bell = bellObject.AddComponent<Bell>();
		bell.Indicator = Make("Indicator", bellObject.transform, Vector3.zero).transform;
		bell.Effect = Make("BellEffect", bellObject.transform, Vector3.zero);
		bell.Effect.SetActive(false);
		UIRateButtons bellButton = bellObject.AddComponent<UIRateButtons>();
		// Program presses at 0.875 of the width and 0.9 of the height from the top. That point is
		// the centre of this rect read as screen fractions: 0.8+0.15/2 and 0.85+0.1/2.
		bellButton.Size = new Rect(0.8f, 0.85f, 0.15f, 0.1f);
		bellButton.UI_Data.Text = "Bell";
		bellButton.UI_Data.Style.normal.background = new Texture2D(1, 1) { name = "BellButton" };

		GameManager game = s.Game = Make("GameManager", root, Vector3.zero).AddComponent<GameManager>();
		game.tapManager = tap;
		game.bell = bell;
		game.MainBet = table.transform;
		game.TapZone = Make("TapZoneHint", root, Vector3.zero);
		game.ShopAlert = s.ShopAlert = Make("ShopAlert", root, Vector3.zero);
		// ShopAlert stays hidden until GameManager.ShopAlertView activates it.
		game.ShopAlert.SetActive(false);

		GameObject rateUs = s.RateUsPopup = Make("RateUsPopup", root, Vector3.zero);
		// The popup stays hidden until RateUS.RateUSEnable activates it.
		rateUs.SetActive(false);
		rateUs.AddComponent<CloseThroughTime>().rateUsButton = Make("RateUsButton", rateUs.transform, Vector3.zero);
		rateUs.GetComponent<CloseThroughTime>().rateUsButton.AddComponent<ShowFreeCoin>();
		Make("RateUS", root, Vector3.zero).AddComponent<RateUS>().RateUsPopup = rateUs;

		Localisation localisation = Make("Localisation", root, Vector3.zero).AddComponent<Localisation>();
		// The language files are read from the Languages folder next to the executable. If either
		// file is missing, File.ReadAllText throws and Build fails.
		string languages = Path.Combine(AppContext.BaseDirectory, "Languages");
		localisation.LandXML = new UnityEngine.Object[] {
			new TextAsset(File.ReadAllText(Path.Combine(languages, "English.xml"))),
			new TextAsset(File.ReadAllText(Path.Combine(languages, "Russian.xml"))) };

		// Program sets the server addresses on this component between Build and SetActive(true),
		// so they are in place before it wakes.
		s.Rating = Make("RattingDownloadObject", root, Vector3.zero).AddComponent<RattingDownloadObject>();
		return s;
	}
}
