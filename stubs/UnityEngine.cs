// Stand-in for the Unity 4 engine (UnityEngine): a plain scene, player loop and host calls that let
// the game's scripts run outside Unity. It renders nothing; Engine is its own frame call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null)
				go = go.transform.parent.gameObject;
			go.kept = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(string methodName)
		{
			IEnumerator routine = (IEnumerator)Engine.Call(this, methodName);
			Engine.Resume(this, routine);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform = value; value.children.Add(this); }
		}

		public Transform FindChild(string childName)
		{
			return children.FirstOrDefault(c => c.name == childName);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// Here a method that a behaviour lacks is skipped silently, while Unity's default
			// SendMessage logs an error when no component receives the message.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(behaviour, methodName, value);
		}

		// Finds an active object by name, or by an "A/B/C" path of names up its parents.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.objects.FirstOrDefault(go => {
				if (!go.activeInHierarchy)
					return false;
				Transform t = go.transform;
				for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
					if (t == null || t.name != path[i])
						return false;
				return true;
			});
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1;
	}

	public class Animation : Component
	{
		string playing;
		/// <summary>
		/// Plays no clip and returns true for any name, unlike Unity, which returns false when the
		/// clip cannot be played.
		/// </summary>
		public bool Play(string animationName) { playing = animationName; return true; }
		public bool IsPlaying(string animationName) { return playing == animationName; }
	}

	public class Collision
	{
		public Transform transform;
	}

	public struct Vector3
	{
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class GUISkin : Object
	{
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(float px, float py) { return px >= x && px < x + width && py >= y && py < y + height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are settable fields with a fixed default, whereas in Unity they are read-only
		/// properties of the device screen.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in memory only, unlike Unity, which saves PlayerPrefs to disk.
		/// </summary>
		static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { int value; prefs.TryGetValue(key, out value); return value; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static string loadedLevelName, openedURL;

		public static void LoadLevel(string levelName)
		{
			// Only records the name and drops every object not marked kept, with no OnDestroy;
			// Unity also loads the named scene's objects.
			loadedLevelName = levelName;
			Engine.objects.RemoveAll(go => !go.kept);
		}

		public static void OpenURL(string url) { openedURL = url; }
	}

	public static class Resources
	{
		/// <summary>
		/// Any path gives a new GUISkin here, whereas Unity returns null when nothing is at the
		/// path.
		/// </summary>
		public static Object Load(string path) { return new GUISkin { name = path }; }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = new Color(1, 1, 1, 1);

		public static void DrawTexture(Rect position, Texture image) { }

		public static bool Button(Rect position, string text)
		{
			if (Engine.click == null || !position.Contains(Engine.click.Value.Item1, Engine.click.Value.Item2))
				return false;
			Engine.click = null;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AndroidJavaObject : IDisposable
	{
		object target;
		internal AndroidJavaObject(object target) { this.target = target; }

		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)target.GetType().GetMethod(methodName).Invoke(target, args);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		Type type;

		public AndroidJavaClass(string className) : base(null)
		{
			// Looks up a C# type by name in the loaded assemblies, instead of a Java class through
			// JNI.
			type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
		}

		public T GetStatic<T>(string fieldName)
		{
			object value = type.GetField(fieldName).GetValue(null);
			return value is T ? (T)value : (T)(object)new AndroidJavaObject(value);
		}
	}

	// The player loop: Frame runs one frame of game time over the live objects.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static (float, float)? click;
		static List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
		static float now;

		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			now = 0;
			Screen.width = 800;
			Screen.height = 480;
			Application.loadedLevelName = Application.openedURL = null;
		}

		// A tap at x, y from the screen's top left, taken by the next OnGUI pass.
		public static void Click(float x, float y) { click = (x, y); }

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			now += deltaTime;
			ForEach(b => !b.awoken, b => { b.awoken = true; Call(b, "Awake"); });
			ForEach(b => !b.started, b => { b.started = true; Call(b, "Start"); });
			ForEach(b => b.started, b => Call(b, "Update"));
			foreach (var c in coroutines.ToList())
				if (c.resumeAt <= now && objects.Contains(c.owner.gameObject)) {
					coroutines.Remove(c);
					Resume(c.owner, c.routine);
				}
			ForEach(b => b.started, b => Call(b, "OnGUI"));
			click = null;
		}

		static void ForEach(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> run)
		{
			foreach (GameObject go in objects.ToList())
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
					if (objects.Contains(go) && go.activeInHierarchy && when(b))
						run(b);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				coroutines.Add((owner, routine, now + (wait == null ? 0 : wait.seconds)));
			}
		}

		internal static object Call(MonoBehaviour target, string methodName, object value = null)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}
}
