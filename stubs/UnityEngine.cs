// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems), which
// can't be had here: GameObjects and components, frames, scenes, input, PlayerPrefs and the math
// that the game's scripts call, in plain code. Engine is the host's handle on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		// Components of type T on active objects, as Unity's FindObjectsOfType.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			activeSelf = true;
			all.Add(this);
			// Only a RectTransform is taken from the list: it makes the object a UI one.
			transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// No OnEnable or OnDisable is called here, unlike Unity, which calls them on each script
		/// as the object turns on or off.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}

		public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		internal void Destroy()
		{
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			all.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		/// <summary>
		/// A plain field: a child keeps its own position when its parent moves, unlike Unity, where
		/// position is in world space and follows the parents.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public Transform root { get { return parent == null ? this : parent.root; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		List<(string method, float time)> invokes = new List<(string method, float time)>();

		// Calls the method, private ones too, once that much scaled time has passed.
		public void Invoke(string methodName, float time) { invokes.Add((methodName, time)); }

		internal void Call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}

		internal void RunInvokes()
		{
			List<(string method, float time)> due = invokes;
			invokes = new List<(string method, float time)>();
			foreach ((string method, float time) in due)
			{
				if (time - Time.deltaTime <= 0) Call(method);
				else invokes.Add((method, time - Time.deltaTime));
			}
		}
	}

	public class Camera : Component { }
	public class Material : Object { }
	public class SkinnedMeshRenderer : Component { public Material material; }

	public class AudioSource : Component
	{
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true from here on, unlike Unity, where it turns false once a clip that
		/// doesn't loop has ended.
		/// </summary>
		public void Play() { isPlaying = true; Debug.Log("Sound: " + name + (loop ? " (looping)" : "")); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		// For the host: the key is down during the next frame.
		public static void Press(KeyCode key) { pressed.Add(key); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		// As in Unity, the switch happens at the frame's turn.
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in a plain file in the working folder, so that the next run carries on.
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, int>();
					if (System.IO.File.Exists(File))
						foreach (string[] line in System.IO.File.ReadAllLines(File).Select(l => l.Split('=')))
							prefs[line[0]] = int.Parse(line[1]);
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key) { return Prefs.TryGetValue(key, out int value) ? value : 0; }
		/// <summary>
		/// Each SetInt writes the file at once, whereas Unity writes on PlayerPrefs.Save or when
		/// the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
		static void Save() { System.IO.File.WriteAllLines(File, Prefs.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// A zero vector gives NaN components here, unlike Unity, which returns the zero vector for
		/// a vector too short to normalise.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Unity's order: z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
			return new Quaternion(ax * sin, ay * sin, az * sin, MathF.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static float Angle(Quaternion a, Quaternion b) { return MathF.Acos(MathF.Min(MathF.Abs(Dot(a, b)), 1)) * 360 / MathF.PI; }

		// Turns at most maxDegreesDelta along the shorter arc (a slerp).
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			if (angle <= maxDegreesDelta) return to;
			float sign = Dot(from, to) < 0 ? -1 : 1, arc = angle * MathF.PI / 360, t = maxDegreesDelta / angle;
			float a = MathF.Sin((1 - t) * arc) / MathF.Sin(arc), b = sign * MathF.Sin(t * arc) / MathF.Sin(arc);
			return new Quaternion(a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w);
		}

		public Vector3 eulerAngles
		{
			get
			{
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f))),
					Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))), Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees(float radians) { return (radians * 180 / MathF.PI + 360) % 360; }
	}

	public static class RectTransformUtility
	{
		// A screen-space canvas: the rect's position is its pivot's point on the screen.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
			return true;
		}
	}

	// The host's handle on this stand-in: what Unity does between the scripts' calls.
	public static class Engine
	{
		// Builds the named scene's objects; set by the host.
		public static Action<string> SceneBuilder;
		internal static string pending;

		// A fresh run: no objects, time running.
		public static void Reset()
		{
			GameObject.all.ToList().ForEach(g => g.Destroy());
			Time.timeScale = 1;
			pending = null;
		}

		// One frame: a pending scene load, Start before a script's first Update, Update, then due Invokes.
		public static void Step(float seconds)
		{
			if (pending != null)
			{
				GameObject.all.Where(g => !g.transform.root.gameObject.kept).ToList().ForEach(g => g.Destroy());
				Application.loadedLevelName = pending;
				pending = null;
				SceneBuilder(Application.loadedLevelName);
			}
			Time.deltaTime = seconds * Time.timeScale;
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.started))
				if (script.gameObject.activeInHierarchy) script.Call("Update");
			GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList().ForEach(s => s.RunInvokes());
			Input.pressed.Clear();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }

	public class Image : Component
	{
		public float fillAmount = 1;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
		public Camera pressEventCamera;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
