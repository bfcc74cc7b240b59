using System;
using System.Security.Cryptography;
using System.Text;

namespace PriraRen.SaveLoad.Cryptography
{
	/// <summary>
	/// AES encryption of the save files: text in, Base64 text out (a fresh IV before the cipher
	/// text), with a fixed key of the save format.
	/// </summary>
	public static class Encryption
	{
		private const int c_ivLength = 16;

		private static readonly byte[] s_key = SHA256.HashData(Encoding.UTF8.GetBytes("PriraRen.SaveLoad.SaveFormat"));

		public static string EncryptData(string a_data)
		{
			using (Aes t_aes = Aes.Create())
			{
				t_aes.Key = s_key;
				byte[] t_iv = t_aes.IV;
				byte[] t_cipher = t_aes.EncryptCbc(Encoding.UTF8.GetBytes(a_data), t_iv);
				byte[] t_result = new byte[c_ivLength + t_cipher.Length];
				Buffer.BlockCopy(t_iv, 0, t_result, 0, c_ivLength);
				Buffer.BlockCopy(t_cipher, 0, t_result, c_ivLength, t_cipher.Length);
				return Convert.ToBase64String(t_result);
			}
		}

		/// <summary>
		/// Throws on text that is not Base64 or was not encrypted with this key.
		/// </summary>
		public static string DecryptData(string a_data)
		{
			byte[] t_data = Convert.FromBase64String(a_data);
			using (Aes t_aes = Aes.Create())
			{
				t_aes.Key = s_key;
				byte[] t_iv = new byte[c_ivLength];
				Buffer.BlockCopy(t_data, 0, t_iv, 0, c_ivLength);
				byte[] t_plain = t_aes.DecryptCbc(new ReadOnlySpan<byte>(t_data, c_ivLength, t_data.Length - c_ivLength), t_iv);
				return Encoding.UTF8.GetString(t_plain);
			}
		}
	}
}
