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

		/// <summary>
		/// The serial number of the account's MFA device; without one, MFA delete can't be changed.
		/// </summary>
		public string MFASerialNumber { get; set; }

		public bool UseMFA
		{
			get { return !string.IsNullOrEmpty(MFASerialNumber); }
		}
	}
}
