namespace TorbeRo.S3Client.Glacier.Jobs.Retrieving
{
	/// <summary>
	/// A read or save of retrieval policies that a newer one cancels.
	/// </summary>
	public class RetrievalTask : AclOptions
	{
	}
}
