using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Auro object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class AuroSettings : OpenStackSettings
	{
		public AuroSettings()
		{
			CloudType = CloudType.Auro;
		}
	}
}
