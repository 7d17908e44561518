/*
 * Drives each mode scene through the Game helper. Fresh resets objects and the prefs file, Open
 * loads the scene and Announced waits for the colour. PopRight or PopWrong taps a balloon, and Top
 * reads the score, the time or count, and the multiplier. Facts check one mode's scoring and the
 * PlayerPrefs keys written when it ends. Theories repeat the special balloons, spec balloons,
 * colour change and pause over all four scenes. Every test starts with Game.Fresh, because the
 * engine's object list and flags are static and shared between tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 5 to 10: the four modes, their special balloons, the colour change and the pause.
public class ModeTests
{
	/// <summary>
	/// Reads a top text as a whole number, dropping a trailing X, so "3X" gives 3 and "20000" gives
	/// 20000.
	/// </summary>
	static int Number(string text)
	{
		return int.Parse(text.TrimEnd('X'));
	}

	/// <summary>
	/// Bawoon Burst begins at 20000 points, 200 balloons to go and 1X. The score falls by 100 over
	/// one second of frames. A right balloon takes one off the count and raises the multiplier, and
	/// a wrong one drops it back to 1X without touching the count.
	/// </summary>
	[Fact]
	public void BawoonBurstCountsDownTwoHundredRightBalloonsAndSavesTheScore()
	{
		Game.Fresh();
		Game.Open("BawoonBurst");
		Assert.Equal(new[] { "20000", "200", "1X" }, Game.Top());
		Game.Announced();
		Game.Step();
		int score = Number(Game.Top()[0]);
		Player.Wait(1);
		Assert.Equal(score - 100, Number(Game.Top()[0]));
		Game.PopRight();
		Assert.Equal(new[] { "199", "2X" }, Game.Top().Skip(1));
		Game.PopWrong();
		Assert.Equal(new[] { "199", "1X" }, Game.Top().Skip(1));
		// Every twentieth tap is wrong, so 400 tries give 380 right ones, more than the 199 still
		// to be counted; the loop stops as soon as the scene changes.
		for (int i = 0; i < 400 && Game.Scene == "BawoonBurst"; ++i)
			if (i % 20 == 19)
				Game.PopWrong();
			else
				Game.PopRight();
		// The end shows as a saved count of 1 under BB, 200 balloons under TotalBal, BB as the
		// last mode, and the saved BB0 score on the score screen.
		Game.Step();
		Assert.Equal("ScoreScreen", Game.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("BB"));
		Assert.Equal(200, PlayerPrefs.GetInt("TotalBal"));
		Assert.Equal("BB", PlayerPrefs.GetString("MR"));
		Assert.Equal(new[] { "SCORE: " + PlayerPrefs.GetInt("BB0") }, Game.Texts());
	}

	/// <summary>
	/// Time Trial counts down from 1:00 and adds the multiplier before raising it. The first right
	/// tap makes 1 and 2X, the second makes 3 and 3X. A wrong one takes a point and resets to 1X,
	/// and the 2 left is what TT0 keeps.
	/// </summary>
	[Fact]
	public void TimeTrialAddsTheMultiplierTakesOneForAWrongBalloonAndSavesAtNoTime()
	{
		Game.Fresh();
		Game.Open("TimeTrial");
		Assert.Equal(new[] { "0", "1:00", "1X" }, Game.Top());
		Game.Announced();
		Game.Step();
		Assert.Equal("0:59", Game.Top()[1]);
		Game.PopRight();
		Game.PopRight();
		Assert.Equal(new[] { "3", "3X" }, new[] { Game.Top()[0], Game.Top()[2] });
		Game.PopWrong();
		Assert.Equal(new[] { "2", "1X" }, new[] { Game.Top()[0], Game.Top()[2] });
		// The minute runs out within 70 seconds of frames, and only the two right balloons reach
		// TotalBal.
		Game.Until(() => Game.Scene != "TimeTrial", 70);
		Assert.Equal("ScoreScreen", Game.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("TT"));
		Assert.Equal(2, PlayerPrefs.GetInt("TT0"));
		Assert.Equal(2, PlayerPrefs.GetInt("TotalBal"));
		Assert.Equal("TT", PlayerPrefs.GetString("MR"));
	}

	/// <summary>
	/// The ComboBreaker scene saves under the PP keys. Five right taps show 6 and 6X with an empty
	/// middle text. Each wrong tap takes a point, adds an X to the middle text and resets to 1X,
	/// and the third one ends the mode.
	/// </summary>
	[Fact]
	public void PointPlayScoresAFifthOfTheMultiplierAndEndsAtTheThirdWrongBalloon()
	{
		Game.Fresh();
		Game.Open("ComboBreaker");
		Game.Announced();
		for (int i = 0; i < 5; ++i)
			Game.PopRight();
		Assert.Equal(new[] { "6", "", "6X" }, Game.Top());
		Game.PopWrong();
		Assert.Equal(new[] { "5", "X", "1X" }, Game.Top());
		Game.PopWrong();
		Assert.Equal("XX", Game.Top()[1]);
		Game.PopWrong();
		Game.Step();
		Assert.Equal("ScoreScreen", Game.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("PP"));
		Assert.Equal(3, PlayerPrefs.GetInt("PP0"));
		Assert.Equal(5, PlayerPrefs.GetInt("TotalBal"));
		Assert.Equal("PP", PlayerPrefs.GetString("MR"));
	}

	/// <summary>
	/// The PointPlay scene saves under the CB keys and starts at 2:00. A wrong tap keeps the score
	/// of 3 and only resets the multiplier, and the mode ends within 150 seconds of frames.
	/// </summary>
	[Fact]
	public void ComboBreakerScoresTheBestMultiplierAndSavesAtNoTime()
	{
		Game.Fresh();
		Game.Open("PointPlay");
		Assert.Equal("2:00", Game.Top()[1]);
		Game.Announced();
		Game.PopRight();
		Game.PopRight();
		Assert.Equal(new[] { "3", "3X" }, new[] { Game.Top()[0], Game.Top()[2] });
		Game.PopWrong();
		Assert.Equal(new[] { "3", "1X" }, new[] { Game.Top()[0], Game.Top()[2] });
		Game.Until(() => Game.Scene != "PointPlay", 150);
		Assert.Equal("ScoreScreen", Game.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("CB"));
		Assert.Equal(3, PlayerPrefs.GetInt("CB0"));
		Assert.Equal("CB", PlayerPrefs.GetString("MR"));
	}

	/// <summary>
	/// Single fails the test unless exactly one shown object has this overlay material.
	/// </summary>
	static float Alpha(string overlay)
	{
		return Game.Shown(overlay).Single().renderer.sharedMaterial.color.a;
	}

	[Theory]
	[InlineData("BawoonBurst")]
	[InlineData("TimeTrial")]
	[InlineData("ComboBreaker")]
	[InlineData("PointPlay")]
	public void FrostSlowsRainbowColoursRandomRaisesAndStaticResets(string scene)
	{
		Game.Fresh();
		Game.Open(scene);
		Game.Announced();
		Game.PopRight();
		HashSet<string> seen = new HashSet<string>();
		// Taps a special balloon of a kind not yet seen until four kinds have been seen. If the
		// mode ends first, Pop gives null and the scene is opened again.
		while (seen.Count < 4)
		{
			string kind = Game.Pop(m => m.StartsWith("SpecialBallons/") && !seen.Contains(m), 120);
			if (kind == null)
			{
				Game.Open(scene);
				Game.Announced();
				Game.PopRight();
				continue;
			}
			seen.Add(kind);
			// Game.before holds the top texts from just before the tap, so these are the score and
			// multiplier the special balloon acted on.
			int score = Number(Game.before[0]), multi = Number(Game.before[2]);
			string[] top = Game.Top();
			if (kind == "SpecialBallons/FrostBallon")
			{
				Assert.True(Alpha("Frost") > 0.9f);
				Dictionary<GameObject, float> from = Game.Balloons().ToDictionary(b => b, b => b.transform.position.z);
				Game.Step();
				// The fastest rise allowed in one frame, with 0.0001 for rounding. At 10X it is
				// (0.05 + 0.01) * 6 = 0.36 times deltaTime.
				float most = (0.05f + 0.001f * Number(Game.Top()[2])) * 6 * Time.deltaTime + 0.0001f;
				Assert.All(Game.Balloons().Where(from.ContainsKey), b => Assert.True(b.transform.position.z - from[b] <= most));
			}
			else if (kind == "SpecialBallons/RainbowBallon")
			{
				Assert.True(Alpha("Rainbow") > 0.9f);
				Assert.All(Game.Balloons(), b => Assert.Equal(Game.colour, Game.Material(b)));
			}
			else if (kind == "SpecialBallons/RandomBallon")
				Assert.Contains(Number(top[2]) - multi, new[] { 2, 5, 10 });
			else
			{
				// Any other special kind resets the multiplier. In Time Trial the score is
				// multiplied by it, so 12 at 4X becomes 48. In the ComboBreaker scene the
				// multiplier is added to the score and the middle text gains an X.
				Assert.Equal("1X", top[2]);
				if (scene == "TimeTrial")
					Assert.Equal(score * multi, Number(top[0]));
				if (scene == "ComboBreaker")
					Assert.Equal(new[] { (score + multi).ToString(), Game.before[1] + "X" }, top.Take(2));
			}
		}
	}

	/// <summary>
	/// Maps the last letter of a spec balloon's material to the colour word in a basic balloon's
	/// material.
	/// </summary>
	static readonly Dictionary<char, string> colours = new Dictionary<char, string>
		{ { 'B', "Blue" }, { 'G', "Green" }, { 'O', "Orange" }, { 'P', "Purple" }, { 'R', "Red" }, { 'Y', "Yellow" } };

	/// <summary>
	/// True for the spec material itself or its basic colour, so a spec name ending in R also
	/// matches BasicBallons/RedBallon.
	/// </summary>
	static bool OfColour(GameObject balloon, string spec)
	{
		string material = Game.Material(balloon);
		return material == spec || material == "BasicBallons/" + colours[spec.Last()] + "Ballon";
	}

	/// <summary>
	/// With Special and Fireworks set, one right tap leaves one Effect whose rotation turns the
	/// forward axis (0, 0, 1) straight up to y = 1, toward the camera above. A spec balloon is
	/// tapped only while at least one other balloon shares its colour.
	/// </summary>
	[Theory]
	[InlineData("BawoonBurst")]
	[InlineData("TimeTrial")]
	[InlineData("ComboBreaker")]
	[InlineData("PointPlay")]
	public void SpecBalloonsPopEveryBalloonOfTheirColourAndFireworksFollowEachTap(string scene)
	{
		Game.Fresh();
		PlayerPrefs.SetInt("Special", 1);
		PlayerPrefs.SetInt("Fireworks", 1);
		Game.Open(scene);
		Game.Announced();
		Game.PopRight();
		GameObject effect = Assert.Single(Game.Shown("Effect"));
		Assert.Equal(1, (effect.transform.rotation * new Vector3(0, 0, 1)).y, 3);
		string spec = Game.Pop(m => m.StartsWith("SpecialBallons/spec") && Game.Balloons().Count(b => OfColour(b, m)) > 1, 120);
		// Every balloon of the spec's colour must have fallen below z = -1.19, just under the
		// bottom edge at -1, and a second Effect follows the second tap.
		Assert.DoesNotContain(Game.Balloons(), b => OfColour(b, spec) && b.transform.position.z > -1.19f);
		Assert.Equal(2, Game.Shown("Effect").Count);
	}

	/// <summary>
	/// The summed height of the balloons, which stays the same only if none moved.
	/// </summary>
	static float Rise()
	{
		return Game.Balloons().Sum(b => b.transform.position.z);
	}

	/// <summary>
	/// After an announcement no new colour shows within 19 seconds, but one does within the next 2.
	/// The tap at (1.678, -0.9) opens the pause menu, which holds the big balloon still until
	/// Resume. Replay reloads the same scene, seen as a second scene line in the output, and
	/// noBallon returns to the title.
	/// </summary>
	[Theory]
	[InlineData("BawoonBurst")]
	[InlineData("TimeTrial")]
	[InlineData("ComboBreaker")]
	[InlineData("PointPlay")]
	public void ANewColourEveryTwentySecondsAndThePauseResumesReplaysAndExits(string scene)
	{
		Game.Fresh();
		Game.Open(scene);
		Game.Announced();
		Player.Wait(19);
		Assert.Null(Game.Big());
		Game.Until(() => Game.Big() != null, 2);
		GameObject big = Game.Big();
		Game.ClickAt(1.678f, -0.9f);
		foreach (string button in new[] { "Resume", "Replay", "noBallon" })
			Assert.Single(Game.Shown(button));
		float z = big.transform.position.z;
		Player.Wait(1);
		Assert.Equal(z, big.transform.position.z);
		Game.ClickOn(Game.Shown("Resume")[0]);
		Assert.Empty(Game.Shown("Resume"));
		Game.Step();
		// One frame after Resume, the big balloon moves up again.
		Assert.True(big.transform.position.z > z);

		Game.Announced();
		Player.Wait(1);
		Game.ClickAt(1.678f, -0.9f);
		float rise = Rise();
		Player.Wait(1);
		Assert.Equal(rise, Rise());
		Game.ClickOn(Game.Shown("Replay")[0]);
		Assert.Equal(scene, Game.Scene);
		Assert.Equal(2, Game.Count("scene: " + scene));
		Game.Step();
		Game.ClickAt(1.678f, -0.9f);
		Game.ClickOn(Game.Shown("noBallon")[0]);
		Assert.Equal("TitleScreen", Game.Scene);
	}
}
