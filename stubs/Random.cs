// A plain stand-in for the Unity engine's Random, written for this project.
namespace UnityEngine
{
	// Not static: the game keeps an instance in a field. All state is the one shared generator.
	public class Random
	{
		private static System.Random generator = new System.Random();

		// Integer range: max is excluded; Range(n, n) gives n.
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}

		// Float range: both ends can come out (24-bit steps over [0, 1]).
		public static float Range(float min, float max)
		{
			float t = generator.Next(0x1000001) / (float)0x1000000;
			return min + (max - min) * t;
		}
	}
}
