using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a OneDrive for Business account.
	/// </summary>
	[Serializable]
	public class OneDriveBusinessSettings : Settings
	{
		public OneDriveBusinessSettings()
		{
			CloudType = CloudType.OneDriveBusiness;
		}
	}
}
