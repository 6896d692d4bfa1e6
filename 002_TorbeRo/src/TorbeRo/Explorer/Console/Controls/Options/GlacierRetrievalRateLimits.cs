namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// The data retrieval policy the retrieval policy panel offers.
	/// </summary>
	public enum GlacierRetrievalRateLimits
	{
		None,
		FreeTier,
		BytesPerHour
	}
}
