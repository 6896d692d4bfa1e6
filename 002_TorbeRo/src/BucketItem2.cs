/// <summary>
/// A bucket of an S3 account.
/// </summary>
// ReSharper disable once CheckNamespace
public class BucketItem2 : S3Folder
{
    public BucketItem2(CloudSession session, Bucket parent, string bucketName)
        : base(session, parent, bucketName, string.Empty)
    {
    }
}
