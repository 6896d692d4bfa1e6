using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of a LeoNovus archive account.
	/// </summary>
	[Serializable]
	public class LeoNovusSettings : GlacierSettings
	{
	}
}
