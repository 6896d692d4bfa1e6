using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a LeoNovus archive account.
	/// </summary>
	[Serializable]
	public class LeoNovusSettings : GlacierSettings
	{
		public LeoNovusSettings()
		{
			CloudType = CloudType.LeoNovus;
		}
	}
}
