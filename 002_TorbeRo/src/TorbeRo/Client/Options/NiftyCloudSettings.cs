using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a NIFTY Cloud storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class NiftyCloudSettings : S3SettingsBase
	{
		public NiftyCloudSettings()
		{
			CloudType = CloudType.NiftyCloud;
		}
	}
}
