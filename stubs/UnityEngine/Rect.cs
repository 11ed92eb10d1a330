// Stand-in for the Unity engine: Rect (only the members the game's scripts call).
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Rect {

		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		// Setting xMin or yMin moves that edge and keeps the opposite edge where it was.
		public float xMin {
			get { return x; }
			set { float oldMax = xMax; x = value; width = oldMax - value; }
		}

		public float yMin {
			get { return y; }
			set { float oldMax = yMax; y = value; height = oldMax - value; }
		}

		public float xMax {
			get { return x + width; }
			set { width = value - x; }
		}

		public float yMax {
			get { return y + height; }
			set { height = value - y; }
		}

		public Vector2 center {
			get { return new Vector2(x + width * 0.5f, y + height * 0.5f); }
			set { x = value.x - width * 0.5f; y = value.y - height * 0.5f; }
		}

		// Minimum edges inside, maximum edges outside.
		public bool Contains (Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
