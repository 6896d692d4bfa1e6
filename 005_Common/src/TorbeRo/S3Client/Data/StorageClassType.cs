namespace TorbeRo.S3Client.Data
{
	/// <summary>
	/// How S3 stores an object.
	/// </summary>
	public enum StorageClassType
	{
		Standard,
		ReducedRedundancy,
		StandardIA
	}
}
