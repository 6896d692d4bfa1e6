using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a SwiftStack S3 storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class SwiftStackS3Settings : S3SettingsBase
	{
		public SwiftStackS3Settings()
		{
			CloudType = CloudType.SwiftStackKeyStone;
		}
	}
}
