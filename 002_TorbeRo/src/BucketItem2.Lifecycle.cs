using Amazon.S3;
using Amazon.S3.Model;
using TorbeRo.S3Client.Data;

/// <summary>
/// A bucket's versioning state, read from S3.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class BucketItem2
{
    public BucketVersioningInfo GetVersioningInfo()
    {
        GetBucketVersioningResponse response = m_session.Client.GetBucketVersioning(new GetBucketVersioningRequest { BucketName = BucketName });
        VersionStatus status = response.VersioningConfig.Status;
        return new BucketVersioningInfo(
            status == VersionStatus.Enabled ? BucketVersioningInfo.BucketVersioningInfoStatus.Enabled
                : status == VersionStatus.Suspended ? BucketVersioningInfo.BucketVersioningInfoStatus.Suspended : BucketVersioningInfo.BucketVersioningInfoStatus.Off,
            response.VersioningConfig.EnableMfaDelete);
    }
}
