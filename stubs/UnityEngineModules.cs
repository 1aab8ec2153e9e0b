// Stand-in for the rest of UnityEngine that the game's scripts call: time, input, PlayerPrefs (kept
// in a file), Resources (files under the build's Resources folder), 2D physics (point raycasts and
// trigger enter), the camera, audio, vectors and colours. Not Unity: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float distance = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			return current + d * (maxDistanceDelta / distance);
		}

		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z;

		/// <summary>
		/// Here identity is all zeros and there is no w field; Unity's identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }

		/// <summary>Kept as Euler angles: nothing here rotates.</summary>
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { x = x, y = y, z = z }; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color magenta { get { return new Color(1, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public static class Mathf
	{
		/// <summary>Halves go to the even number, as in Unity.</summary>
		public static float Round(float f) { return (float)Math.Round(f); }

		public static int Min(int a, int b) { return Math.Min(a, b); }

		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>The maximum is left out.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		/// <summary>
		/// The maximum is never returned here, as NextDouble stays below 1; Unity's float Range can
		/// return it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { None, Escape, F1, Menu }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		internal static void Clear()
		{
			touches.Clear();
			keys.Clear();
		}
	}

	/// <summary>Kept in the file that PLAYERPREFS_FILE names (playerprefs.json in the working folder by default).</summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		public static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"; } }

		static Store Values { get { if (store == null) Load(); return store; } }

		/// <summary>Reads the file, as the game does at start; no file means no keys.</summary>
		public static void Load()
		{
			store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
		}

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true })); }

		public static bool HasKey(string key) { return Values.Ints.ContainsKey(key) || Values.Floats.ContainsKey(key) || Values.Strings.ContainsKey(key); }

		public static int GetInt(string key) { int v; return Values.Ints.TryGetValue(key, out v) ? v : 0; }

		public static float GetFloat(string key) { float v; return Values.Floats.TryGetValue(key, out v) ? v : 0; }

		public static string GetString(string key) { string v; return Values.Strings.TryGetValue(key, out v) ? v : ""; }

		public static void SetInt(string key, int value) { Remove(key); Values.Ints[key] = value; }

		public static void SetFloat(string key, float value) { Remove(key); Values.Floats[key] = value; }

		public static void SetString(string key, string value) { Remove(key); Values.Strings[key] = value; }

		/// <summary>Every key with its value, sorted by key.</summary>
		public static SortedDictionary<string, object> All()
		{
			SortedDictionary<string, object> all = new SortedDictionary<string, object>(StringComparer.Ordinal);
			foreach (var p in Values.Ints) all[p.Key] = p.Value;
			foreach (var p in Values.Floats) all[p.Key] = p.Value;
			foreach (var p in Values.Strings) all[p.Key] = p.Value;
			return all;
		}

		static void Remove(string key)
		{
			Values.Ints.Remove(key);
			Values.Floats.Remove(key);
			Values.Strings.Remove(key);
		}
	}

	public class Sprite : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>A Sprite for a .png and a TextAsset for a .txt under the build's Resources folder; null where there is none.</summary>
		public static T Load<T>(string path) where T : Object
		{
			// Only .png files load as a Sprite and .txt files as a TextAsset; Unity also loads
			// text assets from .json, .bytes and other text extensions.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
				return new Sprite { name = Path.GetFileName(path) } as T;
			if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".txt"))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") } as T;
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop is called; in Unity it turns false by itself when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true once set; in Unity it turns false when a non-looping system
		/// finishes.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindWithTag("MainCamera");
				return g != null ? g.GetComponent<Camera>() : null;
			}
		}

		/// <summary>The screen point is the world point with the same x and y, looking along z.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		/// <summary>
		/// Box size, circle radius and offset are used as given, ignoring the transform's scale and
		/// rotation, which Unity applies to colliders.
		/// </summary>
		internal Vector2 center { get { return (Vector2)transform.position + offset; } }

		internal virtual bool Contains(Vector2 p) { return false; }

		/// <summary>The point of this collider nearest to p.</summary>
		internal virtual Vector2 Nearest(Vector2 p) { return center; }

		internal bool Overlaps(Collider2D other)
		{
			CircleCollider2D circle = other as CircleCollider2D;
			if (circle != null)
				return circle.Contains(Nearest(circle.center));
			BoxCollider2D box = (BoxCollider2D)other;
			if (this is BoxCollider2D)
			{
				BoxCollider2D me = (BoxCollider2D)this;
				return Math.Abs(center.x - box.center.x) < (me.size.x + box.size.x) / 2 && Math.Abs(center.y - box.center.y) < (me.size.y + box.size.y) / 2;
			}
			return other.Overlaps(this);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override bool Contains(Vector2 p)
		{
			return Math.Abs(p.x - center.x) <= size.x / 2 && Math.Abs(p.y - center.y) <= size.y / 2;
		}

		internal override Vector2 Nearest(Vector2 p)
		{
			return new Vector2(Math.Clamp(p.x, center.x - size.x / 2, center.x + size.x / 2), Math.Clamp(p.y, center.y - size.y / 2, center.y + size.y / 2));
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override bool Contains(Vector2 p)
		{
			float dx = p.x - center.x, dy = p.y - center.y;
			return dx * dx + dy * dy <= radius * radius;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>With the zero direction that a camera ray gives, the first collider holding the point, leaving out layer 2 (Ignore Raycast).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is never read, so only the origin point is tested whatever the
			// direction; Unity casts along the direction and returns the nearest hit.
			foreach (Collider2D c in Colliders())
				if (c.gameObject.layer != 2 && c.Contains(origin))
					return new RaycastHit2D { collider = c };
			return new RaycastHit2D();
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider2D && ((Collider2D)c).enabled)
							list.Add((Collider2D)c);
			return list;
		}

		/// <summary>Sends OnTriggerEnter2D to both objects when two colliders, one a trigger, begin to overlap.</summary>
		internal static void Triggers(ref HashSet<(Collider2D, Collider2D)> touching)
		{
			List<Collider2D> all = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					// No Rigidbody2D is needed for a trigger pair to fire here, though Unity needs
					// one on either object. OnTriggerStay2D and OnTriggerExit2D are never sent.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
						now.Add((a, b));
				}
			HashSet<(Collider2D, Collider2D)> before = touching;
			touching = now;
			foreach ((Collider2D a, Collider2D b) in now)
				if (!before.Contains((a, b)))
				{
					Enter(a.gameObject, b);
					Enter(b.gameObject, a);
				}
		}

		static void Enter(GameObject g, Collider2D other)
		{
			if (g.activeInHierarchy)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour)
						Engine.Send((MonoBehaviour)c, "OnTriggerEnter2D", other);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>There are no 3D colliders, so nothing is hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		/// <summary>Nothing is drawn, so the fade is immediate.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
	}

	public class InputField : Selectable
	{
		public string text = "";
		public Events.UnityEvent<string> onEndEdit { get; } = new Events.UnityEvent<string>();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>The calls a scene file adds to a button; Invoke makes them in order.</summary>
	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) { calls += call; }

		public void Invoke() { calls?.Invoke(); }
	}

	public class UnityEvent<T0>
	{
		UnityAction<T0> calls;

		public void AddListener(UnityAction<T0> call) { calls += call; }

		public void Invoke(T0 arg0) { calls?.Invoke(arg0); }
	}
}
