// Stand-in for the Unity engine's static services that the scripts call: time, screen, input,
// PlayerPrefs, Resources, scene loads, the immediate-mode GUI, logging and the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time { public static float timeScale = 1; }

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout;
		public static bool lockCursor;
	}

	public static class Mathf { public static float Floor(float f) { return (float)Math.Floor(f); } }

	public static class Debug { public static void Log(object message) { Host.Print(message.ToString()); } }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.keys.ContainsKey(key); }
		/// <summary>True only in the first frame that the key is held.</summary>
		public static bool GetKeyDown(KeyCode key) { return Host.keys.TryGetValue(key, out int first) && first == Host.frame; }
	}

	/// <summary>Kept in memory, and in the host's file where it names one, saved on each change.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>();
		static string file;

		internal static void Use(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				int at = line.IndexOf('=');
				if (at > 0) values[line.Substring(0, at)] = line.Substring(at + 1);
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : 0; }
		public static string GetString(string key) { return values.TryGetValue(key, out var v) ? v : ""; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			if (values.TryGetValue(key, out var old) && old == value) return;
			values[key] = value;
			if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	/// <summary>Blank placeholder assets named by their path; nothing is placed in the scene.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return new GameObject(path, false); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			var asset = systemTypeInstance == typeof(GameObject) ? Load(path) : (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }
	}

	/// <summary>A scene load takes effect at the end of the current frame.</summary>
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(string name) { Host.pending = name; }
		public static void LoadLevel(int index) { Host.pending = Host.Scenes[index]; }
		public static void OpenURL(string url) { Host.Print("OpenURL: " + url); }
	}

	/// <summary>Records each draw and button of a frame's OnGUI; a button is true under the host's click.</summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		static readonly Stack<Rect> groups = new Stack<Rect>();

		internal static void Begin() { Host.Draws = new List<string>(); groups.Clear(); }

		/// <summary>The rectangle on the screen: offset by the open group and clipped to it.</summary>
		static Rect Place(Rect r)
		{
			if (groups.Count == 0) return r;
			var g = groups.Peek();
			float x = g.x + r.x, y = g.y + r.y;
			return new Rect(x, y, Math.Min(r.width, g.x + g.width - x), Math.Min(r.height, g.y + g.height - y));
		}

		static Rect Record(string what, Rect position)
		{
			var r = Place(position);
			Host.Draws.Add(what + " " + r + " alpha " + Math.Min(color.a, 1).ToString("0.##"));
			return r;
		}

		public static void DrawTexture(Rect position, Texture image) { Record("draw " + image, position); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			DrawTexture(position, image);
		}

		public static bool Button(Rect position, string text)
		{
			var r = Record("button \"" + text + "\"", position);
			return Host.click.HasValue && r.Contains(Host.click.Value);
		}

		public static void BeginGroup(Rect position) { groups.Push(Place(position)); }
		public static void EndGroup() { groups.Pop(); }
	}

	/// <summary>An instance on the Android side: its methods are called by name with the given arguments.</summary>
	public class AndroidJavaObject : IDisposable
	{
		internal object target;
		internal Type type;

		public void Call(string methodName, params object[] args) { type.GetMethod(methodName).Invoke(target, args); }
		public T Call<T>(string methodName, params object[] args) { return (T)type.GetMethod(methodName).Invoke(target, args); }
		public void Dispose() { }
	}

	/// <summary>The stand-in class of that full name among the loaded assemblies.</summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
		}

		public T GetStatic<T>(string fieldName)
		{
			object value = type.GetField(fieldName).GetValue(null);
			if (typeof(T) == typeof(AndroidJavaObject)) value = new AndroidJavaObject { target = value, type = value.GetType() };
			return (T)value;
		}
	}
}
