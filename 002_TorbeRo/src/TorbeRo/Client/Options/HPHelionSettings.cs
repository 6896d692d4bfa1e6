using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an HP Helion object storage account, which speaks the OpenStack Swift protocol.
	/// </summary>
	[Serializable]
	public class HPHelionSettings : OpenStackSettings
	{
		public HPHelionSettings()
		{
			CloudType = CloudType.HPHelion;
		}
	}
}
