// Stand-in for Unity's Random: Range over one shared generator that the host can reseed.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		// Restarts the sequence: the same seed gives the same numbers again.
		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// A number from min up to and including max.
		public static float Range(float min, float max)
		{
			float u = generator.Next(0, 16777217) / 16777216f;
			return min + (max - min) * u;
		}

		// An int from min (included) up to max (excluded); min when they are equal. With min above max the
		// result lies in (max, min].
		public static int Range(int min, int max)
		{
			if (min < max)
				return (int)generator.NextInt64(min, max);
			if (min > max)
				return (int)(min - generator.NextInt64(0, (long)min - max));
			return min;
		}
	}
}
