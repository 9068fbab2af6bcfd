using System;
using System.IO;
using Billing;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, empty saves and the stand-ins' first answers, and reads
/// what the game printed from log.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Host.Clear();
		PlayerPrefs.DeleteAll();
		File.Delete(GamePublic.sceneObjectFile);
		File.Delete("rattingObjectsFile.txt");
		GameData.isProVersion = false;
		Store.PaidProducts.Clear();
		Social.signInSucceeds = false;
		Advertisement.nextResult = ShowResult.Finished;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.systemLanguage = SystemLanguage.English;
		Application.loadedLevelName = string.Empty;
		Application.openedURL = string.Empty;
		Screen.width = 640;
		Screen.height = 960;
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Host.Clear();
		Console.SetOut(console);
	}

	/// <summary>The main scene, woken and run to its first frames.</summary>
	protected static MainScene StartMainScene()
	{
		MainScene scene = MainScene.Build();
		scene.Root.SetActive(true);
		Host.Frame(MainScene.FrameTime);
		return scene;
	}

	/// <summary>A coin made by the CoinManager and run to its first frame.</summary>
	protected static CoinBase Drop(CoinBase.CoinType type, CoinBase.PrizeType prizeType = CoinBase.PrizeType.Prize3, CoinBase.PrizeSubType prizeSubType = CoinBase.PrizeSubType.PrizeSub_2)
	{
		CoinManager coins = (CoinManager)UnityEngine.Object.FindObjectOfType(typeof(CoinManager));
		CoinBase coin = coins.CreateCoin(type, prizeType, prizeSubType, Vector3.zero, Quaternion.identity);
		Host.Frame(MainScene.FrameTime);
		return coin;
	}

	protected static void TapTable()
	{
		MainScene.Click(Camera.main.WorldToScreenPoint(Vector3.zero));
	}
}
