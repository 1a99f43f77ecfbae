// The host's part of the Unity player: starts the game at level 0, runs a frame at 60 a second
// of game time for each command typed, and prints the sounds, the levels loaded, the quit and,
// on "screen", what the last frame drew.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static int shown;

	static void Frame()
	{
		Engine.Frame();
		for (; shown < Engine.log.Count; shown++)
			Console.WriteLine(Engine.log[shown]);
	}

	static void Screen()
	{
		foreach (Drawn d in GUI.drawn)
			Console.WriteLine(d);
		if (NpcController.camera == null || GameObject.Find("Camera") == null)
			return;
		// what the active camera sees of each character: its body, its head and how far it is
		Camera eye = NpcController.camera.isActiveAndEnabled ? NpcController.camera : NpcController.camera1;
		foreach (GameObject o in Engine.scene)
		{
			Vector3 body = eye.WorldToScreenPoint(o.transform.position + new Vector3(0, 1, 0));
			Vector3 head = eye.WorldToScreenPoint(o.transform.position + new Vector3(0, 2.3f, 0));
			NpcController npc = o.GetComponent<NpcController>();
			if (npc != null && body.z > 0 && body.x >= 0 && body.x < UnityEngine.Screen.width && body.y >= 0 && body.y < UnityEngine.Screen.height)
				Console.WriteLine($"{o.name} body {body.x:0},{UnityEngine.Screen.height - body.y:0} head {head.x:0},{UnityEngine.Screen.height - head.y:0} distance {(o.transform.position - eye.transform.position).magnitude:0.0}" + (npc.npcarry[0].life < 0 ? " dead" : ""));
		}
	}

	static void Main()
	{
		Engine.build = Scenes.Build;
		Engine.Load(0);
		Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float[] n = Array.ConvertAll(w, s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0);
			if (w.Length == 0)
				continue;
			if (w[0] == "tap" && w.Length == 3)
			{
				int finger = 0;
				for (int i = 0; i < Input.touchCount; i++)
					finger = Math.Max(finger, Input.GetTouch(i).fingerId + 1);
				Engine.Down(finger, n[1], n[2]);
				Frame();
				Engine.Up(finger);
				Frame();
			}
			else if (w[0] == "down" && w.Length == 4)
			{
				Engine.Down((int)n[1], n[2], n[3]);
				Frame();
			}
			else if (w[0] == "move" && w.Length == 4)
			{
				Engine.Move((int)n[1], n[2], n[3]);
				Frame();
			}
			else if (w[0] == "up" && w.Length == 2)
			{
				Engine.Up((int)n[1]);
				Frame();
			}
			else if (w[0] == "escape")
			{
				Engine.Escape();
				Frame();
			}
			else if (w[0] == "wait" && w.Length == 2)
				for (int i = 0; i < n[1]; i++)
					Frame();
			else if (w[0] == "screen")
				Screen();
			else if (w[0] == "quit")
				break;
			else
				Console.WriteLine("commands: tap X Y, down F X Y, move F X Y, up F, escape, wait N, screen, quit");
		}
	}
}
