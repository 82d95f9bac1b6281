/*
 * Hashes text one way for storing and comparing passwords.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace My.Hr
{
	/// <summary>
	/// 公用函数
	/// </summary>
	public class Functions
	{
		/// <summary>
		/// 单向加密：mode 1 为SHA-256，返回十六进制串；密码只以此形式保存和比较
		/// </summary>
		public static string Encrypt(string text, int mode)
		{
			switch (mode)
			{
				case 1:
					// Null hashes like empty text; each of the 32 hash bytes becomes two lowercase
					// hex digits, 64 characters in all.
					byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(text == null ? "" : text));
					StringBuilder sb = new StringBuilder();
					foreach (byte b in hash)
						sb.Append(b.ToString("x2"));
					return sb.ToString();
				default:
					throw new ArgumentException("Unknown encrypt mode!");
			}
		}
	}
}
