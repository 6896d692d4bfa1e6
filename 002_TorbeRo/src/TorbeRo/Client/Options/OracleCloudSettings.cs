using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Oracle Storage Cloud account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class OracleCloudSettings : OpenStackSettings
	{
		public OracleCloudSettings()
		{
			CloudType = CloudType.OracleCloud;
		}
	}
}
