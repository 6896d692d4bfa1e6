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
    /// The bucket as a job names it: its name and the region it is in.
    /// </summary>
    public TorbeRo.S3Client.ImportExport.LookupResult GetJobBucket()
    {
        string region = m_session.Client.GetBucketLocation(BucketName).Location.Value;
        return new TorbeRo.S3Client.ImportExport.LookupResult(BucketName, string.IsNullOrEmpty(region) ? "us-east-1" : region);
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

        /// <summary>
        /// Has whoever downloads from the bucket pay for it, or its owner.
        /// </summary>
        public void SetS3RequesterPays(string bucketName, bool enabled)
        {
            m_session.Client.PutBucketRequestPayment(new PutBucketRequestPaymentRequest
            {
                BucketName = bucketName,
                RequestPaymentConfiguration = new RequestPaymentConfiguration { Payer = enabled ? "Requester" : "BucketOwner" }
            });
        }

        /// <summary>
        /// The settings of the account.
        /// </summary>
        public TorbeRo.Client.Options.Settings Settings()
        {
            return m_session.GetSettings();
        }
    }
}
