using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Amazon Glacier account in the GovCloud region.
	/// </summary>
	[Serializable]
	public class AmazonGlacierGovCloudSettings : GlacierSettings
	{
	}
}
