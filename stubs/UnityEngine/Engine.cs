// Stand-in for the Unity engine, not Unity itself: the host side that the start drives, frames and scene loads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Action<string> scenes;
		public static string pending;
		public static bool quit;

		// Start once on each enabled behaviour not yet started, then Update on each live one; a load at the end.
		public static void Frame(bool click, Vector3 pixel)
		{
			Input.down = click;
			if (click)
				Input.mousePosition = pixel;
			foreach (MonoBehaviour behaviour in Behaviours())
				if (!behaviour.started && Live(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && Live(behaviour))
					Call(behaviour, "Update");
			Input.down = false;
			if (pending != null)
				Load(pending);
		}

		// Every object not kept goes, then the start's table builds the scene.
		public static void Load(string name)
		{
			pending = null;
			objects.RemoveAll(go => !go.kept);
			Application.loadedLevelName = name;
			Console.WriteLine("scene: " + name);
			scenes(name);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						behaviours.Add((MonoBehaviour)c);
			return behaviours;
		}

		static bool Live(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.active && objects.Contains(behaviour.gameObject);
		}

		static void Call(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
