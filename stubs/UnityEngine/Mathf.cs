// Stand-in for the Unity engine's Mathf (the engine is not here): float maths helpers.
namespace UnityEngine
{
	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static int Max(int a_a, int a_b)
		{
			return a_a > a_b ? a_a : a_b;
		}

		public static int CeilToInt(float a_value)
		{
			return (int)System.Math.Ceiling(a_value);
		}

		/// <summary>
		/// Below a_min gives a_min, else above a_max gives a_max (in that order, as Unity's, when a_min > a_max).
		/// </summary>
		public static float Clamp(float a_value, float a_min, float a_max)
		{
			if (a_value < a_min)
			{
				return a_min;
			}
			if (a_value > a_max)
			{
				return a_max;
			}
			return a_value;
		}
	}
}
