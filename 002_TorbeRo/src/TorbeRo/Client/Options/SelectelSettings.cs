using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Selectel object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class SelectelSettings : OpenStackSettings
	{
		public SelectelSettings()
		{
			CloudType = CloudType.Selectel;
		}
	}
}
