namespace TorbeRo.S3Client.ImportExport.Data
{
	/// <summary>
	/// What a job does: data shipped on a device into a bucket, or out of one onto it.
	/// </summary>
	public enum JobType
	{
		Import,
		Export
	}
}
