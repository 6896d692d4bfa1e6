namespace TorbeRo.S3Client.S3
{
	/// <summary>
	/// How S3 encrypts uploaded objects at rest: not at all, with keys S3 manages, or with a KMS key.
	/// </summary>
	public enum ServerSideEncryption
	{
		None,
		AWSManaged,
		KMSManaged
	}
}
