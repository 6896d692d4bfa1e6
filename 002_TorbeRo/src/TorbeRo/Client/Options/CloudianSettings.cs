using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Cloudian storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class CloudianSettings : S3SettingsBase
	{
		public CloudianSettings()
		{
			CloudType = CloudType.Cloudian;
		}
	}
}
