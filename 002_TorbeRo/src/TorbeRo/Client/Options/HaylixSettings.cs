using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Haylix object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class HaylixSettings : OpenStackSettings
	{
		public HaylixSettings()
		{
			CloudType = CloudType.Haylix;
		}
	}
}
