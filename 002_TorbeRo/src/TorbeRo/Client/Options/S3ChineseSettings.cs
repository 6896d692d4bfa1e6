using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Amazon S3 account in the China regions.
	/// </summary>
	[Serializable]
	public class S3ChineseSettings : S3Settings
	{
		public S3ChineseSettings()
		{
			CloudType = CloudType.AmazonChina;
		}
	}
}
