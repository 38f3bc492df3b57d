// A stand-in for the Unity engine: input, time, levels, log, animator and sound, fed and read by the host; not Unity.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// PlayClipAtPoint ignores the position in this stub, unlike Unity, which plays the clip from a
	/// temporary source placed there.
	/// </summary>
	public enum KeyCode { S, Space, Escape }

	// what the host holds in this frame and in the one before
	public static class Input {
		internal static HashSet<string> now = new HashSet<string> (), before = new HashSet<string> ();
		internal static float axis;

		public static float GetAxis (string name) { return name == "Horizontal" ? axis : 0; }
		public static bool GetButton (string name) { return now.Contains (name); }
		public static bool GetButtonDown (string name) { return now.Contains (name) && !before.Contains (name); }
		public static bool GetKeyDown (KeyCode key) { return GetButtonDown (key.ToString ()); }
		public static bool GetKey (KeyCode key) { return GetButton (key.ToString ()); }
	}

	public static class Time {
		public static float time;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
	}

	public static class Application {
		public static int loadedLevel;
		internal static int? next;

		// at the end of the frame
		public static void LoadLevel (int level) { next = level; }
		public static void Quit () { Host.quit = true; }
	}

	public static class Debug {
		public static void LogError (object message) { System.Console.Error.WriteLine (message); }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { return bools.GetValueOrDefault (name); }
		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) { return floats.GetValueOrDefault (name); }
	}

	public class AudioClip : Object {
	}

	// what is played is kept in Host.sounds
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play () { Host.sounds.Add (clip); }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Host.sounds.Add (clip); }
	}
}
