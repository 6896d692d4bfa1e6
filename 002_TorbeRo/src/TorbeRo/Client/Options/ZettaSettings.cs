using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Zetta object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class ZettaSettings : OpenStackSettings
	{
		public ZettaSettings()
		{
			CloudType = CloudType.Zetta;
		}
	}
}
