namespace TorbeRo.S3Client.Data
{
	/// <summary>
	/// Whether S3 tells an SNS topic when it loses an object stored with reduced redundancy, and
	/// the topic (its ARN, or a name the topic is made under).
	/// </summary>
	public class RRSNotification
	{
		public bool Enabled { get; set; }

		public string Topic { get; set; }
	}
}
