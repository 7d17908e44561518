// Stand-in for the Unity engine, not Unity itself: the static services that Bawoon's scripts call, and no more.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Fixed values here; in Unity, Screen.width and height give the current window size.
		/// </summary>
		public const int width = 1280;
		public const int height = 720;
	}

	public static class Time
	{
		/// <summary>
		/// Always one thirtieth of a second, whereas Unity reports the real length of the last
		/// frame.
		/// </summary>
		public const float deltaTime = 1f / 30;
	}

	public static class Input
	{
		public static bool down;
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 can be down in this stub; Unity reports every button.
			return button == 0 && down;
		}
	}

	public static class Physics
	{
		// Every ray meets the plane y = 0.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			// Unity hits only colliders and returns false on a miss; this stub ignores colliders
			// and returns true for any ray.
			hitInfo.point = ray.origin + ray.direction * (-ray.origin.y / ray.direction.y);
			return true;
		}
	}

	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int seed
		{
			set { random = new System.Random(value); }
		}

		public static float value
		{
			get { return (float)random.NextDouble(); }
		}

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		// Uniform over all rotations.
		public static Quaternion rotation
		{
			get
			{
				double u = random.NextDouble(), a = 2 * Math.PI * random.NextDouble(), b = 2 * Math.PI * random.NextDouble();
				return new Quaternion((float)(Math.Sqrt(1 - u) * Math.Sin(a)), (float)(Math.Sqrt(1 - u) * Math.Cos(a)),
					(float)(Math.Sqrt(u) * Math.Sin(b)), (float)(Math.Sqrt(u) * Math.Cos(b)));
			}
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.pending = name;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open url: " + url);
		}
	}

	// Kept in a file, so that they survive a restart.
	public static class PlayerPrefs
	{
		public static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static string loadedFrom;
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (loadedFrom != file)
				{
					loadedFrom = file;
					values = new Dictionary<string, object>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							string[] part = line.Split('\t');
							values[part[1]] = part[0] == "int" ? int.Parse(part[2]) : part[2];
						}
				}
				return values;
			}
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add((pair.Value is int ? "int" : "string") + "\t" + pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}
	}

	// Finds the placeholder file of a path beside the program; the same asset each time, null where there is none.
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset))
				return asset;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0)
				return null;
			switch (Path.GetExtension(files[0]))
			{
				case ".mat":
					asset = new Material(path);
					break;
				case ".wav":
					asset = new AudioClip { name = path };
					break;
				case ".ttf":
					asset = new Font { name = path, material = new Material(path) };
					break;
				default:
					GameObject prefab = new GameObject(path);
					Engine.objects.Remove(prefab);
					asset = prefab;
					break;
			}
			loaded[path] = asset;
			return asset;
		}
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The seconds are ignored; in Unity a coroutine yielding this waits that long.
		/// </summary>
		public WaitForSeconds(float seconds)
		{
		}
	}
}
