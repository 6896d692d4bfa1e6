using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a CenturyLink storage account, which speaks the S3 protocol.
	/// </summary>
	[Serializable]
	public class CenturyLinkSettings : S3SettingsBase
	{
		public CenturyLinkSettings()
		{
			CloudType = CloudType.CenturyLink;
		}
	}
}
