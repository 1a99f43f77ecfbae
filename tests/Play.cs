using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// drives the levels as example/ builds them, through the engine's loop
public static class Play
{
	// every static of the scripts and the engine as the program starts
	static readonly (FieldInfo, object)[] initial = typeof(MainMenu).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	// saved data of the test's own
	public static string Prefs(string lines)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, lines);
		return path;
	}

	// the program starts at the level, over saved data of the test's own
	public static void Start(int level = 0, string prefs = null)
	{
		// Restores every static to its value at program start so that no test sees another's
		// state.
		foreach ((FieldInfo f, object value) in initial)
		{
			// A restored list is the same instance that earlier tests filled, so setting the field
			// alone would keep their items; it is emptied as well.
			f.SetValue(null, value);
			(value as IList)?.Clear();
		}
		// Without a file of its own, each start gets a new empty temp file, so no saved data
		// carries over.
		PlayerPrefs.path = prefs ?? Path.GetTempFileName();
		// A fixed seed makes the game's random draws repeat from run to run.
		UnityEngine.Random.InitState(1);
		Engine.build = Scenes.Build;
		Engine.Load(level);
		Engine.Frame();
	}

	// from the title through the gun screen into the battle of the map
	public static void Battle(string prefs = null, int map = 0)
	{
		Start(0, prefs);
		Tap(500, 300);
		if (map == 1)
			Tap("senb");
		Tap("\"PLAY\"");
		Tap("\"PLAY\"");
		Frames(10);
	}

	public static NpcController Npc(string name) => GameObject.Find(name).GetComponent<NpcController>();

	public static Transform Eye => GameObject.Find("Camera").transform;

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	public static void Tap(float x, float y)
	{
		Engine.Down(0, x, y);
		Engine.Frame();
		Engine.Up(0);
		Engine.Frame();
	}

	// taps the middle of what the last frame drew
	public static void Tap(string what)
	{
		// Throws if the last frame drew nothing by that name.
		Rect r = Find(what).Value.rect;
		Tap(r.x + r.width / 2, r.y + r.height / 2);
	}

	/// <summary>
	/// The cast to nullable lets FirstOrDefault give null, not an empty Drawn, when nothing
	/// matches.
	/// </summary>
	public static Drawn? Find(string what) => GUI.drawn.Cast<Drawn?>().FirstOrDefault(d => d.Value.what == what);

	public static bool Drew(string what) => Find(what) != null;

	public static bool Heard(string sound) => Engine.log.Contains("sound " + sound);
}
