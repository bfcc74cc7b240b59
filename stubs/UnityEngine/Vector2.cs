// Stand-in for the Unity engine's Vector2 (the engine is not here): a 2D vector.
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A point or direction in 2D.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float a_x, float a_y)
		{
			x = a_x;
			y = a_y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		/// <summary>
		/// Drops z.
		/// </summary>
		public static implicit operator Vector2(Vector3 a_vector)
		{
			return new Vector2(a_vector.x, a_vector.y);
		}

		/// <summary>
		/// z is 0.
		/// </summary>
		public static implicit operator Vector3(Vector2 a_vector)
		{
			return new Vector3(a_vector.x, a_vector.y, 0);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
		}
	}
}
