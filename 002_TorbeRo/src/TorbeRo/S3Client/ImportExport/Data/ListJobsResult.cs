using System.Collections.Generic;

namespace TorbeRo.S3Client.ImportExport.Data
{
	/// <summary>
	/// The jobs of the account.
	/// </summary>
	public class ListJobsResult
	{
		public ListJobsResult()
		{
			Jobs = new List<JobMember>();
		}

		public List<JobMember> Jobs { get; private set; }
	}
}
