namespace TorbeRo.S3Client.S3
{
	/// <summary>
	/// The storage classes lifecycle rules move objects to, by their S3 names.
	/// </summary>
	public enum StorageClass
	{
		STANDARD_IA,
		GLACIER
	}
}
