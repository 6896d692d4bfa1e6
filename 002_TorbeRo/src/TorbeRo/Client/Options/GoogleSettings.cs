using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a Google Cloud Storage account, used through its S3-compatible interface.
	/// </summary>
	[Serializable]
	public class GoogleSettings : S3Settings
	{
		public GoogleSettings()
		{
			CloudType = CloudType.GDrive;
		}
	}
}
