using System;

namespace TorbeRo.S3Client.ImportExport.Data
{
	/// <summary>
	/// One job of the account's job list.
	/// </summary>
	public class JobMember
	{
		public string JobId { get; set; }

		public JobType JobType { get; set; }

		public string JobTypeString
		{
			get { return JobType.ToString(); }
		}

		public DateTime CreationDate { get; set; }

		public bool IsCanceled { get; set; }
	}
}
