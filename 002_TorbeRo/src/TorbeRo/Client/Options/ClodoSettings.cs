using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Clodo object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class ClodoSettings : OpenStackSettings
	{
		public ClodoSettings()
		{
			CloudType = CloudType.Clodo;
		}
	}
}
