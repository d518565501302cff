// Stand-in for the game engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members the game's scripts call, plus what a host needs to build scenes and run frames. No
// rendering, physics or audio: the host sends physics messages through SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return (object)o != null && !o.destroyed;
		}

		/// <summary>
		/// Only a GameObject can be copied here, as anything else fails the cast, unlike Unity,
		/// which also clones a lone component along with its object; the copy's Awake and Start
		/// also wait for the next Frame, where Unity runs Awake inside Instantiate.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject c = Copy ((GameObject)original, null);
			c.transform.position = position;
			c.transform.eulerAngles = rotation.eulerAngles;
			return c;
		}

		static GameObject Copy (GameObject o, Transform parent) {
			GameObject c = new GameObject (o.name);
			c.tag = o.tag;
			c.active = o.active;
			c.transform.position = o.transform.position;
			c.transform.eulerAngles = o.transform.eulerAngles;
			c.transform.SetParent (parent);
			foreach (Component k in o.components.Where (k => !(k is Transform))) {
				Component n = k.Clone ();
				n.gameObject = c;
				n.awoken = n.started = false;
				c.components.Add (n);
			}
			foreach (Transform t in o.transform.children) {
				Copy (t.gameObject, c.transform);
			}
			return c;
		}

		/// <summary>
		/// Destroys a GameObject after t seconds of scaled time, at the end of that frame.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) {
			// Only GameObjects are accepted here, unlike Unity, where destroying a component
			// removes just that component.
			GameObject g = (GameObject)obj;
			PlayerLoop.destroys.Add (Tuple.Create (Time.time + t, obj, (Action)g.DestroyNow));
		}

		public static T FindObjectOfType<T> () where T : Component {
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Component {
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		public Transform transform;
		public string tag = "Untagged";

		public GameObject (string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// OnEnable and OnDisable are never called here, unlike Unity, where changing the active
		/// state sends them.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		/// <summary>
		/// Awake waits for the next PlayerLoop.Frame here, unlike Unity, which calls it inside
		/// AddComponent on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// This object's component first, then its children's, depth first.
		/// </summary>
		public T GetComponentInChildren<T> () where T : Component {
			return GetComponent<T> () ?? transform.children.Select (t => t.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		/// <summary>
		/// Matches the whole name only, unlike Unity, which also accepts a path with slashes.
		/// </summary>
		public static GameObject Find (string name) {
			return all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// Calls the method on every component of this object that has it.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			// A message that no component has is ignored silently here, while Unity's default
			// option logs an error.
			foreach (Component c in components.ToList ()) {
				PlayerLoop.Call (c, methodName, value);
			}
		}

		internal void DestroyNow () {
			if (destroyed) {
				return;
			}
			destroyed = true;
			all.Remove (this);
			foreach (Transform t in transform.children.ToList ()) {
				t.gameObject.DestroyNow ();
			}
			transform.SetParent (null);
			foreach (Component c in components) {
				c.destroyed = true;
				if (c.awoken) {
					PlayerLoop.Call (c, "OnDestroy");
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return gameObject.GetComponentInChildren<T> ();
		}

		internal virtual Component Clone () {
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) {
			PlayerLoop.invokes.Add (Tuple.Create (Time.time + time, (Object)this, (Action)(() => PlayerLoop.Call (this, methodName))));
		}

		/// <summary>
		/// Runs the routine to its first yield now; WaitForSeconds resumes it after that much scaled
		/// time, anything else on the next frame.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			PlayerLoop.Step (this, routine);
		}

		public static void print (object message) {
			Console.WriteLine (message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The engine's own part: runs one frame of the open scene.
	/// </summary>
	public static class PlayerLoop {
		// Each waits for its scaled time, and is dropped once its object is destroyed.
		internal static List<Tuple<float, Object, Action>> invokes = new List<Tuple<float, Object, Action>> ();
		internal static List<Tuple<float, Object, Action>> routines = new List<Tuple<float, Object, Action>> ();
		internal static List<Tuple<float, Object, Action>> destroys = new List<Tuple<float, Object, Action>> ();

		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			// An Awake may make more objects, which wake before any Start.
			for (Component c = Asleep (); c != null; c = Asleep ()) {
				c.awoken = true;
				Call (c, "Awake");
			}
			foreach (Behaviour b in Live ().OfType<Behaviour> ().Where (b => !b.started)) {
				if (b && b.enabled) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (Behaviour b in Live ().OfType<Behaviour> ().Where (b => b.started)) {
				if (b && b.enabled) {
					Call (b, "Update");
				}
			}
			RunDue (invokes);
			RunDue (routines);
			RunDue (destroys);
		}

		static Component Asleep () {
			return Live ().FirstOrDefault (c => !c.awoken);
		}

		static List<Component> Live () {
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components).ToList ();
		}

		static void RunDue (List<Tuple<float, Object, Action>> list) {
			List<Tuple<float, Object, Action>> due = list.Where (e => e.Item1 <= Time.time).ToList ();
			list.RemoveAll (due.Contains);
			foreach (Tuple<float, Object, Action> e in due) {
				if (e.Item2) {
					e.Item3 ();
				}
			}
		}

		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) {
				WaitForSeconds w = routine.Current as WaitForSeconds;
				routines.Add (Tuple.Create (Time.time + (w == null ? 0 : w.seconds), (Object)owner, (Action)(() => Step (owner, routine))));
			}
		}

		internal static void Call (object target, string method, object arg = null) {
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (target, m.GetParameters ().Length == 0 ? null : new[] { arg });
			}
		}
	}

	public class Transform : Component {
		Vector3 pos;
		public Vector3 eulerAngles;
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform> ();

		/// <summary>
		/// World position; children move along with it.
		/// </summary>
		public Vector3 position {
			get { return pos; }
			set {
				Vector3 d = value - pos;
				pos = value;
				foreach (Transform c in children) {
					c.position = c.position + d;
				}
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}

		public void SetParent (Transform p) {
			if (parent != null) {
				parent.children.Remove (this);
			}
			parent = p;
			if (p != null) {
				p.children.Add (this);
			}
		}

		/// <summary>
		/// Moves along its own facing; only the heading (y angle) turns the move.
		/// </summary>
		public void Translate (Vector3 v) {
			double a = eulerAngles.y * Math.PI / 180;
			position = position + new Vector3 ((float)(v.x * Math.Cos (a) + v.z * Math.Sin (a)), v.y, (float)(v.z * Math.Cos (a) - v.x * Math.Sin (a)));
		}

		/// <summary>
		/// Turns the heading towards the point.
		/// </summary>
		public void LookAt (Vector3 target) {
			eulerAngles.y = (float)(Math.Atan2 (target.x - pos.x, target.z - pos.z) * 180 / Math.PI);
		}

		/// <summary>
		/// Children keep their angles and positions when a parent turns here, unlike Unity, where
		/// they turn with it.
		/// </summary>
		public void Rotate (float x, float y, float z) {
			eulerAngles = eulerAngles + new Vector3 (x, y, z);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 forward = new Vector3 (0, 0, 1);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity;
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Animator : Behaviour {
		public string state;
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void Play (string stateName) {
			state = stateName;
		}

		public void SetBool (string name, bool value) {
			bools[name] = value;
		}

		internal override Component Clone () {
			Animator a = (Animator)base.Clone ();
			a.bools = new Dictionary<string, bool> (bools);
			return a;
		}
	}

	public class ParticleSystem : Component {
		public float playbackSpeed = 1;
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Sprite : Object {
	}

	public class HideInInspector : Attribute {
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		/// <summary>
		/// Values live only in memory for the process, unlike Unity, which saves them on the
		/// device.
		/// </summary>
		public static int GetInt (string key, int defaultValue = 0) {
			return prefs.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value;
		}

		public static string GetString (string key, string defaultValue = "") {
			return prefs.TryGetValue (key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString (string key, string value) {
			prefs[key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		internal static float time;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	/// <summary>
	/// No browser or window here: each call keeps and prints what it was asked.
	/// </summary>
	public static class Application {
		public static string openedURL;
		public static bool quitCalled;

		public static void OpenURL (string url) {
			openedURL = url;
			Console.WriteLine ("OpenURL " + url);
		}

		public static void Quit () {
			quitCalled = true;
			Console.WriteLine ("Quit");
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color32 color;
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}

	public class Button : Behaviour {
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		static Scene active;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		/// <summary>
		/// The host's part: what fills the scene of that name when it is loaded.
		/// </summary>
		public static void Register (string name, Action fill) {
			scenes[name] = fill;
		}

		/// <summary>
		/// Everything is destroyed and the new scene filled at once, unlike Unity, which finishes
		/// the load on the next frame.
		/// </summary>
		public static void LoadScene (string name) {
			foreach (GameObject g in GameObject.all.ToList ()) {
				g.DestroyNow ();
			}
			active.name = name;
			if (scenes.ContainsKey (name)) {
				scenes[name] ();
			}
		}

		public static Scene GetActiveScene () {
			return active;
		}
	}
}
