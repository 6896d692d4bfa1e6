using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace TorbeRo.Base.Encryption
{
	/// <summary>
	/// Turns an encryption password into a key of the wanted size (PBKDF2), and hashes keys so a
	/// stored hash can tell whether a password is the one the data was encrypted with.
	/// </summary>
	public static class KeyDeriver
	{
		private static readonly byte[] s_salt = Encoding.UTF8.GetBytes("TorbeRo.KeyDeriver");

		public static byte[] DeriveKey(string password, int keySizeBits)
		{
			using (var pbkdf2 = new Rfc2898DeriveBytes(password, s_salt, 1000))
				return pbkdf2.GetBytes(keySizeBits / 8);
		}

		public static byte[] ComputeHash(byte[] key)
		{
			using (var sha = SHA256.Create())
				return sha.ComputeHash(key);
		}

		public static bool HashesEqual(byte[] first, byte[] second)
		{
			return first != null && second != null && first.SequenceEqual(second);
		}
	}
}
