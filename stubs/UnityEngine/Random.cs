// Stand-in for the Unity engine (UnityEngine.Random): a plain replacement written from the callers in src/.
// Seeded from the environment variable GAME_SEED when it is set, so runs can repeat.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = Create();

		static System.Random Create()
		{
			string seed = Environment.GetEnvironmentVariable("GAME_SEED");
			return int.TryParse(seed, out int s) ? new System.Random(s) : new System.Random();
		}

		internal static void Reset() { s_Random = Create(); }

		/// <summary>min inclusive, max exclusive (max when min == max).</summary>
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive >= maxExclusive) { return minInclusive; }
			return s_Random.Next(minInclusive, maxExclusive);
		}

		/// <summary>min and max both inclusive.</summary>
		public static float Range(float minInclusive, float maxInclusive)
		{
			double t = s_Random.Next(0, 0x1000001) / (double)0x1000000;
			return (float)(minInclusive + (maxInclusive - minInclusive) * t);
		}
	}
}
