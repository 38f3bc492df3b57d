// A stand-in for the Unity engine: screen, camera, canvases and the immediate GUI, whose draws are recorded for the host; no rendering; not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Screen {
		/// <summary>
		/// Fixed at 1024 by 768 and writable here; in Unity these read-only properties give the
		/// current window size.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		readonly int width;
		readonly Color[] pixels;
		public Texture2D (int width, int height) { this.width = width; pixels = new Color[width * height]; }
		public void SetPixel (int x, int y, Color c) { pixels[y * width + x] = c; }
		public Color GetPixel (int x, int y) { return pixels[y * width + x]; }
		/// <summary>
		/// Empty here, since pixels are read straight from the array; in Unity Apply uploads the
		/// changes to the GPU.
		/// </summary>
		public void Apply () { }
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState ();
	}

	// each draw on screen: group offsets added, clipped to its groups
	public record Draw (Rect rect, string text, Texture texture, GUIStyle style);

	public static class GUI {
		static readonly Stack<(Rect at, Rect clip)> groups = new Stack<(Rect, Rect)> ();

		static (Rect at, Rect clip) top { get { return groups.Count > 0 ? groups.Peek () : (new Rect (), new Rect (0, 0, Screen.width, Screen.height)); } }

		static Rect OnScreen (Rect r) { return new Rect (top.at.x + r.x, top.at.y + r.y, r.width, r.height); }

		static Draw Add (Rect r, string text, Texture texture, GUIStyle style) {
			var d = new Draw (OnScreen (r).Clip (top.clip), text, texture, style);
			Host.draws.Add (d);
			return d;
		}

		public static void BeginGroup (Rect r) { groups.Push ((OnScreen (r), OnScreen (r).Clip (top.clip))); }
		public static void EndGroup () { groups.Pop (); }
		public static void Box (Rect r, Texture image) { Add (r, null, image, null); }
		public static void Box (Rect r, Texture image, GUIStyle style) { Add (r, null, image, style); }
		public static void Label (Rect r, string text) { Add (r, text, null, null); }

		// true when the host's click of this frame falls inside it
		public static bool Button (Rect r, string text) {
			var d = Add (r, text, null, null);
			return Host.click is Vector2 c && d.rect.Contains (c);
		}
	}

	// orthographic, with Screen's aspect
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main { get { return GameObject.FindGameObjectsWithTag ("MainCamera").FirstOrDefault ()?.GetComponent<Camera> (); } }

		Vector3 extent { get { return new Vector3 (orthographicSize * 2 * Screen.width / Screen.height, orthographicSize * 2, 1); } }

		public Vector3 WorldToViewportPoint (Vector3 p) {
			var d = p - transform.position;
			return new Vector3 (d.x / extent.x + 0.5f, d.y / extent.y + 0.5f, d.z);
		}

		public Vector3 ViewportToWorldPoint (Vector3 v) {
			return transform.position + new Vector3 ((v.x - 0.5f) * extent.x, (v.y - 0.5f) * extent.y, v.z);
		}
	}

	public class Canvas : Behaviour {
	}
}

namespace UnityEngine.UI {
	public class Button : Behaviour {
	}
}
