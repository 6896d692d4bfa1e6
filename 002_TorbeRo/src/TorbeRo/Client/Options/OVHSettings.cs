using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an OVH object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class OVHSettings : OpenStackSettings
	{
		public OVHSettings()
		{
			CloudType = CloudType.OVH;
		}
	}
}
