using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The kind of storage of an Amazon S3 account, and the region (the AWS system name, such as
	/// us-east-1) it signs its requests for.
	/// </summary>
	public partial class S3Settings
	{
		public S3Settings()
		{
			CloudType = CloudType.Amazon;
		}

		public string Region { get; set; }
	}
}
