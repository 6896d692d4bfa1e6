namespace TorbeRo.S3Client.Glacier.Jobs.Retrieving
{
	/// <summary>
	/// The strategy of a data retrieval rule, by the name the service gives it.
	/// </summary>
	public enum GlacierRetrievalStrategy
	{
		None,
		FreeTier,
		BytesPerHour
	}
}
