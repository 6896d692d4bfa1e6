namespace TorbeRo.S3Client.Data
{
	/// <summary>
	/// Whether a bucket keeps versions of its objects and asks for an MFA code to delete them.
	/// </summary>
	public class BucketVersioningInfo
	{
		public enum BucketVersioningInfoStatus
		{
			Off,
			Enabled,
			Suspended
		}

		/// <summary>
		/// Versioning on or suspended.
		/// </summary>
		public BucketVersioningInfo(bool enabled, bool mfaEnabled)
			: this(enabled ? BucketVersioningInfoStatus.Enabled : BucketVersioningInfoStatus.Suspended, mfaEnabled)
		{
		}

		public BucketVersioningInfo(BucketVersioningInfoStatus status, bool mfaEnabled)
		{
			Status = status;
			MfaEnabled = mfaEnabled;
		}

		public BucketVersioningInfoStatus Status { get; private set; }

		public bool MfaEnabled { get; private set; }
	}
}
