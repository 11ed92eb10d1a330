// Stand-in for the Unity engine: Mathf (only the members the game's scripts call).
using System;

namespace UnityEngine {

	public static class Mathf {

		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;
		public const float Epsilon = float.Epsilon;

		public static float Abs (float f) { return Math.Abs(f); }
		public static int Abs (int value) { return Math.Abs(value); }

		public static float Min (float a, float b) { return a < b ? a : b; }
		public static int Min (int a, int b) { return a < b ? a : b; }
		public static float Max (float a, float b) { return a > b ? a : b; }
		public static int Max (int a, int b) { return a > b ? a : b; }

		// An empty list gives 0.
		public static float Min (params float[] values) {
			if (values.Length == 0) {
				return 0f;
			}
			float m = values[0];
			for (int i = 1; i < values.Length; i++) {
				if (values[i] < m) {
					m = values[i];
				}
			}
			return m;
		}

		// An empty list gives 0.
		public static float Max (params float[] values) {
			if (values.Length == 0) {
				return 0f;
			}
			float m = values[0];
			for (int i = 1; i < values.Length; i++) {
				if (values[i] > m) {
					m = values[i];
				}
			}
			return m;
		}

		public static float Clamp (float value, float min, float max) {
			if (value < min) {
				return min;
			}
			if (value > max) {
				return max;
			}
			return value;
		}

		public static int Clamp (int value, int min, int max) {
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

		// Like Lerp, but in degrees and the short way round.
		public static float LerpAngle (float a, float b, float t) {
			float delta = Repeat(b - a, 360f);
			if (delta > 180f) {
				delta -= 360f;
			}
			return a + delta * Clamp01(t);
		}

		public static float MoveTowards (float current, float target, float maxDelta) {
			if (Math.Abs(target - current) <= maxDelta) {
				return target;
			}
			return current + Sign(target - current) * maxDelta;
		}

		// Wraps t into 0..length.
		public static float Repeat (float t, float length) {
			return t - (float)Math.Floor(t / length) * length;
		}

		public static float Sqrt (float f) { return (float)Math.Sqrt(f); }
		public static float Pow (float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sin (float f) { return (float)Math.Sin(f); }
		public static float Cos (float f) { return (float)Math.Cos(f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2(y, x); }

		public static float Floor (float f) { return (float)Math.Floor(f); }
		public static float Ceil (float f) { return (float)Math.Ceiling(f); }
		// Halves go to the even neighbour, as in Unity.
		public static float Round (float f) { return (float)Math.Round(f); }
		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt (float f) { return (int)Math.Round(f); }

		// 1 for zero and positive values, -1 for negative ones.
		public static float Sign (float f) { return f >= 0f ? 1f : -1f; }

		public static bool Approximately (float a, float b) {
			return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
		}
	}
}
