using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a CloudIt storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class CloudItSettings : S3SettingsBase
	{
		public CloudItSettings()
		{
			CloudType = CloudType.CloudIt;
		}
	}
}
