// Stand-in for the Unity engine: Quaternion (only the members the game's scripts call).
using System;

namespace UnityEngine {

	// Unity's axes: left-handed, +X right, +Y up, +Z forward.
	public struct Quaternion {

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Applies b first, then a.
		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			// v + 2w(q x v) + 2 q x (q x v), with q the vector part.
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static float Dot (Quaternion a, Quaternion b) {
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		// Approximate, as in Unity.
		public static bool operator == (Quaternion a, Quaternion b) {
			return Dot(a, b) > 0.999999f;
		}

		public static bool operator != (Quaternion a, Quaternion b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			if (!(other is Quaternion)) {
				return false;
			}
			Quaternion q = (Quaternion)other;
			return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		}

		public override int GetHashCode () {
			return HashCode.Combine(x, y, z, w);
		}

		public static Quaternion Inverse (Quaternion q) {
			float n = Dot(q, q);
			if (n <= 0f) {
				return identity;
			}
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}


		static Quaternion AngleAxisRadians (float radians, float ax, float ay, float az) {
			float s = (float)Math.Sin(radians * 0.5f);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(radians * 0.5f));
		}

		// Degrees; rotates about Z, then X, then Y.
		public static Quaternion Euler (float x, float y, float z) {
			Quaternion qx = AngleAxisRadians(x * Mathf.Deg2Rad, 1f, 0f, 0f);
			Quaternion qy = AngleAxisRadians(y * Mathf.Deg2Rad, 0f, 1f, 0f);
			Quaternion qz = AngleAxisRadians(z * Mathf.Deg2Rad, 0f, 0f, 1f);
			return qy * qx * qz;
		}

		public static Quaternion Euler (Vector3 euler) {
			return Euler(euler.x, euler.y, euler.z);
		}

		// Degrees, each in 0..360; reading back Euler(x, y, z) gives an equivalent set.
		public Vector3 eulerAngles {
			get {
				float n = Dot(this, this);
				float s = n > 0f ? 2f / n : 0f;
				float m00 = 1f - s * (y * y + z * z);
				float m02 = s * (x * z + w * y);
				float m10 = s * (x * y + w * z);
				float m11 = 1f - s * (x * x + z * z);
				float m12 = s * (y * z - w * x);
				float m20 = s * (x * z - w * y);
				float m22 = 1f - s * (x * x + y * y);

				float ex, ey, ez;
				float sinX = Mathf.Clamp(-m12, -1f, 1f);
				ex = (float)Math.Asin(sinX);
				if (Math.Abs(sinX) < 0.99999f) {
					ey = (float)Math.Atan2(m02, m22);
					ez = (float)Math.Atan2(m10, m11);
				} else {
					// Looking straight up or down: Y and Z turn about the same axis, so Z takes 0.
					ey = (float)Math.Atan2(-m20, m00);
					ez = 0f;
				}
				return new Vector3(WrapDegrees(ex * Mathf.Rad2Deg), WrapDegrees(ey * Mathf.Rad2Deg), WrapDegrees(ez * Mathf.Rad2Deg));
			}
			set {
				this = Euler(value);
			}
		}

		static float WrapDegrees (float angle) {
			float a = angle - (float)Math.Floor(angle / 360f) * 360f;
			return a >= 360f ? 0f : a;
		}

		public static Quaternion LookRotation (Vector3 forward) {
			return LookRotation(forward, Vector3.up);
		}

		// Turns +Z to forward with +Y as near to up as it can. A zero forward gives identity.
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			if (f == Vector3.zero) {
				return identity;
			}
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-10f) {
				// up is zero or parallel to forward: fall back to world up, then world right.
				r = Vector3.Cross(Vector3.up, f);
				if (r.sqrMagnitude < 1e-10f) {
					r = Vector3.right - f * Vector3.Dot(Vector3.right, f);
				}
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromAxes(r, u, f);
		}

		// Rotation whose matrix has columns r, u, f (all unit length, mutually perpendicular).
		static Quaternion FromAxes (Vector3 r, Vector3 u, Vector3 f) {
			float m00 = r.x, m01 = u.x, m02 = f.x;
			float m10 = r.y, m11 = u.y, m12 = f.y;
			float m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f) {
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalized(q);
		}

		static Quaternion Normalized (Quaternion q) {
			float n = (float)Math.Sqrt(Dot(q, q));
			if (n < 1e-12f) {
				return identity;
			}
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}



		public override string ToString () {
			return "(" + Vector3.Format1(x) + ", " + Vector3.Format1(y) + ", " + Vector3.Format1(z) + ", " + Vector3.Format1(w) + ")";
		}
	}
}
