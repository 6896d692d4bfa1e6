namespace TorbeRo.S3Client.ImportExport
{
	/// <summary>
	/// What is looked up about a bucket when it is chosen for a job: its name and region.
	/// </summary>
	public class LookupResult
	{
		private readonly string m_bucket;
		private readonly string m_region;

		public LookupResult(string bucket, string region)
		{
			m_bucket = bucket;
			m_region = region;
		}

		/// <summary>
		/// The job's comment for the bucket: its name and region.
		/// </summary>
		public string GetComment()
		{
			return string.Format("{0} ({1})", m_bucket, m_region);
		}
	}
}
