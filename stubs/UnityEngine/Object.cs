// Stand-in for the Unity engine, not Unity itself: the objects and components that Bawoon's scripts call, and no more.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Removes only a GameObject from the scene list, and does so at once. In Unity,
		/// destruction waits until after the current Update loop, and a component passed here is
		/// destroyed, while this stub does nothing with it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Engine.objects.Remove(obj as GameObject);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			go.kept = true;
		}

		// Only materials are instantiated without a position.
		public static Object Instantiate(Object original)
		{
			return new Material((Material)original);
		}

		// Only prefabs are instantiated at a position: the clone joins the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The clone gets only the name and a MeshRenderer, not the original's components.
			// Unity copies all of them and adds (Clone) to the name.
			GameObject clone = new GameObject(original.name);
			clone.AddComponent<MeshRenderer>();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object
	{
		public bool active = true;
		public bool kept;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Renderer renderer
		{
			get { return components.Find(c => c is Renderer) as Renderer; }
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			return go;
		}

		public Component AddComponent(string className)
		{
			return AddComponent(Type.GetType("UnityEngine." + className));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public bool active
		{
			get { return gameObject.active; }
			set { gameObject.active = value; }
		}
	}

	public class MonoBehaviour : Component
	{
		public bool started;
		public bool enabled = true;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		// Nothing is parented: local and world are the same.
		public Vector3 localPosition
		{
			get { return position; }
			set { position = value; }
		}

		public Vector3 localEulerAngles
		{
			set { rotation = Quaternion.Euler(value); }
		}

		public void Rotate(Vector3 eulerAngles)
		{
			rotation = rotation * Quaternion.Euler(eulerAngles);
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool own;

		public Material sharedMaterial
		{
			get { return shared; }
		}

		// As in Unity: first read after a shared material was given, it becomes this renderer's own copy.
		public Material material
		{
			get
			{
				if (!own && shared != null)
				{
					shared = new Material(shared);
					own = true;
				}
				return shared;
			}
			set
			{
				shared = value;
				own = false;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text;
		public Font font;
		public TextAlignment alignment;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;

		/// <summary>
		/// Gives the first Camera of any object in the list. Unity returns the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					foreach (Component c in go.components)
						if (c is Camera)
							return (Camera)c;
				return null;
			}
		}

		// Looks straight down on y = 0: x from -w/2 to w/2, z from -1 (bottom) to 1 (top).
		public Ray ScreenPointToRay(Vector3 pixel)
		{
			float w = 2f * Screen.width / Screen.height;
			Vector3 origin = new Vector3((pixel.x / Screen.width - 0.5f) * w, 10, pixel.y / Screen.height * 2 - 1);
			return new Ray(origin, new Vector3(0, -1, 0));
		}
	}

	public class Light : Component
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public AudioRolloffMode rolloffMode;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + clip.name);
		}

		public void Stop()
		{
			if (isPlaying)
				Console.WriteLine("sound stopped: " + clip.name);
			isPlaying = false;
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);

		public Material(string name)
		{
			this.name = name;
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Font : Object
	{
		public Material material;
	}

	public class AudioClip : Object
	{
	}
}
