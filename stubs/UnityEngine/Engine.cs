// Stand-in for the Unity engine's object model and main loop, written from the scripts' calls:
// scenes that the host registers and builds in code, frames of 0.02 s, messages found by name,
// coroutines on scaled time. No physics beyond moving a body by its velocity, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: scenes, frames, keys, clicks and the OnGUI record.</summary>
	public static class Host
	{
		/// <summary>
		/// Each frame advances exactly 0.02 s and runs FixedUpdate at most once, unlike Unity,
		/// where frame length varies and FixedUpdate can run zero or several times per frame.
		/// </summary>
		public const float Step = 0.02f;
		public static Action<string> Print = Console.WriteLine;
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<string> Scenes = new List<string>();
		/// <summary>The last frame's OnGUI draws and buttons.</summary>
		public static List<string> Draws = new List<string>();
		/// <summary>Set when the app asks to end (the Android side's exit_Activity).</summary>
		public static bool Exited;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();
		internal static double time;
		internal static int frame;
		internal static string pending;
		internal static bool loading;
		internal static Vector2? click;

		/// <summary>Registers a scene: its name, in build order, and the code that builds its objects.</summary>
		public static void Scene(string name, Action build)
		{
			if (!builders.ContainsKey(name)) Scenes.Add(name);
			builders[name] = build;
		}

		/// <summary>A new run: no objects, keys, time or prefs; the registered scenes stay.</summary>
		public static void Reset()
		{
			Objects.Clear(); routines.Clear(); doomed.Clear(); keys.Clear(); Draws.Clear();
			time = 0; frame = 0; pending = null; click = null; Exited = false;
			Time.timeScale = 1; GUI.color = Color.white; GUI.skin = null;
			UsePrefs(null);
		}

		/// <summary>PlayerPrefs read from this file now and saved to it on each change (none when null).</summary>
		public static void UsePrefs(string file) { PlayerPrefs.Use(file); }

		public static void Start(string scene) { Application.LoadLevel(scene); LoadPending(); }
		public static void Hold(KeyCode key) { if (!keys.ContainsKey(key)) keys[key] = frame; }
		public static void Release(KeyCode key) { keys.Remove(key); }
		/// <summary>A screen click for the OnGUI buttons of the next frame.</summary>
		public static void Click(float x, float y) { click = new Vector2(x, y); }
		public static void Wait(double seconds)
		{
			for (int n = (int)Math.Round(seconds / Step); n > 0 && !Exited; n--) Frame();
		}

		public static void Frame()
		{
			time += Step * Time.timeScale;
			foreach (var b in Live())
			{
				Awake(b);
				if (!b.started) { b.started = true; Send(b, "Start"); }
			}
			if (Time.timeScale > 0)
			{
				// Bodies only move by their velocity, with no gravity, forces or contacts, unlike
				// Unity's 2D physics.
				foreach (var body in Objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody2D).Where(r => r != null).ToList())
					body.transform.position += (Vector3)body.velocity * (Step * Time.timeScale);
				Each("FixedUpdate");
			}
			Each("Update");
			foreach (var r in routines.ToArray()) if (r.Ready) r.Step();
			routines.RemoveAll(r => r.done);
			Each("LateUpdate");
			GUI.Begin();
			Each("OnGUI");
			click = null;
			foreach (var g in doomed.ToArray()) Kill(g);
			doomed.Clear();
			frame++;
			LoadPending();
		}

		static List<MonoBehaviour> Live()
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Each(string message)
		{
			foreach (var b in Live()) if (b.started && b.gameObject.activeInHierarchy) Send(b, message);
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
		}

		/// <summary>The behaviour's method of that name, private or public.</summary>
		internal static MethodInfo Method(MonoBehaviour b, string name)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		/// <summary>Calls that method, with the value where it takes one.</summary>
		internal static object Send(MonoBehaviour b, string name, object value = null)
		{
			var m = Method(b, name);
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Print(e.InnerException.ToString()); return null; }
		}

		internal static void Run(MonoBehaviour owner, string name, IEnumerator body)
		{
			if (body == null) return;
			var r = new Routine { owner = owner, name = name, body = body };
			routines.Add(r);
			r.Step();
		}

		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			g.destroyed = true;
			Objects.Remove(g);
			routines.RemoveAll(r => r.owner.gameObject == g);
			foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
		}

		static void LoadPending()
		{
			if (pending == null) return;
			string scene = pending;
			pending = null;
			// Objects removed at a scene load get no OnDisable or OnDestroy message, which Unity
			// would send.
			foreach (var g in Objects.ToArray()) if (!g.Root.kept) Kill(g);
			Application.loadedLevel = Scenes.IndexOf(scene);
			Print("scene " + scene);
			loading = true;
			try { builders[scene](); } finally { loading = false; }
			foreach (var b in Live()) Awake(b);
		}
	}

	internal class Routine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator body;
		internal bool done;
		double due;
		int dueFrame;

		internal bool Ready { get { return !done && Host.frame >= dueFrame && Host.time >= due - 1e-6; } }

		internal void Step()
		{
			try { done = !body.MoveNext(); }
			catch (Exception e) { done = true; Host.Print(e.ToString()); }
			if (done) return;
			var wait = body.Current as WaitForSeconds;
			due = wait == null ? 0 : Host.time + wait.seconds;
			dueFrame = Host.frame + 1;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate(Object original)
		{
			var t = Source(original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		/// <summary>Places a copy named NAME(Clone) with the original's tag.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = Source(original);
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// The copy gets only the name, tag and placement, not the original's components or
			// children, unlike Unity's Instantiate, which clones them.
			return original is Component ? copy.transform : (Object)copy;
		}

		public static void Destroy(Object obj)
		{
			if (obj is GameObject g) Host.doomed.Add(g);
			else if (obj is Component c) c.gameObject.components.Remove(c);
		}

		public static void DontDestroyOnLoad(Object target) { Source(target).Root.kept = true; }

		static GameObject Source(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) : this(name, true) { }

		/// <summary>An object outside the scene when not placed (a prefab from Resources).</summary>
		internal GameObject(string name, bool placed)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (placed) Host.Objects.Add(this);
		}

		internal GameObject Root { get { return transform.parent == null ? this : transform.parent.gameObject.Root; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// No OnEnable or OnDisable message is sent here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			// While a scene builds, Awake is deferred until the build ends, whereas Unity calls
			// Awake inside AddComponent on an active object.
			if (!Host.loading && c is MonoBehaviour b && activeInHierarchy) Host.Awake(b);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			var receivers = components.OfType<MonoBehaviour>().Where(b => Host.Method(b, methodName) != null).ToArray();
			if (receivers.Length == 0) Host.Print("SendMessage " + methodName + " has no receiver");
			foreach (var b in receivers) Host.Send(b, methodName, value);
		}

		/// <summary>"A/B/C" finds an active C under B under an active A.</summary>
		public static GameObject Find(string name)
		{
			var parts = name.Split('/');
			foreach (var o in Host.Objects.Where(o => o.name == parts[0] && o.activeInHierarchy))
			{
				var t = o.transform;
				for (int i = 1; t != null && i < parts.Length; i++)
					t = t.children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeInHierarchy);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			// A child's position adds only the parent's position, ignoring the parent's rotation
			// and scale, which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }
		public void StartCoroutine(string methodName, object value) { Host.Run(this, methodName, Host.Send(this, methodName, value) as IEnumerator); }
		public void StartCoroutine(IEnumerator routine) { Host.Run(this, null, routine); }

		/// <summary>Stops the routines that this behaviour started under that name.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (var r in Host.routines) if (r.owner == this && r.name == methodName) r.done = true;
		}
	}
}
