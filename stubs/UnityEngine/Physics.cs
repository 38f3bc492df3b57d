// A stand-in for the Unity engine: bodies that move by their velocity, boxes and contacts the host sends; no collision detection, no gravity; not Unity.
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		internal Vector2 force;
		public Vector2 position { get { return transform.position; } set { transform.position = value; } }

		// mass 1: applied to the velocity at the next fixed step
		public void AddForce (Vector2 f) { force = new Vector2 (force.x + f.x, force.y + f.y); }

		internal void Step (float dt) {
			velocity = new Vector2 (velocity.x + force.x * dt, velocity.y + force.y * dt);
			force = new Vector2 (0, 0);
			transform.position = transform.position + velocity * dt;
		}
	}

	// a box of a size around its object
	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2 (1, 1);
		public bool isTrigger;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int (LayerMask m) { return m.value; }
		public static implicit operator LayerMask (int v) { return new LayerMask { value = v }; }
	}

	public static class Physics2D {
		// a scene collider on a layer in the mask that the circle touches, else null
		public static Collider2D OverlapCircle (Vector2 point, float radius, LayerMask mask) {
			return Host.scene.Where (g => (mask & (1 << g.layer)) != 0).Select (g => g.GetComponent<Collider2D> ()).FirstOrDefault (c => {
				if (c == null)
					return false;
				Vector2 at = c.transform.position;
				float dx = System.Math.Max (System.Math.Abs (point.x - at.x) - c.size.x / 2, 0), dy = System.Math.Max (System.Math.Abs (point.y - at.y) - c.size.y / 2, 0);
				return dx * dx + dy * dy <= radius * radius;
			});
		}
	}
}
