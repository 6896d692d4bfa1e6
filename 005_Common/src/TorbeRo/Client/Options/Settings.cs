using System;
using System.Security.Cryptography;
using System.Text;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Base of all account settings. Secrets are stored encrypted for the current user.
	/// </summary>
	[Serializable]
	public partial class Settings
	{
		public static string Encrypt(string value)
		{
			if (value == null)
				return null;
			byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
			return Convert.ToBase64String(data);
		}

		public static string Decrypt(string value)
		{
			if (value == null)
				return null;
			byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser);
			return Encoding.UTF8.GetString(data);
		}
	}
}
