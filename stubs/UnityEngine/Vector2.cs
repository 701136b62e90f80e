// Plain stand-in for the engine's 2D and 4D vector value types.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public override string ToString () => $"({x:F1}, {y:F1})";
	}

	public struct Vector4 {
		public float x, y, z, w;

		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1}, {w:F1})";
	}
}
