using System.Net;
using Amazon.S3;
using Amazon.S3.Model;

/// <summary>
/// A bucket of an S3 account, with what its row shows: public, website, requester pays.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class BucketItem2 : S3Folder
{
    private const string AllUsers = "http://acs.amazonaws.com/groups/global/AllUsers";

    public BucketItem2(CloudSession session, Bucket parent, string bucketName)
        : base(session, parent, bucketName, string.Empty)
    {
    }

    /// <summary>
    /// True when everyone is granted access to the bucket.
    /// </summary>
    public bool IsPublic()
    {
        foreach (S3Grant grant in m_session.Client.GetACL(BucketName).AccessControlList.Grants)
        {
            if (grant.Grantee.URI == AllUsers)
                return true;
        }
        return false;
    }

    /// <summary>
    /// True when the bucket is set up as a website.
    /// </summary>
    public bool HasStaticWebSite()
    {
        try
        {
            m_session.Client.GetBucketWebsite(BucketName);
            return true;
        }
        catch (AmazonS3Exception ex)
        {
            if (ex.StatusCode == HttpStatusCode.NotFound)
                return false;
            throw;
        }
    }

    public override TorbeRo.Client.Security.CloudClientACL GetACL()
    {
        return new TorbeRo.Client.Security.S3AccessList(m_session, BucketName, null);
    }

    public BucketUserOptions GeneralUserOptions()
    {
        return new BucketUserOptions(m_session);
    }

    /// <summary>
    /// The account's per-bucket settings as S3 keeps them.
    /// </summary>
    public class BucketUserOptions
    {
        private readonly CloudSession m_session;

        public BucketUserOptions(CloudSession session)
        {
            m_session = session;
        }

        /// <summary>
        /// True when whoever downloads from the bucket pays for it.
        /// </summary>
        public bool IsS3RequesterPaysEnabled(string bucketName)
        {
            return m_session.Client.GetBucketRequestPayment(bucketName).Payer == "Requester";
        }
    }
}
