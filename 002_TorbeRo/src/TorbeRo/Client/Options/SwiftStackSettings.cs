using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a SwiftStack object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class SwiftStackSettings : OpenStackSettings
	{
		public SwiftStackSettings()
		{
			CloudType = CloudType.SwiftStack;
		}
	}
}
