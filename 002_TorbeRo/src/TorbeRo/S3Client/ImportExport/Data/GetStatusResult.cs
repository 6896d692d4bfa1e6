using System;

namespace TorbeRo.S3Client.ImportExport.Data
{
	/// <summary>
	/// The status of one job, as the service reports it.
	/// </summary>
	public class GetStatusResult
	{
		public string JobId { get; set; }

		public JobType JobType { get; set; }

		public DateTime CreationDate { get; set; }

		public string LocationCodeString { get; set; }

		public string LocationMessage { get; set; }

		public string ProgressCodeString { get; set; }

		public string ProgressMessage { get; set; }

		public string Carrier { get; set; }

		public string TrackingNumber { get; set; }

		public string LogBucket { get; set; }

		public string LogKey { get; set; }

		public string Signature { get; set; }

		public string SignatureFileContents { get; set; }

		public string CurrentManifest { get; set; }

		public string AwsShippingAddress { get; set; }

		public string WarningMessage { get; set; }
	}
}
