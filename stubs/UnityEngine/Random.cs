// Stand-in for UnityEngine.Random: a fixed seed so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random _random = new System.Random(0);

		// As Unity: max is excluded, and min comes back when max equals min.
		public static int Range(int min, int max)
		{
			if (max > min)
			{
				return _random.Next(min, max);
			}
			if (max < min)
			{
				return min - _random.Next(0, min - max);
			}
			return min;
		}

		// As Unity: both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)_random.NextDouble();
		}
	}
}
