using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ポップアップクライアント
{
	/// <summary>
	/// Encrypts the stored passwords: AES with a key derived from the pass phrase, the random IV
	/// in front of the cipher text, all as one line of Base64.
	/// </summary>
	internal sealed class passEncDec
	{
		private static readonly byte[] Salt = Encoding.ASCII.GetBytes("passEncDec");

		public static string EncryptString(string plain, string pass)
		{
			using (Aes aes = NewAes(pass))
			{
				aes.GenerateIV();
				using (MemoryStream ms = new MemoryStream())
				{
					ms.Write(aes.IV, 0, aes.IV.Length);
					using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						byte[] data = Encoding.UTF8.GetBytes(plain);
						cs.Write(data, 0, data.Length);
					}
					return Convert.ToBase64String(ms.ToArray());
				}
			}
		}

		/// <summary>Throws FormatException or CryptographicException for text that EncryptString did not make.</summary>
		public static string DecryptString(string cipher, string pass)
		{
			byte[] data = Convert.FromBase64String(cipher);
			using (Aes aes = NewAes(pass))
			{
				if (data.Length <= 16)
				{
					throw new CryptographicException("暗号化された文字列が正しくありません");
				}
				byte[] iv = new byte[16];
				Array.Copy(data, iv, 16);
				aes.IV = iv;
				using (ICryptoTransform dec = aes.CreateDecryptor())
				{
					return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 16, data.Length - 16));
				}
			}
		}

		private static Aes NewAes(string pass)
		{
			Aes aes = Aes.Create();
			using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(pass, Salt, 1000))
			{
				aes.Key = kdf.GetBytes(32);
			}
			return aes;
		}
	}
}
