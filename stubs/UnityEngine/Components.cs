// Stand-in for the Unity engine: cameras, animators, particles, lines, sounds and the
// resources they load from src/Assets/Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// a perspective camera over the whole screen, 60 degrees high
	public class Camera : Behaviour
	{
		static float tan = (float)Math.Tan(Math.PI / 6);

		// the camera's direction through a screen point, in pixels from the bottom left, at depth 1
		Vector3 Through(Vector3 p) => new Vector3((p.x * 2 / Screen.width - 1) * tan * Screen.width / Screen.height, (p.y * 2 / Screen.height - 1) * tan, 1);

		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * Through(position));

		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * (Through(position) * position.z);

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / p.z / tan / Screen.width * Screen.height + 1) * Screen.width / 2, (p.y / p.z / tan + 1) * Screen.height / 2, p.z);
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) => name == state;
	}

	public class Animator : Behaviour
	{
		// the length in seconds of each state; a state not named here lasts a second
		public Dictionary<string, float> lengths = new Dictionary<string, float>();
		string state;
		float time;

		// switches to the state; the state already playing goes on
		public void Play(string stateName)
		{
			if (stateName == state)
				return;
			state = stateName;
			time = 0;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			float length = state != null && lengths.ContainsKey(state) ? lengths[state] : 1;
			return new AnimatorStateInfo { state = state, normalizedTime = time / length };
		}

		internal void Tick() { time += Time.deltaTime; }
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		float left;

		public bool isPlaying => left > 0;

		public void Play()
		{
			if (!isPlaying)
				left = duration;
		}

		public void Stop() { left = 0; }

		internal void Tick() { left -= Time.deltaTime; }
	}

	// its points only: nothing here draws the line
	public class LineRenderer : Component
	{
		public Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class AudioClip : Object { }

	public class Texture2D : Object
	{
		public int width, height;
	}

	public class Font : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() { Engine.log.Add("sound " + clip.name); }
	}

	public static class Resources
	{
		// the folder src/Assets/Resources, looked for above the working folder and above the program
		public static string path = Look(Directory.GetCurrentDirectory()) ?? Look(AppContext.BaseDirectory);
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		static string Look(string dir)
		{
			for (; dir != null; dir = Path.GetDirectoryName(dir))
				if (Directory.Exists(Path.Combine(dir, "src", "Assets", "Resources")))
					return Path.Combine(dir, "src", "Assets", "Resources");
			return null;
		}

		// a texture from name.png, or else a clip from name.wav
		public static Object Load(string name) =>
			File.Exists(Path.Combine(path, name + ".png")) ? Load(name, typeof(Texture2D)) : Load(name, typeof(AudioClip));

		public static Object Load(string name, Type systemTypeInstance)
		{
			bool clip = systemTypeInstance == typeof(AudioClip);
			string file = Path.Combine(path, name + (clip ? ".wav" : ".png"));
			if (loaded.TryGetValue(file, out Object o))
				return o;
			if (!File.Exists(file))
				return null;
			if (clip)
				o = new AudioClip { name = name };
			else
			{
				byte[] png = File.ReadAllBytes(file);
				o = new Texture2D { name = name, width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23] };
			}
			loaded[file] = o;
			return o;
		}
	}
}
