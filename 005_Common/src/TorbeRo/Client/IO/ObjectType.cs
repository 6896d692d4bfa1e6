namespace TorbeRo.Client.IO
{
	/// <summary>
	/// What a storage item is: the account root, a bucket or container, a folder or a file.
	/// </summary>
	public enum ObjectType
	{
		Root,
		Bucket,
		Folder,
		File,
		Container,
		Pseudofolder,
		BlobBlock,
		BlobPage,
		BlobAppend,
		RemoteObject
	}
}
