// Stand-in for the Unity engine's clock: EngineHost advances it by 1/60 s (times timeScale) each frame.

namespace UnityEngine
{
	public static class Time
	{
		const float kFrame = 1f / 60f;
		static float sTime, sRealtime, sLevelLoadTime;
		static int sFrameCount;
		internal static bool sInFixed;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float deltaTime { get { return sInFixed ? fixedDeltaTime : kFrame * timeScale; } }
		/// <summary>
		/// Not smoothed, unlike Unity's.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get { return sTime; } }
		public static int frameCount { get { return sFrameCount; } }
		/// <summary>
		/// Grows by 1/60 s each frame, not with wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return sRealtime; } }
		public static float timeSinceLevelLoad { get { return sTime - sLevelLoadTime; } }

		internal static void Advance()
		{
			sFrameCount++;
			sTime += kFrame * timeScale;
			sRealtime += kFrame;
		}

		internal static void LevelLoaded()
		{
			sLevelLoadTime = sTime;
		}

		internal static void Reset()
		{
			sTime = sRealtime = sLevelLoadTime = 0f;
			sFrameCount = 0;
			sInFixed = false;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
