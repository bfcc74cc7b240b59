// Stand-in for the Unity engine's Vector3 (the engine is not here): a 3D vector with real arithmetic.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A point or direction in 3D.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float a_x, float a_y, float a_z)
		{
			x = a_x;
			y = a_y;
			z = a_z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }

		/// <summary>
		/// Component-wise product.
		/// </summary>
		public static Vector3 Scale(Vector3 a_a, Vector3 a_b)
		{
			return new Vector3(a_a.x * a_b.x, a_a.y * a_b.y, a_a.z * a_b.z);
		}

		public static Vector3 operator +(Vector3 a_a, Vector3 a_b)
		{
			return new Vector3(a_a.x + a_b.x, a_a.y + a_b.y, a_a.z + a_b.z);
		}

		public static Vector3 operator -(Vector3 a_a, Vector3 a_b)
		{
			return new Vector3(a_a.x - a_b.x, a_a.y - a_b.y, a_a.z - a_b.z);
		}

		public static Vector3 operator -(Vector3 a_a)
		{
			return new Vector3(-a_a.x, -a_a.y, -a_a.z);
		}

		public static Vector3 operator *(Vector3 a_a, float a_d)
		{
			return new Vector3(a_a.x * a_d, a_a.y * a_d, a_a.z * a_d);
		}

		public Vector3 normalized { get { return Normalised(); } }

		public static float Distance(Vector3 a_a, Vector3 a_b)
		{
			Vector3 t_difference = a_a - a_b;
			return (float)Math.Sqrt(Dot(t_difference, t_difference));
		}

		/// <summary>
		/// Dot is internal in this stub; Unity's Vector3.Dot is public.
		/// </summary>
		internal static float Dot(Vector3 a_a, Vector3 a_b)
		{
			return a_a.x * a_b.x + a_a.y * a_b.y + a_a.z * a_b.z;
		}

		/// <summary>
		/// Cross is internal in this stub; Unity's Vector3.Cross is public.
		/// </summary>
		internal static Vector3 Cross(Vector3 a_a, Vector3 a_b)
		{
			return new Vector3(a_a.y * a_b.z - a_a.z * a_b.y, a_a.z * a_b.x - a_a.x * a_b.z, a_a.x * a_b.y - a_a.y * a_b.x);
		}

		/// <summary>
		/// Unit length, or zero for a (near) zero vector, as Unity's normalized.
		/// </summary>
		internal Vector3 Normalised()
		{
			float t_length = (float)Math.Sqrt(Dot(this, this));
			return t_length > 1e-5f ? this * (1f / t_length) : zero;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}
}
