using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Amazon Glacier account.
	/// </summary>
	[Serializable]
	public class AmazonGlacierSettings : GlacierSettings
	{
		public AmazonGlacierSettings()
		{
			CloudType = CloudType.Glacier;
		}
	}
}
