using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a dinCloud storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class DinCloudSettings : S3SettingsBase
	{
		public DinCloudSettings()
		{
			CloudType = CloudType.DinCloud;
		}
	}
}
