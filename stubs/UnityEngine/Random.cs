// Stand-in for the Unity engine: Random (only the members the game's scripts call).
using System;

namespace UnityEngine {

	public static class Random {

		static int currentSeed = Environment.TickCount;
		static System.Random generator = new System.Random(currentSeed);

		// Setting the seed restarts the sequence, so a host can make runs repeatable. Until it is
		// set the generator is seeded from the clock.
		public static int seed {
			get { return currentSeed; }
			set {
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		// 0..1, both ends included.
		public static float value {
			get { return Unit(); }
		}

		// min included, max excluded; min when max <= min.
		public static int Range (int min, int max) {
			if (max <= min) {
				return min;
			}
			return generator.Next(min, max);
		}

		// Both ends included.
		public static float Range (float min, float max) {
			return min + (max - min) * Unit();
		}

		// 2^24 + 1 evenly spaced steps from 0 to 1 inclusive (all a float can tell apart near 1).
		static float Unit () {
			return (float)(generator.Next(0, 16777217) / 16777216.0);
		}
	}
}
