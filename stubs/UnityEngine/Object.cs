// A stand-in for the Unity engine: objects, components and the scene's tree; not Unity.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool gone;

		// true while it exists and is not destroyed
		public static implicit operator bool (Object o) {
			return o != null && !(o is Component c ? c.gameObject : o).gone;
		}

		// a live copy of the original's GameObject, at that position
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var from = original is Component c ? c.gameObject : (GameObject)original;
			var copy = new GameObject (from.name + "(Clone)") { tag = from.tag, layer = from.layer };
			copy.transform.localScale = from.transform.localScale;
			copy.transform.position = position;
			// Copies only this object's own components, not its children, which Unity's
			// Instantiate also clones.
			foreach (var k in from.components.Where (k => !(k is Transform)))
				copy.Add ((Component)k.MemberwiseClone ());
			return original is Component ? copy.components.First (k => k.GetType () == original.GetType ()) : copy;
		}

		// the object leaves the scene at the end of the frame
		public static void Destroy (GameObject o) {
			Host.doomed.Add (o);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		// calls the message method, public or private, if the script has it
		internal void Call (string method, object value) {
			var m = GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null)
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = Add (new Transform ());
			Host.scene.Add (this);
		}

		internal T Add<T> (T c) where T : Component {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component, new() { return Add (new T ()); }

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		public T GetComponentInParent<T> () where T : Component {
			return GetComponent<T> () ?? transform.parent?.gameObject.GetComponentInParent<T> ();
		}

		public void SendMessage (string method, object value = null) {
			// A message that no script handles is dropped silently; Unity by default logs an error
			// for a missing receiver.
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ())
				b.Call (method, value);
		}

		public static GameObject Find (string name) { return Host.scene.FirstOrDefault (g => g.name == name); }

		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.scene.Where (g => g.tag == tag).ToArray (); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform> ();

		// in the world: the parent's position plus the local offset scaled by the parent's localScale
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + Scale (localPosition, parent.localScale, false); }
			set { localPosition = parent == null ? value : Scale (value - parent.position, parent.localScale, true); }
		}

		static Vector3 Scale (Vector3 v, Vector3 s, bool undo) {
			return undo ? new Vector3 (v.x / s.x, v.y / s.y, v.z / s.z) : new Vector3 (v.x * s.x, v.y * s.y, v.z * s.z);
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		public void SetParent (Transform p) {
			// Keeps localPosition, so the world position moves with the new parent; Unity's
			// SetParent keeps the world position by default.
			parent = p;
			p.children.Add (this);
		}

		public Transform FindChild (string name) { return children.FirstOrDefault (c => c.gameObject.name == name); }

		internal IEnumerable<GameObject> Tree () {
			return children.SelectMany (c => c.Tree ()).Prepend (gameObject);
		}
	}
}
