// The start: the host's part of Bawoon and no more. It builds the scenes of the scene table (what Unity's scene
// files and inspector held), loads TitleScreen, then reads commands, one a line: click X Y, wait S, look, quit.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Player
{
	public static void Main()
	{
		Boot();
		string line;
		// Stops at quit, once Engine.quit is set, or when ReadLine gives null at the end of input.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float x, y;
			if (word.Length == 0)
				continue;
			if (word[0] == "quit")
				break;
			// A malformed command, such as a click with one number, falls through to the help
			// line.
			if (word[0] == "click" && word.Length == 3 && Number(word[1], out x) && Number(word[2], out y))
				Click(x, y);
			else if (word[0] == "wait" && word.Length == 2 && Number(word[1], out x))
				Wait(x);
			else if (word[0] == "look")
				Console.Write(Look());
			else
				Console.WriteLine("commands: click X Y, wait S, look, quit");
		}
	}

	static bool Number(string word, out float value)
	{
		// Invariant culture, so "0.5" parses the same under any locale.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	// Loads the first scene and runs its first frame.
	public static void Boot()
	{
		// Set first, because Engine.Load builds the scene through this table.
		Engine.scenes = Build;
		Engine.Load("TitleScreen");
		Engine.Frame(false, new Vector3());
	}

	// One frame with a click at pixel (x, y), y from the bottom.
	public static void Click(float x, float y)
	{
		Engine.Frame(true, new Vector3(x, y, 0));
	}

	public static void Wait(float seconds)
	{
		// With deltaTime 0.02, wait 1 runs 50 frames, and less than half a frame runs none.
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime); ++i)
			Engine.Frame(false, new Vector3());
	}

	// The scene's name, then each active object whose renderer is on: its text, material or name, and its pixel.
	public static string Look()
	{
		StringBuilder text = new StringBuilder(Application.loadedLevelName + "\n");
		foreach (GameObject go in Engine.objects)
		{
			Renderer renderer = go.renderer;
			if (!go.active || renderer == null || !renderer.enabled)
				continue;
			TextMesh mesh = go.components.Find(c => c is TextMesh) as TextMesh;
			string what = mesh != null ? "text \"" + mesh.text.Replace("\n", "\\n") + "\""
				: renderer.sharedMaterial != null ? renderer.sharedMaterial.name : go.name;
			Vector3 pixel = Pixel(go.transform.position);
			text.AppendFormat(CultureInfo.InvariantCulture, "  {0} at {1:F0} {2:F0}\n", what, pixel.x, pixel.y);
		}
		return text.ToString();
	}

	// The pixel over a point of the ground, as Camera.main sees it.
	public static Vector3 Pixel(Vector3 point)
	{
		// This is the inverse of the stub camera's ScreenPointToRay. On a 960 by 640 screen, point
		// (1, 0, 0.5) is pixel (800, 480).
		return new Vector3(point.x * Screen.height / 2 + Screen.width / 2f, (point.z + 1) * Screen.height / 2, 0);
	}

	// The scene table: every scene has a Main Camera, then its objects, with the fields Unity's inspector set.
	static void Build(string scene)
	{
		// Camera.main takes the first camera in Engine.objects, so each load makes a new one
		// first.
		new GameObject("Main Camera").AddComponent<Camera>();
		if (scene == "TitleScreen")
		{
			GameObject back = Plane("Background", "mockup1");
			back.AddComponent<BackPlan>().other = back;
			GameObject exit = Plane("ExitButton", null);
			exit.AddComponent<ExitButton>().other = exit;
			GameObject logo = Plane("Logo", null);
			logo.AddComponent<Logo>().other = logo;
			GameObject front = Plane("Transform", null);
			// This is the game's own Transform behaviour. A type in the global namespace is found
			// before UnityEngine.Transform, which only a using directive brings in.
			front.AddComponent<Transform>().other = front;
			MainMenu menu = Add<MainMenu>();
			menu.BackGround = back;
			menu.Logo = logo;
			Add<MusicPlayer>();
		}
		else if (scene == "BawoonBurst")
			Add<BawoonBurst>().plane = Plane("Background", null);
		else if (scene == "TimeTrial")
			Add<TimeTrial>().plane = Plane("Background", null);
		else if (scene == "ComboBreaker")
			Add<ComboBreaker>().plane = Plane("Background", null);
		else if (scene == "PointPlay")
			Add<PointPlay>().plane = Plane("Background", null);
		else if (scene == "ScoreScreen")
			Add<DisplayScore>();
		else if (scene == "HighScoreScreen")
			Add<DisplayHighScore>();
		else if (scene == "Unlocks")
			Add<Unlocks>();
		else if (scene == "Extras")
			Add<Extras>().BackGround = Plane("Background", "extras");
	}

	static T Add<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	static GameObject Plane(string name, string material)
	{
		GameObject plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
		plane.name = name;
		if (material != null)
			plane.renderer.material = Resources.Load(material) as Material;
		return plane;
	}
}
