// Stand-in for the Unity engine's Color (the engine is not here): red, green, blue and alpha from 0 to 1.
namespace UnityEngine
{
	/// <summary>
	/// An RGBA colour.
	/// </summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float a_r, float a_g, float a_b, float a_a)
		{
			r = a_r;
			g = a_g;
			b = a_b;
			a = a_a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}
}
