// Stand-in for the Unity engine's Quaternion (the engine is not here): rotations with real math, following Unity's
// conventions (Euler turns about z, then x, then y; LookRotation of a forward along the up axis takes the shortest turn
// from Vector3.forward).
using System;

namespace UnityEngine
{
	/// <summary>
	/// A rotation.
	/// </summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float a_x, float a_y, float a_z, float a_w)
		{
			x = a_x;
			y = a_y;
			z = a_z;
			w = a_w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>
		/// Angles in degrees.
		/// </summary>
		public static Quaternion Euler(float a_x, float a_y, float a_z)
		{
			return AngleAxis(a_y, Vector3.up) * AngleAxis(a_x, Vector3.right) * AngleAxis(a_z, Vector3.forward);
		}

		public static Quaternion LookRotation(Vector3 a_forward)
		{
			return LookRotation(a_forward, Vector3.up);
		}

		/// <summary>
		/// Turns Vector3.forward onto a_forward, with the up axis as near to a_upwards as it can be.
		/// </summary>
		public static Quaternion LookRotation(Vector3 a_forward, Vector3 a_upwards)
		{
			Vector3 t_forward = a_forward.Normalised();
			Vector3 t_right = Vector3.Cross(a_upwards, t_forward);
			if (Vector3.Dot(t_right, t_right) < 1e-10f)
			{
				return FromTo(Vector3.forward, t_forward);
			}
			t_right = t_right.Normalised();
			Vector3 t_up = Vector3.Cross(t_forward, t_right);
			return FromAxes(t_right, t_up, t_forward);
		}

		public static Vector3 operator *(Quaternion a_rotation, Vector3 a_point)
		{
			float t_x = a_rotation.x * 2f;
			float t_y = a_rotation.y * 2f;
			float t_z = a_rotation.z * 2f;
			float t_xx = a_rotation.x * t_x;
			float t_yy = a_rotation.y * t_y;
			float t_zz = a_rotation.z * t_z;
			float t_xy = a_rotation.x * t_y;
			float t_xz = a_rotation.x * t_z;
			float t_yz = a_rotation.y * t_z;
			float t_wx = a_rotation.w * t_x;
			float t_wy = a_rotation.w * t_y;
			float t_wz = a_rotation.w * t_z;
			return new Vector3(
				(1f - (t_yy + t_zz)) * a_point.x + (t_xy - t_wz) * a_point.y + (t_xz + t_wy) * a_point.z,
				(t_xy + t_wz) * a_point.x + (1f - (t_xx + t_zz)) * a_point.y + (t_yz - t_wx) * a_point.z,
				(t_xz - t_wy) * a_point.x + (t_yz + t_wx) * a_point.y + (1f - (t_xx + t_yy)) * a_point.z);
		}

		/// <summary>
		/// a_right applied first, then a_left.
		/// </summary>
		public static Quaternion operator *(Quaternion a_left, Quaternion a_right)
		{
			return new Quaternion(
				a_left.w * a_right.x + a_left.x * a_right.w + a_left.y * a_right.z - a_left.z * a_right.y,
				a_left.w * a_right.y + a_left.y * a_right.w + a_left.z * a_right.x - a_left.x * a_right.z,
				a_left.w * a_right.z + a_left.z * a_right.w + a_left.x * a_right.y - a_left.y * a_right.x,
				a_left.w * a_right.w - a_left.x * a_right.x - a_left.y * a_right.y - a_left.z * a_right.z);
		}

		internal static Quaternion Inverse(Quaternion a_rotation)
		{
			return new Quaternion(-a_rotation.x, -a_rotation.y, -a_rotation.z, a_rotation.w);
		}

		private static Quaternion AngleAxis(float a_degrees, Vector3 a_axis)
		{
			double t_half = a_degrees * Math.PI / 360.0;
			Vector3 t_axis = a_axis.Normalised() * (float)Math.Sin(t_half);
			return new Quaternion(t_axis.x, t_axis.y, t_axis.z, (float)Math.Cos(t_half));
		}

		/// <summary>
		/// The shortest turn from one unit vector onto another.
		/// </summary>
		private static Quaternion FromTo(Vector3 a_from, Vector3 a_to)
		{
			float t_dot = Vector3.Dot(a_from, a_to);
			if (t_dot < -0.999999f)
			{
				Vector3 t_axis = Vector3.Cross(Vector3.right, a_from);
				if (Vector3.Dot(t_axis, t_axis) < 1e-10f)
				{
					t_axis = Vector3.Cross(Vector3.up, a_from);
				}
				return AngleAxis(180f, t_axis);
			}
			Vector3 t_cross = Vector3.Cross(a_from, a_to);
			float t_length = (float)Math.Sqrt(Vector3.Dot(t_cross, t_cross) + (1f + t_dot) * (1f + t_dot));
			return new Quaternion(t_cross.x / t_length, t_cross.y / t_length, t_cross.z / t_length, (1f + t_dot) / t_length);
		}

		/// <summary>
		/// The rotation whose matrix has the given unit axes as columns.
		/// </summary>
		private static Quaternion FromAxes(Vector3 a_right, Vector3 a_up, Vector3 a_forward)
		{
			float t_trace = a_right.x + a_up.y + a_forward.z;
			if (t_trace > 0f)
			{
				float t_s = (float)Math.Sqrt(t_trace + 1f) * 2f;
				return new Quaternion((a_up.z - a_forward.y) / t_s, (a_forward.x - a_right.z) / t_s, (a_right.y - a_up.x) / t_s, 0.25f * t_s);
			}
			if (a_right.x > a_up.y && a_right.x > a_forward.z)
			{
				float t_s = (float)Math.Sqrt(1f + a_right.x - a_up.y - a_forward.z) * 2f;
				return new Quaternion(0.25f * t_s, (a_up.x + a_right.y) / t_s, (a_forward.x + a_right.z) / t_s, (a_up.z - a_forward.y) / t_s);
			}
			if (a_up.y > a_forward.z)
			{
				float t_s = (float)Math.Sqrt(1f + a_up.y - a_right.x - a_forward.z) * 2f;
				return new Quaternion((a_up.x + a_right.y) / t_s, 0.25f * t_s, (a_forward.y + a_up.z) / t_s, (a_forward.x - a_right.z) / t_s);
			}
			float t_t = (float)Math.Sqrt(1f + a_forward.z - a_right.x - a_up.y) * 2f;
			return new Quaternion((a_forward.x + a_right.z) / t_t, (a_forward.y + a_up.z) / t_t, 0.25f * t_t, (a_right.y - a_up.x) / t_t);
		}
	}
}
