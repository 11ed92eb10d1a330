// Stand-in for the Unity engine: Mathf (only the members the game's scripts call).
using System;

namespace UnityEngine {

	public static class Mathf {

		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Min (float a, float b) { return a < b ? a : b; }
		public static int Min (int a, int b) { return a < b ? a : b; }
		public static float Max (float a, float b) { return a > b ? a : b; }
		public static int Max (int a, int b) { return a > b ? a : b; }

		public static float Clamp (float value, float min, float max) {
			if (value < min) {
				return min;
			}
			if (value > max) {
				return max;
			}
			return value;
		}

		public static float Clamp01 (float value) {
			return Clamp(value, 0f, 1f);
		}

		// t is clamped to 0..1.
		public static float Lerp (float from, float to, float t) {
			return from + (to - from) * Clamp01(t);
		}

		public static float Sqrt (float f) { return (float)Math.Sqrt(f); }
		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
		// Halves go to the even neighbour, as in Unity.
		public static int RoundToInt (float f) { return (int)Math.Round(f); }
	}
}
