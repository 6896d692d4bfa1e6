using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a LeoNovus S3 storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class LeoNovusS3Settings : S3SettingsBase
	{
		public LeoNovusS3Settings()
		{
			CloudType = CloudType.Leonovus;
		}
	}
}
