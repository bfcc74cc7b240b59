// Stand-in for the Unity engine's Texture2D and TextureFormat (the engine is not here): RGBA pixels (bottom row first,
// as Unity's), filled by ReadPixels from RenderTexture.active and written out by EncodeToPNG as a real PNG file's bytes.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// An image in memory.
	/// </summary>
	public sealed class Texture2D : Object
	{
		private readonly int m_width;
		private readonly int m_height;
		private readonly byte[] m_pixels;

		public Texture2D(int a_width, int a_height, TextureFormat a_textureFormat, bool a_mipChain)
		{
			m_width = a_width;
			m_height = a_height;
			m_pixels = new byte[a_width * a_height * 4];
		}

		/// <summary>
		/// Copies the a_source rectangle of RenderTexture.active to (a_destX, a_destY); pixels outside either image are
		/// skipped. Reading the screen (no active texture) copies nothing: nothing is drawn on it.
		/// </summary>
		public void ReadPixels(Rect a_source, int a_destX, int a_destY)
		{
			RenderTexture t_texture = RenderTexture.active;
			if (t_texture == null || t_texture.m_pixels == null)
			{
				return;
			}
			for (int y = 0; y < (int)a_source.height; y++)
			{
				for (int x = 0; x < (int)a_source.width; x++)
				{
					int t_sourceX = (int)a_source.x + x;
					int t_sourceY = (int)a_source.y + y;
					int t_destX = a_destX + x;
					int t_destY = a_destY + y;
					if (t_sourceX < 0 || t_sourceY < 0 || t_sourceX >= t_texture.m_width || t_sourceY >= t_texture.m_height
						|| t_destX < 0 || t_destY < 0 || t_destX >= m_width || t_destY >= m_height)
					{
						continue;
					}
					Array.Copy(t_texture.m_pixels, (t_sourceY * t_texture.m_width + t_sourceX) * 4, m_pixels, (t_destY * m_width + t_destX) * 4, 4);
				}
			}
		}

		/// <summary>
		/// Uploads to the graphics card in Unity; nothing to do here.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>
		/// An 8-bit RGBA PNG, top row first.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream t_rows = new MemoryStream();
			using (ZLibStream t_zlib = new ZLibStream(t_rows, CompressionLevel.Fastest, true))
			{
				for (int y = m_height - 1; y >= 0; y--)
				{
					t_zlib.WriteByte(0);
					t_zlib.Write(m_pixels, y * m_width * 4, m_width * 4);
				}
			}
			byte[] t_header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(t_header, m_width);
			BinaryPrimitives.WriteInt32BigEndian(t_header.AsSpan(4), m_height);
			t_header[8] = 8;
			t_header[9] = 6;
			MemoryStream t_png = new MemoryStream();
			t_png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			WriteChunk(t_png, "IHDR", t_header);
			WriteChunk(t_png, "IDAT", t_rows.ToArray());
			WriteChunk(t_png, "IEND", new byte[0]);
			return t_png.ToArray();
		}

		private static void WriteChunk(Stream a_stream, string a_type, byte[] a_data)
		{
			byte[] t_typed = new byte[4 + a_data.Length];
			Encoding.ASCII.GetBytes(a_type, 0, 4, t_typed, 0);
			a_data.CopyTo(t_typed, 4);
			byte[] t_number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(t_number, a_data.Length);
			a_stream.Write(t_number);
			a_stream.Write(t_typed);
			BinaryPrimitives.WriteUInt32BigEndian(t_number, Crc32.Compute(t_typed));
			a_stream.Write(t_number);
		}
	}

	public enum TextureFormat
	{
		ARGB32 = 5
	}
}
