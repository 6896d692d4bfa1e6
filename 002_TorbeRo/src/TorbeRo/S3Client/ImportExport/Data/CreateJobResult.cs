namespace TorbeRo.S3Client.ImportExport.Data
{
	/// <summary>
	/// What the service answers to a new or updated job: its id, the signature and the signature
	/// file that goes on the device, and its warning.
	/// </summary>
	public class CreateJobResult
	{
		public string JobId { get; set; }

		public JobType JobType { get; set; }

		public string Signature { get; set; }

		public string SignatureFileContents { get; set; }

		public string WarningMessage { get; set; }
	}
}
