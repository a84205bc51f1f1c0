// A plain stand-in for the Unity engine, which can't run here: only the members src/ calls, and the engine's
// part in running them (frames, messages, triggers, coroutines, level loads), driven by the host through Engine.
using System;
using System . Collections;
using System . Collections . Generic;
using System . Linq;
using System . Reflection;

namespace UnityEngine
{
	public enum Space { Self }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z)
		{
			this . x = x;
			this . y = y;
			this . z = z;
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a . x + b . x, a . y + b . y, a . z + b . z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a . x - b . x, a . y - b . y, a . z - b . z); }
		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float) Math . Sqrt (d . x * d . x + d . y * d . y + d . z * d . z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w)
		{
			this . x = x;
			this . y = y;
			this . z = z;
			this . w = w;
		}
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }
		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a . w * b . x + a . x * b . w + a . y * b . z - a . z * b . y, a . w * b . y - a . x * b . z + a . y * b . w + a . z * b . x, a . w * b . z + a . x * b . y - a . y * b . x + a . z * b . w, a . w * b . w - a . x * b . x - a . y * b . y - a . z * b . z);
		}
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion p = q * new Quaternion (v . x, v . y, v . z, 0) * new Quaternion (- q . x, - q . y, - q . z, q . w);
			return new Vector3 (p . x, p . y, p . z);
		}
		static Quaternion Turn (float degrees, int axis)
		{
			float s = (float) Math . Sin (degrees * Math . PI / 360);
			return new Quaternion (axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0, (float) Math . Cos (degrees * Math . PI / 360));
		}
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) { return Turn (y, 1) * Turn (x, 0) * Turn (z, 2); }
		public Vector3 eulerAngles {
			get {
				double m12 = 2 * (y * z - w * x);
				// At a pitch of 90 or 270 the roll folds into the yaw.
				bool fold = Math . Abs (m12) > 0.9999;
				return new Vector3 (Degrees (Math . Asin (Math . Clamp (- m12, -1, 1))), Degrees (fold ? Math . Atan2 (2 * (w * y - x * z), 1 - 2 * (y * y + z * z)) : Math . Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), fold ? 0 : Degrees (Math . Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}
		static float Degrees (double radians) { return (float) ((radians * 180 / Math . PI % 360 + 360) % 360); }
	}

	public static class Mathf
	{
		public static float Floor (float f) { return (float) Math . Floor (f); }
		public static float Round (float f) { return (float) Math . Round (f); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math . Clamp (t, 0, 1); }
		public static float PingPong (float t, float length) { return length - Math . Abs (t - Floor (t / (2 * length)) * 2 * length - length); }
	}

	public static class Random
	{
		static System . Random random = new System . Random ();
		public static int Range (int min, int max) { return random . Next (min, max); }
		public static float Range (float min, float max) { return min + (float) random . NextDouble () * (max - min); }
	}

	public static class Input
	{
		internal static List<string> pressed = new List<string> ();
		public static bool anyKey { get { return pressed . Count > 0; } }
		public static bool GetButtonDown (string name) { return pressed . Contains (name); }
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Application
	{
		public static void LoadLevel (int level) { Engine . load = level; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this . seconds = seconds; }
	}

	public class Object
	{
		public string name;
		/// <summary>
		/// Only a GameObject can be copied here; Unity's Instantiate also takes a component or any
		/// other object.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return ((GameObject) original) . Copy (position, rotation); }
		/// <summary>
		/// Takes only a GameObject and removes it at the end of the frame; Unity's Destroy also
		/// removes a single component.
		/// </summary>
		public static void Destroy (Object gameObject) { Engine . doomed . Add ((GameObject) gameObject); }
		public static void DontDestroyOnLoad (Object gameObject) { ((GameObject) gameObject) . kept = true; }
	}

	public class GameObject : Object
	{
		/// <summary>
		/// A new object's tag is null here, while Unity gives "Untagged".
		/// </summary>
		public string tag;
		public Transform transform;
		internal bool prefab, kept;
		internal List<Component> components = new List<Component> ();
		// A prefab stays out of the scene: no messages from the frame, no triggers, not found by tag.
		public GameObject (string name, bool prefab = false)
		{
			this . name = name;
			this . prefab = prefab;
			transform = new Transform { gameObject = this };
			if (! prefab) Engine . live . Add (this);
		}
		/// <summary>
		/// A tag no live object has gives null here, defined or not; Unity throws for a tag that
		/// isn't defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Engine . live . Find (o => o . tag == tag); }
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components . Add (component);
			if (! prefab) Engine . Send (component, "Awake", null);
			return component;
		}
		/// <summary>
		/// The Transform isn't in components, so GetComponent&lt;Transform&gt; gives null here,
		/// unlike Unity.
		/// </summary>
		public T GetComponent<T> () where T : Component { return components . OfType<T> () . FirstOrDefault (); }
		public void SendMessage (string name, object value = null)
		{
			foreach (Component component in components . ToArray ()) Engine . Send (component, name, value);
		}
		internal GameObject Copy (Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject (name) { tag = tag };
			copy . transform . position = position;
			copy . transform . rotation = rotation;
			copy . transform . localScale = transform . localScale;
			foreach (Component component in components) copy . components . Add (component . Clone (copy));
			foreach (Transform child in transform . children) child . gameObject . Copy (position + child . position - transform . position, child . rotation) . transform . parent = copy . transform;
			copy . SendMessage ("Awake");
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public bool enabled = true;
		public Transform transform { get { return gameObject . transform; } }
		public Renderer renderer { get { return gameObject . GetComponent<Renderer> (); } }
		public AudioSource audio { get { return gameObject . GetComponent<AudioSource> (); } }
		public GUIText guiText { get { return gameObject . GetComponent<GUIText> (); } }
		public bool CompareTag (string tag) { return gameObject . tag == tag; }
		public void BroadcastMessage (string name, object value)
		{
			foreach (GameObject o in Engine . Tree (gameObject)) o . SendMessage (name, value);
		}
		internal Component Clone (GameObject owner)
		{
			Component copy = (Component) MemberwiseClone ();
			copy . gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void InvokeRepeating (string name, float delay, float rate)
		{
			Engine . ticks . Add (new Engine . Tick { owner = this, name = name, at = Time . time + delay, rate = rate });
		}
	}

	// Keeps world position and rotation; setting the parent leaves the child where it is.
	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion . identity;
		internal List<Transform> children = new List<Transform> ();
		Transform up;
		public Transform parent {
			get { return up; }
			set {
				up ?. children . Remove (this);
				up = value;
				up ?. children . Add (this);
			}
		}
		public int childCount { get { return children . Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Vector3 localEulerAngles { set { rotation = Quaternion . Euler (value . x, value . y, value . z); } }
		public void Translate (float x, float y, float z, Space relativeTo) { position = position + rotation * new Vector3 (x, y, z); }
		public void Rotate (float x, float y, float z) { rotation = rotation * Quaternion . Euler (x, y, z); }
	}

	public class Collider : Component { }

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class GUIText : Component
	{
		public string text;
	}

	// There is no sound device: Play only counts the plays.
	public class AudioSource : Component
	{
		public float pitch = 1;
		public bool mute;
		public int plays;
		public void Play () { plays++; }
	}

	public class Material : Object
	{
		public Material (string name) { this . name = name; }
	}

	// The host's side: the scene, the builders of the levels, and frames of 0.02 s with pressed buttons.
	public static class Engine
	{
		public static Action [] levels;
		public static List<GameObject> live = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		internal static List<Tick> ticks = new List<Tick> ();
		internal static int load = -1;
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();

		internal class Tick
		{
			internal MonoBehaviour owner;
			internal IEnumerator routine;
			internal string name;
			internal float at, rate;
		}

		public static void Reset ()
		{
			live . Clear ();
			doomed . Clear ();
			ticks . Clear ();
			contacts . Clear ();
			load = -1;
			Time . time = 0;
			Time . timeScale = 1;
		}

		// The buttons are pressed in the first of the frames.
		public static void Run (int frames, params string [] buttons)
		{
			Input . pressed . AddRange (buttons);
			for (int i = 0; i < frames; i++) Frame ();
		}

		static void Frame ()
		{
			// Every frame is exactly 0.02 s of scaled time, unlike Unity's measured frame time.
			Time . deltaTime = 0.02f * Time . timeScale;
			Time . time += Time . deltaTime;
			// Start is sent to disabled behaviours too; Unity waits until a behaviour is enabled.
			foreach (MonoBehaviour behaviour in Behaviours ()) if (! behaviour . started) {
					behaviour . started = true;
					Send (behaviour, "Start", null);
				}
			if (Time . timeScale > 0) {
				// FixedUpdate runs once per frame here, not at its own rate, and not at all while
				// timeScale is 0.
				Every ("FixedUpdate");
				Triggers ();
			}
			Every ("Update");
			foreach (Tick tick in ticks . ToArray ()) if (! live . Contains (tick . owner . gameObject)) ticks . Remove (tick); else if (tick . at <= Time . time) Resume (tick);
			foreach (GameObject o in doomed) {
				o . transform . parent = null;
				foreach (GameObject d in Tree (o)) live . Remove (d);
			}
			doomed . Clear ();
			if (load >= 0) {
				live . RemoveAll (o => ! Kept (o));
				int level = load;
				load = -1;
				levels [level] ();
			}
			Input . pressed . Clear ();
		}

		static bool Kept (GameObject o)
		{
			for (Transform t = o . transform; t != null; t = t . parent) if (t . gameObject . kept) return true;
			return false;
		}

		static List<MonoBehaviour> Behaviours () { return live . ToArray () . SelectMany (o => o . components . OfType<MonoBehaviour> ()) . ToList (); }

		static void Every (string message)
		{
			// Update and FixedUpdate reach disabled behaviours too; Unity skips them.
			foreach (MonoBehaviour behaviour in Behaviours ()) if (behaviour . started) Send (behaviour, message, null);
		}

		// Each enabled collider is a box of its object's scale; a contact whose collider is off or gone ends silently.
		static void Triggers ()
		{
			List<Collider> on = live . SelectMany (o => o . components . OfType<Collider> ()) . Where (c => c . enabled) . ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < on . Count; i++) for (int j = i + 1; j < on . Count; j++) {
					Vector3 d = on [i] . transform . position - on [j] . transform . position, s = on [i] . transform . localScale + on [j] . transform . localScale;
					if (Math . Abs (d . x) * 2 < s . x && Math . Abs (d . y) * 2 < s . y && Math . Abs (d . z) * 2 < s . z) {
						now . Add ((on [i], on [j]));
						Hit (contacts . Contains ((on [i], on [j])) ? "OnTriggerStay" : "OnTriggerEnter", on [i], on [j]);
					}
				}
			foreach ((Collider a, Collider b) in contacts) if (! now . Contains ((a, b)) && on . Contains (a) && on . Contains (b)) Hit ("OnTriggerExit", a, b);
			contacts = now;
		}

		static void Hit (string message, Collider a, Collider b)
		{
			a . gameObject . SendMessage (message, b);
			b . gameObject . SendMessage (message, a);
		}

		internal static List<GameObject> Tree (GameObject o)
		{
			List<GameObject> tree = new List<GameObject> { o };
			foreach (Transform child in o . transform . children) tree . AddRange (Tree (child . gameObject));
			return tree;
		}

		// Calls a behaviour's method by name; one that returns IEnumerator runs as a coroutine.
		internal static void Send (Component component, string name, object value)
		{
			// GetMethod without binding flags finds only public methods, while Unity's messages
			// also reach private ones.
			MethodInfo method = component is MonoBehaviour ? component . GetType () . GetMethod (name) : null;
			if (method != null && method . Invoke (component, method . GetParameters () . Length > 0 ? new [] { value } : null) is IEnumerator routine) {
				Tick tick = new Tick { owner = (MonoBehaviour) component, routine = routine };
				ticks . Add (tick);
				Resume (tick);
			}
		}

		// A repeating call, or a coroutine: only WaitForSeconds is yielded, in scaled time.
		static void Resume (Tick tick)
		{
			if (tick . routine == null) {
				Send (tick . owner, tick . name, null);
				tick . at += tick . rate;
			} else if (tick . routine . MoveNext ()) tick . at = Time . time + ((WaitForSeconds) tick . routine . Current) . seconds; else ticks . Remove (tick);
		}
	}
}
