using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Amazon Glacier account in the GovCloud region.
	/// </summary>
	[Serializable]
	public class AmazonGlacierGovCloudSettings : GlacierSettings
	{
		public AmazonGlacierGovCloudSettings()
		{
			CloudType = CloudType.Glacier;
		}
	}
}
