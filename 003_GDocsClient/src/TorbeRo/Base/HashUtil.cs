using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TorbeRo.Base
{
	/// <summary>
	/// MD5 hashes of data and their hex form, and text as a stream.
	/// </summary>
	internal static class HashUtil
	{
		/// <summary>
		/// The text in UTF-8, in a stream at position 0.
		/// </summary>
		public static Stream ToStream(string text)
		{
			return new MemoryStream(Encoding.UTF8.GetBytes(text));
		}

		/// <summary>
		/// The MD5 hash of the stream from where it stands to its end.
		/// </summary>
		public static byte[] ComputeHash(Stream data)
		{
			using (MD5 md5 = MD5.Create())
				return md5.ComputeHash(data);
		}

		/// <summary>
		/// Lower-case hex, two digits a byte.
		/// </summary>
		public static string ToHex(byte[] bytes)
		{
			var builder = new StringBuilder(bytes.Length * 2);
			foreach (byte value in bytes)
				builder.Append(value.ToString("x2"));
			return builder.ToString();
		}
	}
}
