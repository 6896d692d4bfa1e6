using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a CloudA object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class CloudASettings : OpenStackSettings
	{
		public CloudASettings()
		{
			CloudType = CloudType.CloudAStorage;
		}
	}
}
