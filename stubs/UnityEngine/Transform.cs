// Plain stand-in for the Unity engine's Transform: the parent/child hierarchy with local and world
// position, rotation and scale.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Keeps a parent/child tree in which only local position, rotation and scale are stored, and
	/// works out world values on each read by recursing up through parentT.
	/// </summary>
	public class Transform : Component {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero, scale = Vector3.one;
		Quaternion localRot = Quaternion.identity;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// This stub multiplies the parent's lossy scale by the local scale axis by axis and
		/// ignores rotation, whereas Unity derives lossyScale from the world matrix, so results
		/// differ under a rotated parent with non-uniform scale.
		/// </summary>
		public Vector3 lossyScale { get { return parentT == null ? scale : Vector3.Scale(parentT.lossyScale, scale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public void SetParent (Transform p) { SetParent(p, true); }
		public void SetParent (Transform p, bool worldPositionStays) {
			Vector3 pos = position, s = lossyScale;
			Quaternion rot = rotation;
			var before = gameObject.Subtree().Where(g => g.activeInHierarchy).ToList();
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				scale = Vector3.Scale(s, Inverse(ps));
			}
			Host.ActivationChanged(gameObject, before);
		}

		// "a/b" walks down by names
		public Transform Find (string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		internal static bool PathMatches (Transform t, string path) {
			string[] parts = path.TrimStart('/').Split('/');
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parentT)
				if (t == null || t.name != parts[i]) return false;
			return !path.StartsWith("/") || t == null;
		}

		public Vector3 TransformPoint (Vector3 p) {
			Vector3 w = localPos + localRot * Vector3.Scale(scale, p);
			return parentT == null ? w : parentT.TransformPoint(w);
		}
		public Vector3 InverseTransformPoint (Vector3 w) {
			if (parentT != null) w = parentT.InverseTransformPoint(w);
			Vector3 p = Quaternion.Inverse(localRot) * (w - localPos);
			return Vector3.Scale(p, Inverse(scale));
		}
		// as the engine does, a zero scale inverts to zero rather than infinity
		static Vector3 Inverse (Vector3 v) {
			return new Vector3(v.x == 0 ? 0 : 1 / v.x, v.y == 0 ? 0 : 1 / v.y, v.z == 0 ? 0 : 1 / v.z);
		}
		public void Rotate (float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }
		// the old form: a world axis through this position, the angle in radians
		public void RotateAround (Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }
	}
}
