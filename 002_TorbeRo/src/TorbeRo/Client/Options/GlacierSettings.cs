using System;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an account on an archive service that speaks the Glacier protocol.
	/// </summary>
	[Serializable]
	public class GlacierSettings : Settings
	{
	}
}
