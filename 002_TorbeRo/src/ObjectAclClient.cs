using System.Collections.Generic;
using Amazon.S3;
using Amazon.S3.Model;
using TorbeRo.Client.Security;

/// <summary>
/// Reads and sets the access lists of a bucket and its objects, and lists the objects.
/// </summary>
// ReSharper disable once CheckNamespace
public class ObjectAclClient
{
    private readonly AmazonS3Client m_client;

    public ObjectAclClient(AmazonS3Client client)
    {
        m_client = client;
    }

    /// <summary>
    /// The access list, with its owner, of the bucket (no key) or of an object.
    /// </summary>
    public S3AccessControlList GetCounterOwner(string bucket, string key, string versionId = null)
    {
        return m_client.GetACL(new GetACLRequest { BucketName = bucket, Key = key, VersionId = versionId }).AccessControlList;
    }

    /// <summary>
    /// Every object of the bucket whose key starts with the prefix (all of them when it is null),
    /// page by page.
    /// </summary>
    public List<BucketAclEntry> ListCounterContent(string bucket, string prefix)
    {
        var entries = new List<BucketAclEntry>();
        var request = new ListObjectsV2Request { BucketName = bucket, Prefix = prefix };
        ListObjectsV2Response response;
        do
        {
            response = m_client.ListObjectsV2(request);
            foreach (S3Object item in response.S3Objects)
                entries.Add(new BucketAclEntry { Name = item.Key, ModificationDate = item.LastModified });
            request.ContinuationToken = response.NextContinuationToken;
        }
        while (response.IsTruncated);
        return entries;
    }

    /// <summary>
    /// Puts the access list on an object (the given version, or the latest when null); with an
    /// expected bucket owner the service refuses the request for a bucket of another owner.
    /// </summary>
    public void SetCounterOwner(string bucket, string key, string versionId, S3AccessControlList acl, string expectedBucketOwner)
    {
        m_client.PutACL(new PutACLRequest
        {
            BucketName = bucket, Key = key, VersionId = versionId, AccessControlList = acl, ExpectedBucketOwner = expectedBucketOwner
        });
    }
}
