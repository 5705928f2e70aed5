extern alias basic;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.games.apps.main;
using UnityEngine;
using Xunit;

// The engine and the scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new run of the example's scenes and plays its typed commands.</summary>
public abstract class Play
{
	/// <summary>The scripts' statics as they are before any test has played.</summary>
	static readonly Dictionary<FieldInfo, object> first = typeof(GameComplete).Assembly.GetTypes()
		.Concat(typeof(basic::DeathCar).Assembly.GetTypes()).Append(typeof(MainPanelActivity))
		.Where(t => !t.Name.StartsWith("<"))
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	protected readonly List<string> Log = new List<string>();

	protected Play()
	{
		Host.Reset();
		foreach (var field in first) field.Key.SetValue(null, field.Value);
		Host.Print = Log.Add;
		Game.Register();
	}

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands) Game.Do(command);
	}

	/// <summary>From the first scene, through consent and the menu, into the race.</summary>
	protected static void Race(int level = 1, int mode = 1)
	{
		Host.Start("Splash");
		Run("tap gamelogic_engine PrivacyAccepted", "frames 2", "tap MainMenu Mode" + mode, "tap MainMenu Level " + level, "frames 2");
	}

	protected static void Unlock(string array) { PlayerPrefsX.SetIntArray(array, Enumerable.Repeat(1, 21).ToArray()); }
	protected static string Scene => Host.Scenes[Application.loadedLevel];
	protected static bool Shown(string path) => GameObject.Find(path) != null;
	protected static bool Placed(string name) => Host.Objects.Any(o => o.name == name);
	protected static T Part<T>(string path) => GameObject.Find(path).GetComponent<T>();
	protected static Vector3 At(string path) => GameObject.Find(path).transform.position;
	protected static string Label(string name) => Part<UILabel>("UI Root/Panel/" + name).text;
	protected IEnumerable<string> Android => Log.Where(l => l.StartsWith("android: "));
}
