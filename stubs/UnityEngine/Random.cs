// Stand-in for the Unity engine's Random (the engine is not here): pseudo-random numbers.
namespace UnityEngine
{
	public static class Random
	{
		private static readonly System.Random s_random = new System.Random();

		/// <summary>
		/// From a_minInclusive up to but not including a_maxExclusive; a_minInclusive when the range is empty.
		/// </summary>
		public static int Range(int a_minInclusive, int a_maxExclusive)
		{
			return a_maxExclusive > a_minInclusive ? s_random.Next(a_minInclusive, a_maxExclusive) : a_minInclusive;
		}
	}
}
