// Stand-in for the Unity engine's RenderTexture and RenderTextureFormat (the engine is not here): a buffer of RGBA pixels
// that a Camera renders into and Texture2D.ReadPixels reads from.
namespace UnityEngine
{
	/// <summary>
	/// A texture a camera renders into.
	/// </summary>
	public class RenderTexture : Object
	{
		internal readonly int m_width;
		internal readonly int m_height;
		internal byte[] m_pixels;

		public RenderTexture(int a_width, int a_height, int a_depth, RenderTextureFormat a_format)
		{
			m_width = a_width;
			m_height = a_height;
		}

		/// <summary>
		/// The texture ReadPixels reads; null is the screen.
		/// </summary>
		public static RenderTexture active { get; set; }

		public bool Create()
		{
			if (m_pixels == null)
			{
				m_pixels = new byte[m_width * m_height * 4];
			}
			return true;
		}

		public void Release()
		{
			m_pixels = null;
		}

		public void DiscardContents()
		{
		}

		/// <summary>
		/// Created again if released, as Unity does when a camera renders into it.
		/// </summary>
		internal void Clear(Color a_color)
		{
			Create();
			byte[] t_rgba = { ToByte(a_color.r), ToByte(a_color.g), ToByte(a_color.b), ToByte(a_color.a) };
			for (int i = 0; i < m_pixels.Length; i++)
			{
				m_pixels[i] = t_rgba[i & 3];
			}
		}

		private static byte ToByte(float a_value)
		{
			return (byte)(Mathf.Clamp(a_value, 0f, 1f) * 255f + 0.5f);
		}
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0
	}
}
