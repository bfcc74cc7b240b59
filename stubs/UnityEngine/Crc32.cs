// Part of the stand-in for the Unity engine (the engine is not here): the CRC-32 used by Animator.StringToHash and by
// Texture2D's PNG chunks.
namespace UnityEngine
{
	internal static class Crc32
	{
		private static readonly uint[] s_table = MakeTable();

		internal static uint Compute(byte[] a_data)
		{
			uint t_crc = 0xFFFFFFFFu;
			foreach (byte t_byte in a_data)
			{
				t_crc = s_table[(t_crc ^ t_byte) & 0xFF] ^ (t_crc >> 8);
			}
			return t_crc ^ 0xFFFFFFFFu;
		}

		private static uint[] MakeTable()
		{
			uint[] t_table = new uint[256];
			for (uint i = 0; i < 256; i++)
			{
				uint t_value = i;
				for (int j = 0; j < 8; j++)
				{
					t_value = (t_value & 1) != 0 ? 0xEDB88320u ^ (t_value >> 1) : t_value >> 1;
				}
				t_table[i] = t_value;
			}
			return t_table;
		}
	}
}
