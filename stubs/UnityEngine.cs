// Stand-in for the Unity engine, which can't run here and is not rebuilt: only the members that the game's scripts
// call, and what the host (example/) needs to build scenes and deliver the engine's messages. Game objects live in
// one list; as in Unity, "== null" is true for a destroyed object, and the messages are found by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public class Object
	{
		public static List<GameObject> all = new List<GameObject>();
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Here destruction is immediate and only GameObjects are accepted, so a component throws.
		/// Unity delays it to the end of the frame and removes a component alone.
		/// </summary>
		public static void Destroy(Object obj) { ((GameObject)obj).Destroy(); }

		/// <summary>
		/// A component passed here throws, whereas Unity applies it to the component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).keep = true; }

		public static Object FindObjectOfType(Type type)
		{
			return all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool keep;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this, name = name };
			components.Add(transform);
			all.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (!Application.isLoadingLevel)
				Console.WriteLine("[Unity] " + name + (value ? " shown" : " hidden"));
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Broadcast(value ? "OnEnable" : "OnDisable");
		}

		void Broadcast(string message)
		{
			SendMessage(message);
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeSelf)
					child.gameObject.Broadcast(message);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			// Awake runs at once even on an inactive object, whereas Unity waits until the object
			// is first active.
			component.Call("Awake");
			if (!destroyed && activeInHierarchy)
				component.Call("OnEnable");
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// A message that no component handles is dropped silently, whereas Unity's default logs a
		/// missing-receiver error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
				if (!destroyed)
					component.Call(methodName, value);
		}

		public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		internal void Destroy()
		{
			if (destroyed)
				return;
			if (activeInHierarchy)
				SendMessage("OnDisable");
			destroyed = true;
			all.Remove(this);
			components.ForEach(c => c.destroyed = true);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Destroy();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		// The line that the stand-in prints when a script sets one of its members.
		internal void Said(string member, object value) { Console.WriteLine("[" + GetType().Name + "] " + name + " " + member + " = " + value); }

		// An engine message: the method of that name, if the script has one; what it throws is logged, as Unity does.
		internal void Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			try
			{
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
			catch (Exception e)
			{
				Console.WriteLine("[Unity] " + e.GetType().Name + " in " + GetType().Name + "." + methodName + ": " + e.Message);
			}
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			// Here the enabled property only prints, whereas Unity also sends OnEnable or
			// OnDisable.
			set { isEnabled = value; Said("enabled", value); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();

		public static void print(object message) { Console.WriteLine(message); }

		public void Invoke(string methodName, float time) { invokes.Add((this, methodName, Time.time + time)); }

		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName); }

		// The host calls this once a frame: each Invoke whose time has come runs.
		public static void RunDueInvokes()
		{
			foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(due);
				if (!due.target.destroyed)
					due.target.Call(due.method);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public Transform GetChild(int index) { return children[index]; }

		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			return own != null ? own : children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }

		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public class Sprite : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public static class Time
	{
		static float scale = 1f;
		public static float time, deltaTime;

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; Console.WriteLine("[Time] timeScale = " + value); }
		}
	}

	public enum KeyCode { Escape }

	// The host sets what is down in this frame.
	public static class Input
	{
		public static KeyCode? keyDown;
		public static bool mouseButton, mouseButtonUp;

		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
		public static bool GetMouseButton(int button) { return mouseButton; }
		public static bool GetMouseButtonUp(int button) { return mouseButtonUp; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int loadedLevel;
		public static bool isLoadingLevel;
		// The host registers each scene's builder under its index or name.
		public static Dictionary<object, Action> scenes = new Dictionary<object, Action>();

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }

		/// <summary>
		/// The load happens immediately inside the caller, whereas Unity finishes it after the
		/// current frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			foreach (GameObject g in Object.all.Where(g => g.transform.parent == null && !g.keep).ToList())
				g.Destroy();
			Build(index);
			loadedLevel = index;
			foreach (GameObject g in Object.all.Where(g => g.keep).ToList())
				g.SendMessage("OnLevelWasLoaded", index);
		}

		public static void LoadLevelAdditive(string name) { Build(name); }

		static void Build(object scene)
		{
			Console.WriteLine("[Application] loading scene " + scene);
			isLoadingLevel = true;
			try { scenes[scene](); }
			finally { isLoadingLevel = false; }
		}
	}

	// Saved to a file outside the repo that the next launch reads back; each value keeps its type, as in Unity.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bestbusparking-prefs");
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(path))
						foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')))
							values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : (object)float.Parse(f[2]);
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void SetFloat(string key, float value) { Values[key] = value; }

		/// <summary>
		/// Values reach the file only here, whereas Unity also saves them when the application
		/// quits.
		/// </summary>
		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
		public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
	}

	public static class AudioListener
	{
		static float listenerVolume = 1f;

		public static float volume
		{
			get { return listenerVolume; }
			set { listenerVolume = value; Console.WriteLine("[AudioListener] volume = " + value); }
		}
	}

	public class AudioSource : Behaviour { }

	public class Collider : Component { }

	public class ParticleEmitter : Component
	{
		bool emitting = true;

		public bool emit
		{
			get { return emitting; }
			set { emitting = value; Said("emit", value); }
		}
	}

	// Really reads a file:// or http:// address, at once; texture is null unless the bytes are a PNG image.
	public class WWW
	{
		static HttpClient http = new HttpClient();
		public string url, error;
		public byte[] bytes;

		public WWW(string url)
		{
			this.url = url;
			try
			{
				bytes = url.StartsWith("file://") ? File.ReadAllBytes(new Uri(url).LocalPath) : http.GetByteArrayAsync(url).Result;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
			Console.WriteLine("[WWW] " + url + ": " + (error ?? bytes.Length + " bytes"));
		}

		public bool isDone { get { return true; } }

		public string text { get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				// JPEG bytes give null here, whereas Unity decodes JPEG as well.
				bool png = bytes != null && bytes.Length > 8 && Encoding.ASCII.GetString(bytes, 1, 3) == "PNG";
				return png ? new Texture2D { name = Path.GetFileName(new Uri(url).LocalPath) } : null;
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		bool isInteractable = true;

		public Image image { get { return GetComponent<Image>(); } }

		public bool interactable
		{
			get { return isInteractable; }
			set { isInteractable = value; Said("interactable", value); }
		}
	}

	public class Image : Behaviour
	{
		Sprite shownSprite;
		Color shownColor;

		public Sprite sprite
		{
			get { return shownSprite; }
			set { shownSprite = value; Said("sprite", value); }
		}

		public Color color
		{
			get { return shownColor; }
			set { shownColor = value; Said("color", value); }
		}
	}

	public class Slider : Behaviour
	{
		float sliderValue;

		public float value
		{
			get { return sliderValue; }
			set { sliderValue = value; Said("value", value); }
		}
	}

	public class Text : Behaviour
	{
		string shownText;

		public string text
		{
			get { return shownText; }
			set { shownText = value; Console.WriteLine("[Text] " + name + " = " + value); }
		}
	}

	public class RawImage : Behaviour
	{
		Texture shownTexture;

		public Texture texture
		{
			get { return shownTexture; }
			set { shownTexture = value; Said("texture", value); }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}
