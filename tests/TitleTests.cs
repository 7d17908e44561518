/*
 * Tests drive the title scene through the Game, Player and Engine helpers. Each test calls
 * Game.Fresh, writes any preset PlayerPrefs, and opens TitleScreen. It then clicks at world points
 * or on shown objects and waits. Finally it checks which objects are shown, the current scene, the
 * PlayerPrefs, and the lines logged to Game.output for sounds and ads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 to 4: the title, its menu and tutorial, the music and the letter balloons.
public class TitleTests
{
	/// <summary>
	/// Each name is prefixed with LetterBallon/ when looked up, and each is expected exactly once
	/// when the title opens.
	/// </summary>
	static readonly string[] letters = { "Bballon", "Aballon", "Wballon", "Oballon1", "Oballon2", "Nballon" };

	[Fact]
	public void TitleShowsTheMenuSeedsThePrefsAndItsExitIconGoesBackThenQuits()
	{
		Game.Fresh();
		Game.Open("TitleScreen");
		foreach (string letter in letters)
			Assert.Single(Game.Shown("LetterBallon/" + letter));
		Assert.Single(Game.Shown("musicOn"));
		Assert.Single(Game.Shown("Logo"));
		Assert.Equal(1, Game.Count("ad: interstitial shown"));
		foreach (string key in new[] { "BB", "TT", "PP", "CB" })
			Assert.Equal(0, PlayerPrefs.GetInt(key));
		Assert.Equal("BB", PlayerPrefs.GetString("MR"));
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));

		// This point opens GameSelection and hides the logo and letters. The point at 1.678,-0.9
		// is then clicked twice: first it returns to the title with mockup1 and the balloons, then
		// it sets Engine.quit.
		Game.ClickAt(0, 0.3f);
		Assert.Single(Game.Shown("GameSelection"));
		Assert.Empty(Game.Shown("Logo"));
		Assert.Empty(Game.Shown("LetterBallon/Bballon"));
		Game.ClickAt(1.678f, -0.9f);
		Assert.Single(Game.Shown("mockup1"));
		Assert.Single(Game.Shown("LetterBallon/Bballon"));
		Assert.False(Engine.quit);
		Game.ClickAt(1.678f, -0.9f);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuOpensHighScoresUnlocksAndExtrasAndTheInterstitialShowsOnceARun()
	{
		Game.Fresh();
		Game.Open("TitleScreen");
		// Each tuple pairs a vertical click position with the scene it should load; clicking
		// -1.6,-0.9 always comes back to TitleScreen.
		foreach (var button in new[] { (0f, "HighScoreScreen"), (-0.35f, "Unlocks"), (-0.7f, "Extras") })
		{
			Game.ClickAt(0, button.Item1);
			Assert.Equal(button.Item2, Game.Scene);
			Game.Step();
			Game.ClickAt(-1.6f, -0.9f);
			Assert.Equal("TitleScreen", Game.Scene);
			Game.Step();
		}
		// Three returns to TitleScreen still log only one interstitial.
		Assert.Equal(1, Game.Count("ad: interstitial shown"));
	}

	[Fact]
	public void TitleSeedsOnlyThePrefsThatAreMissing()
	{
		Game.Fresh();
		// The presets go in after Game.Fresh and before Game.Open, so the title finds them when it
		// seeds defaults.
		PlayerPrefs.SetInt("BB", 4);
		PlayerPrefs.SetString("MR", "TT");
		PlayerPrefs.SetInt("Music", 0);
		PlayerPrefs.SetInt("Tutorial", 0);
		Game.Open("TitleScreen");
		Assert.Equal(4, PlayerPrefs.GetInt("BB"));
		// BB keeps 4 while the unset TT key is created, so seeding fills in missing keys only.
		Assert.True(PlayerPrefs.HasKey("TT"));
		Assert.Equal("TT", PlayerPrefs.GetString("MR"));
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
		Assert.Single(Game.Shown("musicOff"));
	}

	[Theory]
	[InlineData(0.75f, "TutBurst", "BawoonBurst")]
	[InlineData(0.3f, "TutTrial", "TimeTrial")]
	[InlineData(-0.3f, "TutPlay", "ComboBreaker")]
	[InlineData(-0.8f, "TutCombo", "PointPlay")]
	public void EachModeShowsItsTutorialThenItsSceneOrItsSceneAtOnceWithTheTutorialOff(float button, string picture, string scene)
	{
		Game.Fresh();
		Game.Open("TitleScreen");
		Game.ClickAt(0, 0.3f);
		Game.ClickAt(0, button);
		Assert.Single(Game.Shown(picture));
		// A tap right after the picture appears leaves it up; only a tap after waiting advances
		// it.
		Game.ClickAt(0, 0);
		Assert.Single(Game.Shown(picture));
		Player.Wait(1);
		Game.ClickAt(0, 0);
		Assert.Single(Game.Shown("Tutorial"));
		Player.Wait(1);
		Game.ClickAt(0, 0);
		// After the second wait the tap still leaves the scene as TitleScreen; the mode scene
		// loads only after a further 1.1 seconds.
		Assert.Equal("TitleScreen", Game.Scene);
		Player.Wait(1.1f);
		Game.ClickAt(0, 0);
		Assert.Equal(scene, Game.Scene);

		Game.Fresh();
		// With Tutorial at 0, choosing the mode loads its scene on the same click.
		PlayerPrefs.SetInt("Tutorial", 0);
		Game.Open("TitleScreen");
		Game.ClickAt(0, 0.3f);
		Game.ClickAt(0, button);
		Assert.Equal(scene, Game.Scene);
	}

	static string[] Songs()
	{
		// Keeps only the output lines that start a Music sound, in the order they were logged.
		return Game.output.ToString().Split('\n').Where(l => l.StartsWith("sound: Music/")).ToArray();
	}

	[Fact]
	public void MusicIconStopsTheSongAndStartsADifferentOne()
	{
		Game.Fresh();
		Game.Open("TitleScreen");
		// Strips the "sound: " prefix so the name can be matched against the "sound stopped: "
		// line.
		string first = Assert.Single(Songs()).Substring("sound: ".Length);
		Game.ClickAt(1.528f, -0.9f);
		Assert.Single(Game.Shown("musicOff"));
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal(1, Game.Count("sound stopped: " + first));
		Game.ClickAt(1.528f, -0.9f);
		Assert.Single(Game.Shown("musicOn"));
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Equal(2, Songs().Length);
		// The second song is compared with its end trimmed, and it must differ from the first.
		Assert.NotEqual("sound: " + first, Songs()[1].TrimEnd());
	}

	[Fact]
	public void OneMusicPlayerPlaysOnAcrossScenes()
	{
		Game.Fresh();
		Game.Open("TitleScreen");
		Game.ClickAt(0, 0);
		Game.Step();
		Game.ClickAt(-1.6f, -0.9f);
		Game.Step();
		Assert.Equal("TitleScreen", Game.Scene);
		// After leaving the title and coming back, exactly one MusicPlayer exists, it is still
		// playing, and no second song was started.
		GameObject player = Assert.Single(Engine.objects, go => go.name == "MusicPlayer");
		Assert.True(player.components.OfType<AudioSource>().Single().isPlaying);
		Assert.Single(Songs());
	}

	[Fact]
	public void TappedLetterBalloonPopsUntilTheCycleShowsItAgain()
	{
		Game.Fresh();
		Game.Open("TitleScreen");
		Player.Wait(1);
		Game.ClickOn(Game.Shown("LetterBallon/Bballon")[0]);
		Assert.Empty(Game.Shown("LetterBallon/Bballon"));
		Assert.Single(Game.Shown("LetterBallon/Aballon"));
		// The pop sounds once because Music was seeded to 1, and no Effect appears while Fireworks
		// is unset.
		Assert.Equal(1, Game.Count("sound: pop"));
		Assert.Empty(Game.Shown("Effect"));
		Player.Wait(1.5f);
		Assert.Empty(Game.Shown("LetterBallon/Bballon"));
		// Bballon is still hidden after 2.5 seconds and shown again by 3.1.
		Player.Wait(0.6f);
		Assert.Single(Game.Shown("LetterBallon/Bballon"));
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 1)]
	public void LetterBalloonPopIsSilentWithTheMusicOffAndShowsTheEffectWithFireworksOn(int fireworks, int effects)
	{
		Game.Fresh();
		PlayerPrefs.SetInt("Music", 0);
		PlayerPrefs.SetInt("TotalBal", 1000);
		PlayerPrefs.SetInt("Fireworks", fireworks);
		Game.Open("TitleScreen");
		Player.Wait(1);
		GameObject balloon = Game.Shown("LetterBallon/Nballon")[0];
		Game.ClickOn(balloon);
		// The balloon is clicked twice, yet the Effect count still equals the Fireworks value, 0
		// or 1.
		Game.ClickOn(balloon);
		Assert.Equal(0, Game.Count("sound: pop"));
		Assert.Equal(effects, Game.Shown("Effect").Count);
		// Each effect's rotation turns the z axis onto y to three decimals, so it points straight
		// up.
		Assert.All(Game.Shown("Effect"), e => Assert.Equal(1, (e.transform.rotation * new Vector3(0, 0, 1)).y, 3));
	}
}
