using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a SoftLayer object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class SoftLayerSettings : OpenStackSettings
	{
		public SoftLayerSettings()
		{
			CloudType = CloudType.SoftLayer;
		}
	}
}
