// Stand-in for the Unity engine: a seedable pseudo-random source (seed 0 after EngineHost.Reset).

namespace UnityEngine
{
	public static class Random
	{
		static int sSeed;
		static System.Random sRandom = new System.Random(0);

		public static int seed
		{
			get { return sSeed; }
			set { sSeed = value; sRandom = new System.Random(value); }
		}

		public static float value { get { return (float)sRandom.NextDouble(); } }

		public static float Range(float min, float max)
		{
			return min + (float)sRandom.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : sRandom.Next(min, max);
		}
	}
}
