using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The bucket's CloudFront distributions: those whose origin it is.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class BucketItem2
{
    public List<CloudFrontDistribution2> GetDistributions()
    {
        return ClientFactory.CreateDistributionFactory(m_session).GetDistributions(BucketName, false).Cast<CloudFrontDistribution2>().ToList();
    }

    public List<StreamingDistribution> GetStreamingDistributions()
    {
        return ClientFactory.CreateDistributionFactory(m_session).GetDistributions(BucketName, true).Cast<StreamingDistribution>().ToList();
    }
}
