// Stand-in for the Unity engine, not Unity itself: 2D physics with axis-aligned boxes, as the scripts use it.
using System;
using System.Linq;

namespace UnityEngine {

	public abstract class Collider2D : Component {

		public bool enabled = true;

		internal abstract Vector2 extents { get; }

		internal bool Contains(Vector2 point) {
			Vector2 d = point - (Vector2)transform.position;
			return Mathf.Abs(d.x) <= extents.x && Mathf.Abs(d.y) <= extents.y;
		}

		// point: the middle of the overlap
		internal bool Touches(Collider2D other, out Vector2 point) {

			Vector2 a = transform.position, b = other.transform.position;
			Vector2 ea = extents, eb = other.extents;

			point = new Vector2(
				(Mathf.Max(a.x - ea.x, b.x - eb.x) + Mathf.Min(a.x + ea.x, b.x + eb.x)) / 2,
				(Mathf.Max(a.y - ea.y, b.y - eb.y) + Mathf.Min(a.y + ea.y, b.y + eb.y)) / 2);

			return Mathf.Abs(a.x - b.x) < ea.x + eb.x && Mathf.Abs(a.y - b.y) < ea.y + eb.y;
		}
	}

	public class BoxCollider2D : Collider2D {

		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 extents { get { return size / 2; } }
	}

	public class Rigidbody2D : Component {

		public float rotation;
		public float mass = 1;
		public float drag;
		public Vector2 velocity;

		private Vector2 force;

		public Vector2 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector2 force) {
			this.force += force;
		}

		internal void Simulate(float dt) {

			velocity 	+= force / mass * dt;
			velocity 	*= Mathf.Max(0, 1 - drag * dt);
			position 	+= velocity * dt;
			force 		= Vector2.zero;
		}
	}

	public struct ContactPoint2D {
		public Vector2 point;
	}

	public class Collision2D {

		public Collider2D collider { get; private set; }
		public ContactPoint2D[] contacts { get; private set; }

		internal Collision2D(Collider2D other, Vector2 point) {
			collider = other;
			contacts = new[] { new ContactPoint2D { point = point } };
		}
	}

	public static class Physics2D {

		internal static bool[,] ignored = new bool[32, 32];

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask) {
			return Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.Contains(point));
		}
	}

	public struct LayerMask {

		public static int NameToLayer(string layerName) {
			return Array.IndexOf(Engine.layers, layerName);
		}

		public static int GetMask(params string[] layerNames) {

			int mask = 0;
			foreach(string layerName in layerNames) {
				int layer = NameToLayer(layerName);
				if(layer >= 0) {
					mask |= 1 << layer;
				}
			}
			return mask;
		}
	}
}
