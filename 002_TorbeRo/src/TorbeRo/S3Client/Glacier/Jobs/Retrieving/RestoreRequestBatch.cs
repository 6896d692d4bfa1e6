using System.Collections.Generic;

namespace TorbeRo.S3Client.Glacier.Jobs.Retrieving
{
	/// <summary>
	/// The rules of one region's data retrieval policy.
	/// </summary>
	public class RestoreRequestBatch
	{
		private readonly List<RestoreRequest> m_requests = new List<RestoreRequest>();

		public List<RestoreRequest> GetRequests()
		{
			return m_requests;
		}
	}
}
