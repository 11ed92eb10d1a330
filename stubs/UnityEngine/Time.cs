// Stand-in for the Unity engine: Time (scaled by timeScale; the driver advances it each frame).
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float seconds)
		{
			frameCount++;
			deltaTime = seconds * timeScale;
			smoothDeltaTime = deltaTime;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = smoothDeltaTime = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
