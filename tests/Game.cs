using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the start: its scene table, its frames and clicks at pixels; reads what the game wrote.
static class Game
{
	/// <summary>
	/// This is static state, like Engine's, which is why the assembly turns off parallel tests.
	/// </summary>
	public static StringWriter output;
	public static string colour;
	public static string[] before;

	// As a new run of the program: no objects, empty prefs, the game's once-a-run flags as at a start.
	public static void Fresh()
	{
		Engine.objects.Clear();
		Engine.pending = null;
		Engine.quit = false;
		// A new empty temp file gives empty prefs for this run.
		PlayerPrefs.file = Path.GetTempFileName();
		// These static flags outlive a test, so they are set back for each test to start as a new
		// run.
		typeof(MainMenu).GetField("start", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		typeof(MusicPlayer).GetField("First", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		output = new StringWriter();
		Console.SetOut(output);
		colour = null;
	}

	// The start, then a scene of its table, loaded and through its first frame.
	public static void Open(string scene)
	{
		// Boot always loads TitleScreen and runs its first frame before the wanted scene.
		Player.Boot();
		if (scene == "TitleScreen")
			return;
		Engine.Load(scene);
		Step();
	}

	public static string Scene
	{
		get { return Application.loadedLevelName; }
	}

	public static int Count(string line)
	{
		return output.ToString().Split('\n').Count(l => l.TrimEnd() == line);
	}

	public static List<GameObject> Shown()
	{
		return Engine.objects.Where(go => go.active && go.renderer != null && go.renderer.enabled).ToList();
	}

	public static List<GameObject> Shown(string material)
	{
		return Shown().Where(go => Material(go) == material).ToList();
	}

	public static string Material(GameObject go)
	{
		return go.renderer.sharedMaterial == null ? go.name : go.renderer.sharedMaterial.name;
	}

	public static List<string> Texts()
	{
		return Shown().Select(go => go.components.OfType<TextMesh>().Select(t => t.text).FirstOrDefault()).Where(t => t != null).ToList();
	}

	// The texts along the top of a mode, from the left: score, time (or count), multiplier.
	public static string[] Top()
	{
		return Shown().Where(go => go.components.OfType<TextMesh>().Any() && go.transform.position.z == 0.98f)
			.OrderBy(go => go.transform.position.x).Select(go => go.components.OfType<TextMesh>().First().text).ToArray();
	}

	public static void ClickOn(GameObject go)
	{
		ClickAt(go.transform.position.x, go.transform.position.z);
	}

	public static void ClickAt(float x, float z)
	{
		Vector3 pixel = Player.Pixel(new Vector3(x, 0, z));
		Player.Click(pixel.x, pixel.y);
		Note();
	}

	// One frame; notes the colour that the big balloon announces.
	public static void Step()
	{
		// Exactly one frame, since round(deltaTime / deltaTime) is 1.
		Player.Wait(Time.deltaTime);
		Note();
	}

	static void Note()
	{
		GameObject big = Big();
		if (big != null)
			colour = Material(big);
	}

	public static GameObject Big()
	{
		return Shown().Find(go => go.transform.localScale.x == 0.1f);
	}

	public static void Until(Func<bool> done, float seconds = 60)
	{
		// Counts 30 steps a second, whatever deltaTime is, and fails if still not done.
		for (int i = 0; i < seconds * 30 && !done(); ++i)
			Step();
		Assert.True(done());
	}

	// Frames until the colour is announced and the game runs again.
	public static string Announced()
	{
		Until(() => Big() != null);
		Until(() => Big() == null);
		return colour;
	}

	public static List<GameObject> Balloons()
	{
		return Shown().Where(go => go.transform.localScale.x == 0.03f && Material(go).Contains("Ballons/")).ToList();
	}

	// Waits for a balloon that matches, well inside the screen and clear of the others, and taps it; the top texts
	// just before are kept. Taps again if the colour changed as it tapped; null if the mode ended first.
	public static string Pop(Func<string, bool> matches, float seconds = 60)
	{
		string scene = Scene;
		GameObject target = null;
		// No tap while the big balloon is up. The match that ends the wait sets target inside the
		// lambda.
		Until(() => Scene != scene || Big() == null && (target = Balloons().FirstOrDefault(b => matches(Material(b)) && Clear(b))) != null, seconds);
		if (Scene != scene)
			return null;
		string popped = Material(target);
		before = Top();
		ClickOn(target);
		// A big balloon right after the tap means a colour change began, so wait it out and look
		// again.
		if (Big() == null)
			return popped;
		Until(() => Big() == null);
		return Pop(matches, seconds);
	}

	public static string PopRight()
	{
		return Pop(m => m == colour);
	}

	public static string PopWrong()
	{
		return Pop(m => m.StartsWith("BasicBallons/") && m != colour);
	}

	static bool Clear(GameObject balloon)
	{
		Vector3 p = balloon.transform.position;
		// Requires z between -0.6 and 0.7, and 0.25 from every other balloon in x or z, so the tap
		// hits this one alone.
		return p.z > -0.6f && p.z < 0.7f && Balloons().All(o => o == balloon
			|| Math.Abs(o.transform.position.x - p.x) > 0.25f || Math.Abs(o.transform.position.z - p.z) > 0.25f);
	}
}
