// Stand-in for Unity's engine (UnityEngine): Random, seedable (InitState, or the GAMES_SEED environment variable).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng;

		static System.Random Rng
		{
			get
			{
				if (rng == null)
				{
					int seed;
					string env = Environment.GetEnvironmentVariable("GAMES_SEED");
					if (string.IsNullOrEmpty(env) || !int.TryParse(env.Trim(), out seed))
						seed = Environment.TickCount;
					rng = new System.Random(seed);
				}
				return rng;
			}
		}

		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		// An int in [min, max): max is excluded; min when the range is empty.
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return Rng.Next(min, max);
		}

		// A float in [min, max]: both ends included.
		public static float Range(float min, float max)
		{
			double t = Rng.Next() / (double)(int.MaxValue - 1);
			return (float)(min + (max - min) * t);
		}

		// A float in [0, 1].
		public static float value { get { return Range(0f, 1f); } }
	}
}
