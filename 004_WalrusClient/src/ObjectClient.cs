/*
 * Folder-level client for one bucket that keeps a nullable versioning flag and deletes its bucket
 * through a ChunkStore built by RequestFactory.
 */
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;

public class ObjectClient: WalrusFolder
{
    public new bool? GetBucketName() => versioningEnabled;
    public void SetVersioningEnabled(bool? enabled) => versioningEnabled = enabled;

    public ObjectClient(Settings settings) : base(settings)
    {
    }

    /// <summary>
    /// After the base constructor runs, sets the bucket name and marks this node as a Bucket.
    /// </summary>
    public ObjectClient(Settings settings, string bucketName) : base(settings, bucketName, null)
    {
        SetBucketName(bucketName);
        SetNodeType(ObjectType.Bucket);
    }

    public override void Delete(DeleteObjectRequest request)
    {
        ChunkStore store = RequestFactory.CreateClientWithOptions(GetSettings(), GetItemInfo().IsExternal());
        store.DeleteBucket(bucketName);
    }

    private bool? versioningEnabled;
}
