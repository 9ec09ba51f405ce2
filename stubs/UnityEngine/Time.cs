// Stand-in for Unity's Time: advances only as the host steps frames (Host.Step).
namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
		public static int frameCount;
		internal static float fixedDeltaTime = 0.02f;

		internal static void Reset()
		{
			time = deltaTime = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}

		internal static void BeginFrame(float delta)
		{
			frameCount++;
			deltaTime = delta * timeScale;
			time += deltaTime;
		}
	}
}
