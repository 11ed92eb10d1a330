// Stand-in for the Unity engine: Vector2 (only the members the game's scripts call).
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static bool operator == (Vector2 a, Vector2 b) {
			float dx = a.x - b.x;
			float dy = a.y - b.y;
			// Tolerance is 1e-9 on squared distance, looser than Unity's 1e-10.
			return dx * dx + dy * dy < 1e-9f;
		}

		public static bool operator != (Vector2 a, Vector2 b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			if (!(other is Vector2)) {
				return false;
			}
			Vector2 v = (Vector2)other;
			return x.Equals(v.x) && y.Equals(v.y);
		}

		public override int GetHashCode () {
			return HashCode.Combine(x, y);
		}

		public override string ToString () {
			return "(" + Vector3.Format1(x) + ", " + Vector3.Format1(y) + ")";
		}
	}
}
