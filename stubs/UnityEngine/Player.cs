// Stand-in for the Unity engine: the player's loop, input, screen, time, saved preferences and
// levels. The host (example/) builds each level's objects through Engine.build and calls Frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();
		internal static bool escape;

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 576;
	}

	public static class Time
	{
		public static float deltaTime = 1 / 60f;
	}

	// kept in a file, one "key=value" a line
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Read()
		{
			if (prefs == null)
				prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			return prefs;
		}

		public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Read()[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		// the level is loaded at the end of this frame
		public static void LoadLevel(int index) { Engine.next = index; }

		public static void Quit()
		{
			Engine.quit = true;
			Engine.log.Add("quit");
		}
	}

	public static class Engine
	{
		// every object of the level, in the order they were made
		public static List<GameObject> scene = new List<GameObject>();
		// the sounds played ("sound NAME"), the levels loaded ("level N") and the quit, as they happen
		public static List<string> log = new List<string>();
		// makes the objects of level n
		public static Action<int> build;
		public static bool quit;
		internal static int next = -1;

		public static void Load(int level)
		{
			scene.Clear();
			log.Add("level " + level);
			build(level);
		}

		static void Call(MonoBehaviour b, string method) =>
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);

		static IEnumerable<T> Live<T>() where T : Component =>
			scene.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>().ToArray());

		// Start for each new behaviour, then every Update, the animations' and particles' time,
		// then every OnGUI; touches that began or moved stay down, those that ended lift
		public static void Frame()
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.isActiveAndEnabled)
					Call(b, "Update");
			foreach (Animator a in Live<Animator>())
				a.Tick();
			foreach (ParticleSystem p in Live<ParticleSystem>())
				p.Tick();
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.isActiveAndEnabled)
				{
					GUI.color = Color.white;
					GUI.angle = 0;
					Call(b, "OnGUI");
				}
			Input.touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < Input.touches.Count; i++)
				Input.touches[i] = new Touch { fingerId = Input.touches[i].fingerId, position = Input.touches[i].position, phase = TouchPhase.Stationary };
			Input.escape = false;
			if (next >= 0)
			{
				int level = next;
				next = -1;
				Load(level);
			}
		}

		// fingers and the back key for the next frame; points in pixels from the top left
		public static void Down(int finger, float x, float y) { Input.touches.Add(new Touch { fingerId = finger, position = new Vector2(x, Screen.height - y), phase = TouchPhase.Began }); }

		public static void Move(int finger, float x, float y) { Set(finger, new Vector2(x, Screen.height - y), TouchPhase.Moved); }

		public static void Up(int finger) { Set(finger, null, TouchPhase.Ended); }

		public static void Escape() { Input.escape = true; }

		static void Set(int finger, Vector2? position, TouchPhase phase)
		{
			int i = Input.touches.FindIndex(t => t.fingerId == finger);
			if (i >= 0)
				Input.touches[i] = new Touch { fingerId = finger, position = position ?? Input.touches[i].position, phase = phase };
		}
	}
}
