// Stand-in for UnityEngine.Random (Unity engine): seeded, so a run is repeatable.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random sRandom = new System.Random(0);

		public static void InitState(int seed) { sRandom = new System.Random(seed); }

		// int: max exclusive, as in Unity (min == max gives min; min > max gives (max, min]).
		public static int Range(int min, int max)
		{
			if (max == min)
				return min;
			if (max < min)
				return sRandom.Next(max + 1, min + 1);
			return sRandom.Next(min, max);
		}

		// float: both ends inclusive.
		public static float Range(float min, float max)
		{
			return min + (float)sRandom.NextDouble() * (max - min);
		}
	}
}
