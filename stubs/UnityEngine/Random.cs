// Stand-in for Unity's Random: a System.Random that setting seed re-seeds, so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static int seedValue;
		static System.Random rng = new System.Random(0);

		public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }
		public static float value { get { return rng.Next(16777217) / 16777216f; } }
		public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}
