using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a OneDrive account.
	/// </summary>
	[Serializable]
	public class OneDriveSettings : Settings
	{
		public OneDriveSettings()
		{
			CloudType = CloudType.OneDrive;
		}
	}
}
