using System.Linq;
using Amazon.S3.Model;

namespace TorbeRo.Client.Security
{
    /// <summary>
    /// The access list of a bucket (empty key) or of an object, as read from the service.
    /// </summary>
    public class BucketAclDescriptor : FakeCloudClientACL
    {
        public BucketAclDescriptor(CloudSession connection, string bucket, string key, string versionId)
        {
            S3AccessControlList acl = ClientFactory.GetCounterUploader(connection).GetCounterOwner(bucket, key, versionId);
            Owner = acl.Owner.Id;
            Grants = acl.Grants.Select(g => (g.Grantee.CanonicalUser ?? g.Grantee.URI ?? g.Grantee.EmailAddress) + " " + g.Permission).ToList();
        }
    }
}
