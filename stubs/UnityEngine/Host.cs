// A stand-in for the Unity engine: the hooks of its host, which builds the scenes, holds the input and runs the frames; not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Host {
		public static readonly List<GameObject> scene = new List<GameObject> ();
		public static readonly List<AudioClip> sounds = new List<AudioClip> ();
		public static readonly List<Draw> draws = new List<Draw> ();
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		public static System.Action<int> build;   // makes a level's scene
		public static System.Action contacts;     // after the bodies' fixed step
		public static Vector2? click;              // on screen, for this frame
		public static bool quit;

		// a prefab: an object that stays out of the scene
		public static GameObject Prefab (GameObject g) {
			scene.Remove (g);
			return g;
		}

		public static void Start (int level) {
			Time.time = 0;
			Time.timeScale = 1;
			Input.now.Clear ();
			sounds.Clear ();
			quit = false;
			Load (level);
		}

		static void Load (int level) {
			foreach (var g in scene)
				g.gone = true;
			scene.Clear ();
			doomed.Clear ();
			Application.next = null;
			Application.loadedLevel = level;
			build (level);
		}

		// one frame, holding these keys or buttons and the axis
		public static void Frame (float axis = 0, params string[] held) {
			Input.before = Input.now;
			Input.now = new HashSet<string> (held);
			Input.axis = axis;
			draws.Clear ();
			Each ("Awake", b => !b.awake && (b.awake = true));
			Each ("Start", b => !b.started && (b.started = true));
			if (Time.timeScale > 0) {
				Each ("FixedUpdate");
				foreach (var body in scene.Select (g => g.GetComponent<Rigidbody2D> ()).Where (r => r != null))
					body.Step (Time.fixedDeltaTime);
				contacts?.Invoke ();
			}
			Each ("Update");
			Each ("OnGUI");
			foreach (var g in doomed.SelectMany (d => d.transform.Tree ()).ToList ()) {
				g.gone = true;
				scene.Remove (g);
			}
			doomed.Clear ();
			click = null;
			Time.time += Time.deltaTime;
			if (Application.next is int level)
				Load (level);
		}

		static void Each (string method, System.Func<MonoBehaviour, bool> when = null) {
			foreach (var b in scene.ToList ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ())
				if (b.enabled && (when == null || when (b)))
					b.Call (method, null);
		}
	}
}
