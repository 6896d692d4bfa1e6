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

		public GlacierRetrievalStrategy A()
		{
			return m_strategy;
		}

		public void A(GlacierRetrievalStrategy strategy)
		{
			m_strategy = strategy;
		}

		public long a()
		{
			return m_bytesPerHour;
		}

		public void A(long bytesPerHour)
		{
			m_bytesPerHour = bytesPerHour;
		}
	}
}
