namespace TorbeRo.Client.IO
{
	/// <summary>
	/// What a storage item is: the account root, a bucket or container, a folder or a file. The
	/// S3-compatible clients' nodes name the root and a bucket S3Root and S3Bucket, and add buckets
	/// shared by other accounts, folders stored as marker objects and folders only implied by keys.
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
		RemoteObject,
		S3ExternalBucket,
		S3Directory,
		S3VirtualDirectory,
		S3Root = Root,
		S3Bucket = Bucket
	}
}
