using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Rackspace Cloud Files account, in the US or the European cloud.
	/// </summary>
	[Serializable]
	public class RackSpaceSettings : OpenStackSettings
	{
		public RackSpaceSettings()
		{
			CloudType = CloudType.Rackspace;
		}

		public AccountType AccountType { get; set; }
	}
}
