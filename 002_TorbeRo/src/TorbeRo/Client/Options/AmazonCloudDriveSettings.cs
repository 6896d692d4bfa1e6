using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Amazon Cloud Drive account.
	/// </summary>
	[Serializable]
	public class AmazonCloudDriveSettings : Settings
	{
	}
}
