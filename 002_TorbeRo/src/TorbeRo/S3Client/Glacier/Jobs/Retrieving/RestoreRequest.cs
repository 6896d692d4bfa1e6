namespace TorbeRo.S3Client.Glacier.Jobs.Retrieving
{
	/// <summary>
	/// One rule of a data retrieval policy: its strategy and, for BytesPerHour, the bytes an hour
	/// that retrievals may reach.
	/// </summary>
	public class RestoreRequest
	{
		private GlacierRetrievalStrategy m_strategy;
		private long m_bytesPerHour;

		public GlacierRetrievalStrategy GetStrategy()
		{
			return m_strategy;
		}

		public void SetStrategy(GlacierRetrievalStrategy strategy)
		{
			m_strategy = strategy;
		}

		public long GetBytesPerHour()
		{
			return m_bytesPerHour;
		}

		public void SetBytesPerHour(long bytesPerHour)
		{
			m_bytesPerHour = bytesPerHour;
		}
	}
}
