namespace TorbeRo.Client.IO
{
	/// <summary>
	/// What a storage item is: the account root, a bucket, a folder in a bucket or a file.
	/// </summary>
	public enum ObjectType
	{
		Root,
		Bucket,
		Folder,
		File
	}
}
