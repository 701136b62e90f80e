// Plain stand-in for the Unity engine's physics: rigidbodies moved by gravity and drag each frame,
// colliders as world-space boxes, trigger messages when a rigidbody's collider enters another one.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Physics {
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Step (float dt) {
			Collider[] colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) {
				Transform t = rb.transform;
				Vector3 start = t.position;
				if (!rb.isKinematic) {
					if (rb.useGravity) rb.velocity += gravity * dt;
					rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
					t.position += rb.velocity * dt;
				}
				Vector3 move = t.position - start;
				foreach (Collider mine in rb.GetComponents<Collider>().Where(c => c.enabled)) {
					// the box swept over this frame's move, so a fast body does not skip a thin one
					Bounds b = mine.bounds;
					Vector3 lo = b.min, hi = b.max;
					var swept = new Bounds((lo + hi - move) * 0.5f, hi - lo + new Vector3(Mathf.Abs(move.x), Mathf.Abs(move.y), Mathf.Abs(move.z)));
					foreach (Collider other in colliders.Where(o => o.gameObject != rb.gameObject && o.bounds.Intersects(swept))
							.OrderBy(o => (o.bounds.center - start).sqrMagnitude)) {
						var pair = mine.GetInstanceID() < other.GetInstanceID() ? (mine, other) : (other, mine);
						if (!now.Add(pair) || touching.Contains(pair)) continue;
						// Both objects get OnTriggerEnter whether or not either collider is a
						// trigger, and bodies are never pushed apart. Unity sends it only when at
						// least one is a trigger, and otherwise resolves the contact and sends
						// OnCollisionEnter. No OnTriggerStay or OnTriggerExit is sent here.
						other.gameObject.SendMessage("OnTriggerEnter", mine, SendMessageOptions.DontRequireReceiver);
						mine.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			touching = now;
		}

		// a click sends OnMouseDown to the nearest collider under the mouse
		internal static void MouseDown () {
			Camera cam = Camera.main;
			if (cam == null) return;
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			Collider best = null;
			float nearest = float.MaxValue;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.enabled && c.Raycast(ray, out RaycastHit hit, nearest)) { best = c; nearest = hit.distance; }
			if (best != null) best.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public float drag { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public bool freezeRotation { get; set; }
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// the ray against the world box, slab by slab
		public bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			Bounds b = bounds;
			float near = 0f, far = maxDistance;
			Vector3 normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(b.min, i), hi = Axis(b.max, i);
				if (Mathf.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
				float t0 = ((d > 0 ? lo : hi) - o) / d, t1 = ((d > 0 ? hi : lo) - o) / d;
				if (t0 > near) {
					near = t0;
					normal = i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward;
					if (d > 0) normal = -normal;
				}
				far = Mathf.Min(far, t1);
				if (near > far) return false;
			}
			hit = new RaycastHit { point = ray.GetPoint(near), normal = normal, distance = near, collider = this };
			return true;
		}
		static float Axis (Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds {
			get {
				Vector3 h = size * 0.5f, lo = Vector3.one * float.MaxValue, hi = Vector3.one * float.MinValue;
				for (int i = 0; i < 8; i++) {
					Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
					lo = new Vector3(Mathf.Min(lo.x, p.x), Mathf.Min(lo.y, p.y), Mathf.Min(lo.z, p.z));
					hi = new Vector3(Mathf.Max(hi.x, p.x), Mathf.Max(hi.y, p.y), Mathf.Max(hi.z, p.z));
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
			}
		}
	}

	public class Collider2D : Behaviour { }
}
