// A stand-in for the Unity engine: vectors, rotation, colours, rects and random numbers; not Unity.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public Vector2 normalized {
			get {
				var l = (float)System.Math.Sqrt (x * x + y * y);
				return l == 0 ? new Vector2 (0, 0) : new Vector2 (x / l, y / l);
			}
		}
		public static Vector2 operator * (Vector2 v, float f) { return new Vector2 (v.x * f, v.y * f); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 zero = new Vector3 (0, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		// eases toward target: the part of the way that smoothTime allows in Time.deltaTime
		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime) {
			// Unlike Unity's damped spring, the incoming velocity is ignored and only written
			// back; a deltaTime equal to smoothTime covers about 63% of the gap.
			var part = 1 - (float)System.Math.Exp (-Time.deltaTime / smoothTime);
			var d = target - current;
			var step = new Vector3 (d.x * part, d.y * part, d.z * part);
			velocity = new Vector3 (step.x / Time.deltaTime, step.y / Time.deltaTime, step.z / Time.deltaTime);
			return current + step;
		}
	}

	public struct Quaternion {
		/// <summary>
		/// Keeps the Euler angles as given; Unity's Quaternion holds x, y, z and w instead.
		/// </summary>
		public Vector3 euler;
		public static Quaternion Euler (Vector3 angles) { return new Quaternion { euler = angles }; }
	}

	public static class Mathf {
		public static float Abs (float f) { return System.Math.Abs (f); }
	}

	public static class Random {
		static System.Random r = new System.Random ();
		public static void InitState (int seed) { r = new System.Random (seed); }
		// min included, max excluded
		public static int Range (int min, int max) { return r.Next (min, max); }
	}

	public record struct Color (float r, float g, float b, float a) {
		public static Color green { get { return new Color (0, 1, 0, 1); } }
		public static Color yellow { get { return new Color (1, 1, 0, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
	}

	public record struct Rect (float x, float y, float width, float height) {
		internal bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }

		internal Rect Clip (Rect c) {
			float l = System.Math.Max (x, c.x), t = System.Math.Max (y, c.y);
			return new Rect (l, t, System.Math.Max (0, System.Math.Min (x + width, c.x + c.width) - l), System.Math.Max (0, System.Math.Min (y + height, c.y + c.height) - t));
		}
	}
}
