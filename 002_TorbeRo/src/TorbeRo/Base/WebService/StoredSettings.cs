using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using TorbeRo.Client.Options;

namespace TorbeRo.Base.WebService
{
	/// <summary>
	/// An account's settings kept by the stored-settings service: its ID there, name and type.
	/// </summary>
	[Serializable]
	public class StoredSettings
	{
		public string ID { get; set; }

		public string Name { get; set; }

		public CloudType CloudType { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// An account's settings as the stored-settings service keeps them: the settings XML, encrypted
	/// with the settings encryption password (AES-256 with a PBKDF2 key; salt, IV and the data, in
	/// base64).
	/// </summary>
	public class SerializedSettings
	{
		private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(Settings), SettingsCollection.Types.ToArray());

		public Settings Settings { get; private set; }

		/// <summary>
		/// The settings, brought up to the running version; a wrong password or damaged data
		/// throws.
		/// </summary>
		public static SerializedSettings FromEncryptedXML(string base64, Version appVersion, string password)
		{
			byte[] data = Convert.FromBase64String(base64.Trim());
			using (Aes aes = Aes.Create())
			{
				byte[] salt = new byte[16];
				Array.Copy(data, salt, 16);
				byte[] iv = new byte[16];
				Array.Copy(data, 16, iv, 0, 16);
				aes.Key = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), salt, 10000).GetBytes(32);
				aes.IV = iv;
				using (var stream = new MemoryStream(data, 32, data.Length - 32))
				using (var decrypted = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read))
				{
					var settings = (Settings)s_serializer.Deserialize(decrypted);
					settings.OnLoaded(appVersion, appVersion);
					return new SerializedSettings { Settings = settings };
				}
			}
		}
	}
}
