using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an HP Cloud object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class HPCloudSettings : OpenStackSettings
	{
		public HPCloudSettings()
		{
			CloudType = CloudType.HPCloud;
		}
	}
}
