using System;
using System.Xml.Serialization;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Google Docs account: who signs in, and the password kept only in encrypted
	/// form. With OAuth the user name and password are the client's id and secret.
	/// </summary>
	[Serializable]
	public class GDocsSettings : Settings
	{
		public string UserName { get; set; }

		public string PasswordEncrypted { get; set; }

		[XmlIgnore]
		public string Password
		{
			get { return Decrypt(PasswordEncrypted); }
			set { PasswordEncrypted = Encrypt(value); }
		}
	}
}
