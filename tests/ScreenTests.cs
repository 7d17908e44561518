/*
 * Seeds PlayerPrefs as the modes leave them, opens a screen scene, and checks what it shows and
 * where its taps lead. A mode code (BB, TT, PP, CB) holds how many scores were saved, and that
 * code plus an index holds each score. MR names the last mode played, TotalBal holds the points,
 * and Special, Fireworks, Background, Tutorial and Music are flags. Taps are given as ground
 * points, which Game turns into pixels through Player.Pixel. The last test copies the prefs file
 * into a fresh run to check that the values persist.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 11 to 15: the score, high-score, unlocks and extras screens, and what survives a restart.
public class ScreenTests
{
	/// <summary>
	/// With MR set to TT and two scores saved, the screen shows the Time Trial title, the last
	/// score TT1 rather than TT0, and one of two praise images. A tap straight away is ignored;
	/// after two seconds the same tap leads to the title and hides the banner ad.
	/// </summary>
	[Fact]
	public void ScoreScreenShowsTheLastScoreOfTheLastModeThenTheTitle()
	{
		Game.Fresh();
		PlayerPrefs.SetString("MR", "TT");
		PlayerPrefs.SetInt("TT", 2);
		PlayerPrefs.SetInt("TT0", 5);
		PlayerPrefs.SetInt("TT1", 42);
		Game.Open("ScoreScreen");
		Assert.Single(Game.Shown("TimeTrial"));
		Assert.Equal(new[] { "SCORE: 42" }, Game.Texts());
		Assert.Single(Game.Shown(), go => Game.Material(go) == "GoodWork" || Game.Material(go) == "WellDone");
		Assert.Equal(1, Game.Count("ad: banner shown"));
		Game.ClickAt(0, 0.6f);
		Assert.Equal("ScoreScreen", Game.Scene);
		Player.Wait(2);
		Game.ClickAt(0, 0.6f);
		Assert.Equal(1, Game.Count("ad: banner hidden"));
		Assert.Equal("TitleScreen", Game.Scene);
	}

	/// <summary>
	/// Replay picks the scene from MR, so PP opens ComboBreaker and CB opens PointPlay.
	/// </summary>
	[Theory]
	[InlineData("BB", "BawoonBurst")]
	[InlineData("TT", "TimeTrial")]
	[InlineData("PP", "ComboBreaker")]
	[InlineData("CB", "PointPlay")]
	public void ReplayStartsTheModeThatWasPlayed(string mode, string scene)
	{
		Game.Fresh();
		PlayerPrefs.SetString("MR", mode);
		Game.Open("ScoreScreen");
		Game.ClickOn(Game.Shown("Replay")[0]);
		Assert.Equal(scene, Game.Scene);
	}

	/// <summary>
	/// Ten rows numbered from 1 and padded with 0: Rows(31, 7) gives 1: 31, 2: 7, then 3: 0 to 10:
	/// 0.
	/// </summary>
	static string[] Rows(params int[] scores)
	{
		return Enumerable.Range(0, 10).Select(i => (i + 1) + ": " + (i < scores.Length ? scores[i] : 0)).ToArray();
	}

	/// <summary>
	/// Of twelve Bawoon Burst scores, the ten highest show, highest first, with both 300s kept and
	/// 2 and 1 left out. The tap at (1.6, 0) steps to the next mode in the order BawoonBurst,
	/// TimeTrial, PointPlay, ComboBreaker and wraps around. The tap at (-1.6, 0) steps back, and
	/// (-1.6, -0.9) returns to the title.
	/// </summary>
	[Fact]
	public void HighScoresShowTheTenBestOfEachModeAndNextAndPrevWrap()
	{
		Game.Fresh();
		int[] burst = { 40, 900, 7, 300, 300, 12, 65, 1, 2, 800, 3, 5 };
		PlayerPrefs.SetInt("BB", burst.Length);
		for (int i = 0; i < burst.Length; ++i)
			PlayerPrefs.SetInt("BB" + i, burst[i]);
		PlayerPrefs.SetInt("TT", 2);
		PlayerPrefs.SetInt("TT0", 7);
		PlayerPrefs.SetInt("TT1", 31);
		Game.Open("HighScoreScreen");
		Assert.Single(Game.Shown("BawoonBurst"));
		Assert.Equal(Rows(900, 800, 300, 300, 65, 40, 12, 7, 5, 3), Game.Texts());
		Game.ClickAt(1.6f, 0);
		Assert.Single(Game.Shown("TimeTrial"));
		Assert.Equal(Rows(31, 7), Game.Texts());
		Game.ClickAt(1.6f, 0);
		Assert.Single(Game.Shown("PointPlay"));
		// A mode with no saved scores shows ten zero rows.
		Assert.Equal(Rows(), Game.Texts());
		Game.ClickAt(1.6f, 0);
		Assert.Single(Game.Shown("ComboBreaker"));
		Game.ClickAt(1.6f, 0);
		Assert.Single(Game.Shown("BawoonBurst"));
		Game.ClickAt(-1.6f, 0);
		Assert.Single(Game.Shown("ComboBreaker"));
		Game.ClickAt(-1.6f, -0.9f);
		Assert.Equal("TitleScreen", Game.Scene);
		// A Bawoon Burst score below -5000 shows once, in its place.
		PlayerPrefs.SetInt("BB", 2);
		PlayerPrefs.SetInt("BB0", -19525);
		PlayerPrefs.SetInt("BB1", 300);
		// A frame on the title, a tap at its centre and another frame reopen the high scores,
		// which then read the new values.
		Game.Step();
		Game.ClickAt(0, 0);
		Game.Step();
		Assert.Equal(Rows(300, -19525), Game.Texts());
	}

	/// <summary>
	/// Opening Unlocks with 1000 points shows them, sets Background to 1 and clears Special. The
	/// fireworks button is one object whose material flips between UnlockFnD (off) and UnlockFn
	/// (on) as each tap toggles the Fireworks pref.
	/// </summary>
	[Fact]
	public void UnlocksShowThePointsResetTheExtrasAndToggleFireworksFromAThousand()
	{
		Game.Fresh();
		PlayerPrefs.SetInt("TotalBal", 1000);
		PlayerPrefs.SetInt("Special", 1);
		Game.Open("Unlocks");
		Assert.Contains("CURRENT POINTS: \n1000", Game.Texts());
		Assert.Equal(1, PlayerPrefs.GetInt("Background"));
		Assert.Equal(0, PlayerPrefs.GetInt("Special"));
		GameObject button = Assert.Single(Game.Shown("UnlockFnD"));
		Game.ClickOn(button);
		Assert.Equal(1, PlayerPrefs.GetInt("Fireworks"));
		Assert.Single(Game.Shown("UnlockFn"));
		Game.ClickOn(button);
		Assert.Equal(0, PlayerPrefs.GetInt("Fireworks"));
		Assert.Single(Game.Shown("UnlockFnD"));
		Game.ClickAt(-1.6f, -0.9f);
		Assert.Equal("TitleScreen", Game.Scene);
	}

	[Fact]
	public void FireworksStayLockedBelowAThousand()
	{
		Game.Fresh();
		PlayerPrefs.SetInt("TotalBal", 999);
		PlayerPrefs.SetInt("Fireworks", 0);
		Game.Open("Unlocks");
		Game.ClickOn(Assert.Single(Game.Shown("UnlockFnG")));
		Assert.Single(Game.Shown("UnlockFnG"));
		Assert.Equal(0, PlayerPrefs.GetInt("Fireworks"));
	}

	/// <summary>
	/// The tutorial and music toggles are the two Resume-material objects, told apart by height.
	/// About and Credit each hide both toggles, and the back tap restores the extras background and
	/// the toggles. Each of the two link taps prints one open url line. A toggle that is on (pref
	/// 1, Resume) turns off to 0 and Exit, and the tutorial one turns back on.
	/// </summary>
	[Fact]
	public void ExtrasShowAboutAndCreditOpenTheLinksAndToggleTutorialAndMusic()
	{
		Game.Fresh();
		Game.Open("Extras");
		GameObject tutorial = Game.Shown("Resume").Single(go => go.transform.position.z == 0.5f);
		GameObject music = Game.Shown("Resume").Single(go => go.transform.position.z == 0.23f);
		foreach (var page in new[] { (0f, "About"), (-0.3f, "Credit") })
		{
			Game.ClickAt(0, page.Item1);
			Assert.Single(Game.Shown(page.Item2));
			Assert.Empty(Game.Shown("Resume"));
			Game.ClickAt(-1.6f, -0.9f);
			Assert.Single(Game.Shown("extras"));
			Assert.Equal(2, Game.Shown("Resume").Count);
		}
		Game.ClickAt(-0.35f, -0.8f);
		Assert.Equal(1, Game.Count("open url: http://www.facebook.com/pages/Example-Studio/000000000000000"));
		Game.ClickAt(0.9f, -0.8f);
		Assert.Equal(1, Game.Count("open url: https://twitter.com/ExampleStudio"));
		Game.ClickOn(tutorial);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal("Exit", Game.Material(tutorial));
		Game.ClickOn(tutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal("Resume", Game.Material(tutorial));
		Game.ClickOn(music);
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal("Exit", Game.Material(music));
		Game.ClickAt(-1.6f, -0.9f);
		Assert.Equal("TitleScreen", Game.Scene);
	}

	/// <summary>
	/// Two right taps in Time Trial save a score of 3: 1 at 1X, then 2 at 2X. After the score
	/// screen, the tap at (1.528, -0.9) on the title turns music off. Fresh then picks a new prefs
	/// file and the old one is copied over it, so the second run shows musicOff and lists 3 first
	/// for Time Trial.
	/// </summary>
	[Fact]
	public void ScoresAndSettingsSurviveARestart()
	{
		Game.Fresh();
		Game.Open("TimeTrial");
		Game.Announced();
		Game.PopRight();
		Game.PopRight();
		Game.Until(() => Game.Scene == "ScoreScreen", 90);
		Game.Step();
		Player.Wait(2);
		Game.ClickAt(0, 0.6f);
		Game.Step();
		Game.ClickAt(1.528f, -0.9f);
		// Kept before Fresh, which points PlayerPrefs.file at a new temporary file.
		string file = PlayerPrefs.file;

		Game.Fresh();
		File.Copy(file, PlayerPrefs.file, true);
		Game.Open("TitleScreen");
		Assert.Single(Game.Shown("musicOff"));
		Game.ClickAt(0, 0);
		Game.Step();
		Game.ClickAt(1.6f, 0);
		Assert.Equal("1: 3", Game.Texts()[0]);
	}
}
