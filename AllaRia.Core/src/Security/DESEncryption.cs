using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AllaRia.Core.Security
{
	/// <summary>
	/// DES (CBC, PKCS7) encryption shared by the app domain. The key and IV are taken from the
	/// MD5 hash of the seed set with SetSeed; text is UTF-8 in and base64 out.
	/// </summary>
	public class DESEncryption
	{
		private static DESEncryption _instance;

		public static DESEncryption Instance
		{
			get
			{
				if (_instance == null) _instance = new DESEncryption();
				return _instance;
			}
		}

		private byte[] _key;
		private byte[] _iv;

		public DESEncryption() : this(string.Empty) { }

		public DESEncryption(string seed)
		{
			SetSeed(seed);
		}

		/// <summary>
		/// Derives the key (first 8 bytes of the seed's MD5) and IV (last 8 bytes).
		/// </summary>
		public void SetSeed(string seed)
		{
			byte[] hash;
			using (MD5 md5 = MD5.Create())
			{
				hash = md5.ComputeHash(Encoding.UTF8.GetBytes(seed ?? string.Empty));
			}
			_key = new byte[8];
			_iv = new byte[8];
			Array.Copy(hash, 0, _key, 0, 8);
			Array.Copy(hash, 8, _iv, 0, 8);
		}

		public byte[] Encrypt(byte[] data)
		{
			using (DES des = DES.Create())
			using (ICryptoTransform t = des.CreateEncryptor(_key, _iv))
			{
				return Transform(t, data);
			}
		}

		/// <summary>
		/// Throws CryptographicException when the data was not made with this seed.
		/// </summary>
		public byte[] Decrypt(byte[] data)
		{
			using (DES des = DES.Create())
			using (ICryptoTransform t = des.CreateDecryptor(_key, _iv))
			{
				return Transform(t, data);
			}
		}

		public string Encrypt(string text)
		{
			return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(text)));
		}

		public string Decrypt(string encryptedText)
		{
			return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(encryptedText)));
		}

		private static byte[] Transform(ICryptoTransform t, byte[] data)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (CryptoStream cs = new CryptoStream(ms, t, CryptoStreamMode.Write))
				{
					cs.Write(data, 0, data.Length);
					cs.FlushFinalBlock();
				}
				return ms.ToArray();
			}
		}
	}
}
