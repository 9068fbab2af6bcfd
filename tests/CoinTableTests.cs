using UnityEngine;
using Xunit;

public class CoinTableTests : GameTest
{
	[Fact]
	public void TapDropsACoinFromTheStock()
	{
		MainScene scene = StartMainScene();
		TapTable();
		Assert.Equal("29", scene.Score.CoinsCount.UI_Data.Text);
		Assert.Same(scene.Tap.DisableBarImage, scene.Tap.TapCoinsBar[0].UI_Data.Image);
		Assert.NotNull(Object.FindObjectOfType(typeof(CoinBase)));
	}
}
