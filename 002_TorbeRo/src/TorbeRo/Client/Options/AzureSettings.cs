using System;
using System.Xml.Serialization;
using TorbeRo.Base;
using TorbeRo.Client.Core;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Azure blob storage account; the shared key is kept only in encrypted form.
	/// </summary>
	[Serializable]
	public class AzureSettings : Settings
	{
		public AzureSettings()
		{
			CloudType = CloudType.Azure;
		}

		public string Account { get; set; }

		public string SharedKeyEncrypted { get; set; }

		public bool UseSSL { get; set; }

		public AzureAccountType AccountType { get; set; }

		[XmlIgnore]
		public string SharedKey
		{
			get { return Decrypt(SharedKeyEncrypted); }
			set { SharedKeyEncrypted = Encrypt(value); }
		}
	}
}
