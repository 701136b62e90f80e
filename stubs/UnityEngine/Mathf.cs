// Plain stand-in for the engine's float maths helpers and random numbers.
using System;

namespace UnityEngine {
	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs (float f) => Math.Abs(f);
		public static float Sin (float f) => (float)Math.Sin(f);
		public static float Floor (float f) => (float)Math.Floor(f);
		public static int Abs (int i) => Math.Abs(i);
		public static float Min (float a, float b) => a < b ? a : b;
		public static int Min (int a, int b) => a < b ? a : b;
		public static float Max (float a, float b) => a > b ? a : b;
		public static int Max (int a, int b) => a > b ? a : b;
		public static float Sign (float f) => f >= 0f ? 1f : -1f;
		public static float Clamp (float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01 (float v) => Clamp(v, 0f, 1f);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float MoveTowards (float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
	}

	// Range(int, int) leaves out the upper bound; Range(float, float) may return it.
	public static class Random {
		static System.Random rng = new System.Random();

		/// <summary>
		/// A seed gives System.Random's sequence here, not the numbers Unity's own generator gives
		/// for the same seed.
		/// </summary>
		public static void InitState (int seed) { rng = new System.Random(seed); }
		public static int Range (int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range (float min, float max) => min + (max - min) * (float)rng.NextDouble();
	}
}
