// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, and the host
// calls that do Unity's part (Engine.Frame, Application.LoadLevel, PlayerPrefs.DeleteAll). No renderer,
// audio device or physics simulation: a scene is a list of objects whose components get Unity's
// messages by reflection, as Unity sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>
		/// Copies a GameObject with its components and their field values, at the same place.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			// Only the object and its components are copied, with shallow field copies; Unity also
			// copies the children and points references inside the copied hierarchy at the copies.
			foreach (Component c in source.components.Skip(1))
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			GameObject go = (GameObject)obj;
			// Takes effect at once here; Unity destroys the object at the end of the current
			// frame.
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			Engine.objects.Remove(go);
			foreach (Transform t in go.transform) Destroy(t.gameObject);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).dontDestroy = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool dontDestroy;
		/// <summary>
		/// Any tag string is accepted here, unlike Unity, which throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; }
		internal bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		// An object goes through Application.LoadLevel with the scene of its topmost parent.
		internal bool kept { get { return transform.parent == null ? dontDestroy : transform.parent.gameObject.kept; } }

		/// <summary>
		/// Only the flag changes; Unity also sends OnEnable or OnDisable, and Awake on first
		/// activation.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake waits for the next Engine.Frame here, whereas Unity calls it inside
			// AddComponent on an active object.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			c.Run();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Coroutine waiter;
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;

		// Waits a frame, scaled seconds, or until the coroutine it yielded ends (that one resumes it).
		internal bool ready { get { return !(wait is Coroutine) && (wait is WaitForSeconds ? Time.time >= until : frame < Time.frameCount); } }

		internal void Run()
		{
			while (routine.MoveNext())
			{
				wait = routine.Current;
				frame = Time.frameCount;
				if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
				Coroutine child = wait as Coroutine;
				if (child == null || !child.done)
				{
					if (child != null) child.waiter = this;
					return;
				}
			}
			done = true;
			if (waiter != null && !waiter.done) waiter.Run();
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get; private set; }

		public Vector3 position
		{
			// Parents add only their position; the scale and rotation that Unity applies are left
			// out.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// The local position is kept as it is, whereas Unity's SetParent keeps the world position
		/// by default.
		/// </summary>
		public void SetParent(Transform parent)
		{
			if (parent == null) gameObject.dontDestroy = gameObject.kept;
			if (this.parent != null) this.parent.children.Remove(this);
			this.parent = parent;
			if (parent != null) parent.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
		public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		/// <summary>
		/// The size here ignores the transform's scale, which Unity applies.
		/// </summary>
		public Vector2 size = new Vector2(1, 1);

		Vector2 centre { get { Vector3 p = transform.position; return new Vector2(p.x + offset.x, p.y + offset.y); } }

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector2 a = centre, b = other.centre;
			return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}

		internal bool Crosses(Vector2 start, Vector2 end)
		{
			Vector2 c = centre;
			float enter = 0, leave = 1;
			return Slab(start.x, end.x, c.x, size.x, ref enter, ref leave) && Slab(start.y, end.y, c.y, size.y, ref enter, ref leave);
		}

		// Narrows the part of the segment that lies within the box along one axis.
		static bool Slab(float from, float to, float middle, float width, ref float enter, ref float leave)
		{
			float low = middle - width / 2, high = middle + width / 2, d = to - from;
			if (d == 0) return from >= low && from <= high;
			float a = (low - from) / d, b = (high - from) / d;
			enter = Math.Max(enter, Math.Min(a, b));
			leave = Math.Min(leave, Math.Max(a, b));
			return enter <= leave;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			// Returns the first live box in scene order that the segment crosses, not the one
			// nearest the start as Unity does.
			return new RaycastHit2D { collider = Engine.Live<BoxCollider2D>().FirstOrDefault(c => (layerMask >> c.gameObject.layer & 1) == 1 && c.Crosses(start, end)) };
		}
	}

	public struct LayerMask
	{
		static Dictionary<string, int> layers = new Dictionary<string, int>();

		public static int NameToLayer(string layerName)
		{
			int layer;
			// An unknown name gets the next free number from 8 here; Unity returns -1 for a layer
			// that is not defined.
			if (!layers.TryGetValue(layerName, out layer)) layers[layerName] = layer = 8 + layers.Count;
			return layer;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool freezeRotation;
		public float gravityScale = 1;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }

		public int GetInteger(string name)
		{
			int value;
			integers.TryGetValue(name, out value);
			return value;
		}
	}

	public class AudioSource : Behaviour
	{
		bool played;
		public float volume = 1;

		// No audio device: a source plays from Play on, while it is enabled on an active object.
		public bool isPlaying { get { return played && enabled && gameObject.activeInHierarchy; } }

		public void Play() { played = true; }
	}

	public static class Time
	{
		internal static float time;
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class PlayerPrefs
	{
		static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> saved;

		// Read from the file on first use.
		static Dictionary<string, string> prefs
		{
			get
			{
				if (saved == null)
					saved = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return saved;
			}
		}

		static string Get(string key)
		{
			string value;
			return prefs.TryGetValue(key, out value) ? value : "0";
		}

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { return int.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { return float.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { prefs[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { prefs[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void Save() { File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value)); }

		public static void DeleteAll()
		{
			prefs.Clear();
			Save();
		}
	}

	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static string loadedLevelName { get; private set; } = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>
		/// A new level: the scene is cleared but for the objects kept by DontDestroyOnLoad.
		/// </summary>
		public static void LoadLevel(string name)
		{
			// The level changes at once; Unity completes a LoadLevel in the next frame.
			foreach (GameObject go in Engine.objects.ToArray()) if (go.transform.parent == null && !go.dontDestroy) Object.Destroy(go);
			loadedLevelName = name;
		}

		// No renderer: a blank 1x1 image stands for the screen.
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC"));
		}
	}

	/// <summary>
	/// Unity's part: the scene and its frames.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		/// <summary>
		/// One frame: Awake, then Start, for the components new since the last frame; trigger contacts;
		/// Update; coroutines. Time advances by seconds, game time scaled by Time.timeScale.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.awoken).ToArray())
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && !b.started).ToArray())
			{
				b.started = true;
				Send(b, "Start");
			}
			Touch();
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled).ToArray()) Send(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.owner.enabled && c.owner.gameObject.activeInHierarchy && c.ready) c.Run();
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		// The behaviours of active objects: scripts all (Awake comes even to a disabled one), others enabled.
		internal static IEnumerable<T> Live<T>() where T : Behaviour
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => c is MonoBehaviour || c.enabled);
		}

		// Two enabled boxes that overlap and did not the frame before: OnTriggerEnter2D to both objects;
		// OnTriggerExit2D when that ends.
		static void Touch()
		{
			// Any two overlapping boxes count here; Unity sends trigger messages only when one of
			// them is a trigger and one has a Rigidbody2D.
			BoxCollider2D[] boxes = Live<BoxCollider2D>().ToArray();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
					if (boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
			foreach (var pair in now.Except(contacts).ToArray()) Meet(pair, "OnTriggerEnter2D");
			foreach (var pair in contacts.Except(now).ToArray()) Meet(pair, "OnTriggerExit2D");
			contacts = now;
		}

		static void Meet((BoxCollider2D a, BoxCollider2D b) pair, string message)
		{
			Tell(pair.a.gameObject, message, pair.b);
			Tell(pair.b.gameObject, message, pair.a);
		}

		static void Tell(GameObject go, string message, Collider2D other)
		{
			if (!go.destroyed) foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, other);
		}

		static void Send(MonoBehaviour b, string message, object arg = null)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}
	}
}
