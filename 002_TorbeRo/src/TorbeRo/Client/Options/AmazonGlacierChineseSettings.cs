using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Amazon Glacier account in the China regions.
	/// </summary>
	[Serializable]
	public class AmazonGlacierChineseSettings : GlacierSettings
	{
		public AmazonGlacierChineseSettings()
		{
			CloudType = CloudType.GlacierChina;
		}
	}
}
