using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests
{
	[Fact]
	public void BawoonBurstCountsDownTwoHundredRightBalloonsAndSavesTheScore()
	{
		Game.Fresh();
		Game.Open("BawoonBurst");
		Game.Announced();
		Assert.Equal("200", Game.Top()[1]);
		Game.PopRight();
		Assert.Equal(new[] { "199", "2X" }, Game.Top().Skip(1));
		for (int i = 0; i < 400 && Game.Scene == "BawoonBurst"; ++i)
			if (i % 20 == 19)
				Game.PopWrong();
			else
				Game.PopRight();
		Game.Step();
		Assert.Equal("ScoreScreen", Game.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("BB"));
		Assert.Equal(200, PlayerPrefs.GetInt("TotalBal"));
		Assert.Equal("BB", PlayerPrefs.GetString("MR"));
		Assert.Contains("SCORE: " + PlayerPrefs.GetInt("BB0"), Game.Texts());
	}
}
