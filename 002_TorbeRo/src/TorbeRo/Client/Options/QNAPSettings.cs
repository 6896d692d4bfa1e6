using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a QNAP storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class QNAPSettings : S3SettingsBase
	{
		public QNAPSettings()
		{
			CloudType = CloudType.Qnap;
		}
	}
}
