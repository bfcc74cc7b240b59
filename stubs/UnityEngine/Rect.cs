// Stand-in for the Unity engine's Rect (the engine is not here): a 2D rectangle from its corner and size.
namespace UnityEngine
{
	/// <summary>
	/// A rectangle.
	/// </summary>
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float a_x, float a_y, float a_width, float a_height)
		{
			x = a_x;
			y = a_y;
			width = a_width;
			height = a_height;
		}

		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }
	}
}
