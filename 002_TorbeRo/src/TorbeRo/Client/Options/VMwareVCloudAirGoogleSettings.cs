using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a vCloud Air object storage account on Google Cloud Platform, used through its S3-compatible interface.
	/// </summary>
	[Serializable]
	public class VMwareVCloudAirGoogleSettings : S3Settings
	{
		public VMwareVCloudAirGoogleSettings()
		{
			CloudType = CloudType.vCloudAirgoogle;
		}
	}
}
