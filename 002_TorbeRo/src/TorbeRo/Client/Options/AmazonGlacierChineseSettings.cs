using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Amazon Glacier account in the China regions.
	/// </summary>
	[Serializable]
	public class AmazonGlacierChineseSettings : GlacierSettings
	{
	}
}
