// Stand-in for the Unity engine: Vector3 (only the members the game's scripts call).
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) {
			this.x = x;
			this.y = y;
			this.z = 0f;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }


		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		// Vectors too short to normalise safely come back as zero.
		public Vector3 normalized {
			get {
				float m = magnitude;
				if (m > 1e-5f) {
					return new Vector3(x / m, y / m, z / m);
				}
				return zero;
			}
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a) {
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator * (float d, Vector3 a) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		// Approximate, as in Unity: equal when the squared distance is below 1e-9.
		public static bool operator == (Vector3 a, Vector3 b) {
			return (a - b).sqrMagnitude < 1e-9f;
		}

		public static bool operator != (Vector3 a, Vector3 b) {
			return !(a == b);
		}

		// Exact, so that it agrees with GetHashCode.
		public override bool Equals (object other) {
			if (!(other is Vector3)) {
				return false;
			}
			Vector3 v = (Vector3)other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		public override int GetHashCode () {
			return HashCode.Combine(x, y, z);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Scale (Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}



		// Turns current's direction towards target's by at most maxRadiansDelta and moves its length
		// towards target's by at most maxMagnitudeDelta.
		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			float currentMag = current.magnitude;
			float targetMag = target.magnitude;
			if (currentMag < 1e-5f || targetMag < 1e-5f) {
				Vector3 delta = target - current;
				float dist = delta.magnitude;
				return dist <= maxMagnitudeDelta || dist == 0f ? target : current + delta / dist * maxMagnitudeDelta;
			}

			Vector3 from = current / currentMag;
			Vector3 to = target / targetMag;
			float cos = Mathf.Clamp(Dot(from, to), -1f, 1f);
			float angle = (float)Math.Acos(cos);

			Vector3 dir;
			if (angle <= maxRadiansDelta || angle < 1e-6f) {
				dir = to;
			} else {
				// Unit vector perpendicular to from, in the plane of from and to.
				Vector3 perp = to - from * cos;
				if (perp.sqrMagnitude < 1e-10f) {
					// Opposite directions: any perpendicular will do.
					perp = Cross(from, up);
					if (perp.sqrMagnitude < 1e-10f) {
						perp = Cross(from, right);
					}
				}
				perp = perp.normalized;
				float step = Math.Max(maxRadiansDelta, 0f);
				dir = from * (float)Math.Cos(step) + perp * (float)Math.Sin(step);
			}

			float mag = Math.Abs(targetMag - currentMag) <= maxMagnitudeDelta ? targetMag : currentMag + Math.Sign(targetMag - currentMag) * maxMagnitudeDelta;
			return dir.normalized * mag;
		}

		public override string ToString () {
			return "(" + Format1(x) + ", " + Format1(y) + ", " + Format1(z) + ")";
		}

		// One decimal, invariant culture; values that round to zero print as "0.0", never "-0.0".
		internal static string Format1 (float f) {
			string s = f.ToString("F1", CultureInfo.InvariantCulture);
			return s == "-0.0" ? "0.0" : s;
		}
	}
}
