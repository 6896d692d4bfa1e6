using System;
using System.Xml.Serialization;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an OpenStack Swift object storage account, signed in through its Keystone
	/// service; the API key (or password) is kept only in encrypted form. The Rackspace form names
	/// the Keystone versions KeystoneV1 to V3 and the tenant kinds TENANT_ID and TENANT_NAME.
	/// </summary>
	[Serializable]
	public class OpenStackSettings : Settings
	{
		public enum AuthTypes
		{
			Keystone_v_1_0,
			Keystone_v_2_0,
			Keystone_v_3_0,
			KeystoneV1 = Keystone_v_1_0,
			KeystoneV2 = Keystone_v_2_0,
			KeystoneV3 = Keystone_v_3_0
		}

		public enum TenantTypes
		{
			NAME,
			ID,
			TENANT_NAME = NAME,
			TENANT_ID = ID
		}

		public enum KeyTypes
		{
			ID,
			NAME
		}

		public OpenStackSettings()
		{
			CloudType = CloudType.OpenStack;
		}

		public string UserName { get; set; }

		public string ApiKeyEncrypted { get; set; }

		public string AuthEndpoint { get; set; }

		public AuthTypes AuthType { get; set; }

		public string Tenant { get; set; }

		public TenantTypes TenantType { get; set; }

		public bool UseInternalUrls { get; set; }

		public string Domain { get; set; }

		public KeyTypes DomainType { get; set; }

		public string Project { get; set; }

		public KeyTypes ProjectType { get; set; }

		public bool UseScope { get; set; }

		[XmlIgnore]
		public string ApiKey
		{
			get { return Decrypt(ApiKeyEncrypted); }
			set { ApiKeyEncrypted = Encrypt(value); }
		}
	}
}
