using System.IO;
using UnityEngine;

/// <summary>
/// Texture file helpers.
/// </summary>
public static class TextureUtil
{
	/// <summary>
	/// Writes a_texture to a_path as a PNG file.
	/// </summary>
	public static void SaveTexture2D(Texture2D a_texture, string a_path)
	{
		File.WriteAllBytes(a_path, a_texture.EncodeToPNG());
	}
}
