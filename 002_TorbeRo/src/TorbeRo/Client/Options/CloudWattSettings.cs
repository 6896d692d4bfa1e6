using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Cloudwatt object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class CloudWattSettings : OpenStackSettings
	{
		public CloudWattSettings()
		{
			CloudType = CloudType.CloudWatt;
		}
	}
}
