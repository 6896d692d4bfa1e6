using System.Collections.Generic;
using System.Net;
using Amazon.S3;
using Amazon.S3.Model;
using TorbeRo.S3Client.Data;
using TorbeRo.S3Client.S3;
using LifecycleConfiguration = TorbeRo.S3Client.Data.LifecycleConfiguration;
using LifecycleRule = TorbeRo.S3Client.Data.LifecycleRule;
using LifecycleTransition = TorbeRo.S3Client.Data.LifecycleTransition;

/// <summary>
/// A bucket's versioning state and its lifecycle rules, read from and written to S3.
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

    /// <summary>
    /// The bucket's lifecycle rules; a bucket without any gives null, or throws when
    /// throwIfMissing.
    /// </summary>
    public LifecycleConfiguration GetLifecycleConfiguration(ILoadContext context, bool throwIfMissing)
    {
        LifecycleConfiguration configuration;
        try
        {
            configuration = new LifecycleConfiguration { Rules = new List<LifecycleRule>() };
            foreach (Amazon.S3.Model.LifecycleRule rule in m_session.Client.GetLifecycleConfiguration(BucketName).Configuration.Rules)
                configuration.Rules.Add(ToRule(rule));
        }
        catch (AmazonS3Exception ex)
        {
            if (throwIfMissing || ex.StatusCode != HttpStatusCode.NotFound)
                throw;
            return null;
        }
        return configuration;
    }

    /// <summary>
    /// Replaces the bucket's lifecycle rules.
    /// </summary>
    public void SetLifecycleConfiguration(LifecycleConfiguration configuration, ILoadContext context)
    {
        var rules = new List<Amazon.S3.Model.LifecycleRule>();
        foreach (LifecycleRule rule in configuration.Rules)
            rules.Add(ToS3Rule(rule));
        m_session.Client.PutLifecycleConfiguration(new PutLifecycleConfigurationRequest
        {
            BucketName = BucketName,
            Configuration = new Amazon.S3.Model.LifecycleConfiguration { Rules = rules }
        });
    }

    /// <summary>
    /// Takes all lifecycle rules off the bucket.
    /// </summary>
    public void DeleteLifecycleConfiguration(ILoadContext context)
    {
        m_session.Client.DeleteLifecycleConfiguration(BucketName);
    }

    private static LifecycleRule ToRule(Amazon.S3.Model.LifecycleRule s3Rule)
    {
        var prefix = s3Rule.Filter == null ? null : s3Rule.Filter.LifecycleFilterPredicate as LifecyclePrefixPredicate;
        var rule = new LifecycleRule
        {
            Prefix = prefix != null ? prefix.Prefix ?? string.Empty : s3Rule.Prefix ?? string.Empty,
            Enabled = s3Rule.Status == LifecycleRuleStatus.Enabled
        };
        if (s3Rule.Transitions != null && s3Rule.Transitions.Count > 0)
        {
            rule.Transition = new List<LifecycleTransition>();
            foreach (Amazon.S3.Model.LifecycleTransition transition in s3Rule.Transitions)
                rule.Transition.Add(new LifecycleTransition(Days(transition.Days), transition.Date != default(System.DateTime) ? transition.Date : (System.DateTime?)null, ToStorageClass(transition.StorageClass)));
        }
        if (s3Rule.Expiration != null && (s3Rule.Expiration.Days > 0 || s3Rule.Expiration.Date != default(System.DateTime)))
            rule.Expiration = new LifecycleExpiration { Days = Days(s3Rule.Expiration.Days), Date = s3Rule.Expiration.Date != default(System.DateTime) ? s3Rule.Expiration.Date : (System.DateTime?)null };
        if (s3Rule.NoncurrentVersionTransitions != null && s3Rule.NoncurrentVersionTransitions.Count > 0)
        {
            rule.NoncurrentVersionTransition = new List<LifecycleNoncurrentVersionTransition>();
            foreach (Amazon.S3.Model.LifecycleRuleNoncurrentVersionTransition transition in s3Rule.NoncurrentVersionTransitions)
                rule.NoncurrentVersionTransition.Add(new LifecycleNoncurrentVersionTransition(transition.NoncurrentDays, ToStorageClass(transition.StorageClass)));
        }
        if (s3Rule.NoncurrentVersionExpiration != null && s3Rule.NoncurrentVersionExpiration.NoncurrentDays > 0)
            rule.NoncurrentVersionExpiration = new LifecycleNoncurrentVersionExpiration { Days = s3Rule.NoncurrentVersionExpiration.NoncurrentDays };
        return rule;
    }

    private static Amazon.S3.Model.LifecycleRule ToS3Rule(LifecycleRule rule)
    {
        var s3Rule = new Amazon.S3.Model.LifecycleRule
        {
            Filter = new LifecycleFilter { LifecycleFilterPredicate = new LifecyclePrefixPredicate { Prefix = rule.Prefix } },
            Status = rule.Enabled ? LifecycleRuleStatus.Enabled : LifecycleRuleStatus.Disabled
        };
        if (rule.Transition != null)
        {
            foreach (LifecycleTransition transition in rule.Transition)
            {
                var s3Transition = new Amazon.S3.Model.LifecycleTransition { StorageClass = S3StorageClass.FindValue(transition.StorageClass.ToString()) };
                if (transition.Days != null)
                    s3Transition.Days = transition.Days.Value;
                else
                    s3Transition.Date = transition.Date.Value;
                s3Rule.Transitions.Add(s3Transition);
            }
        }
        if (rule.Expiration != null)
        {
            s3Rule.Expiration = new LifecycleRuleExpiration();
            if (rule.Expiration.Days != null)
                s3Rule.Expiration.Days = rule.Expiration.Days.Value;
            else
                s3Rule.Expiration.Date = rule.Expiration.Date.Value;
        }
        if (rule.NoncurrentVersionTransition != null)
        {
            foreach (LifecycleNoncurrentVersionTransition transition in rule.NoncurrentVersionTransition)
                s3Rule.NoncurrentVersionTransitions.Add(new LifecycleRuleNoncurrentVersionTransition { NoncurrentDays = transition.Days.Value, StorageClass = S3StorageClass.FindValue(transition.StorageClass.ToString()) });
        }
        if (rule.NoncurrentVersionExpiration != null)
            s3Rule.NoncurrentVersionExpiration = new LifecycleRuleNoncurrentVersionExpiration { NoncurrentDays = rule.NoncurrentVersionExpiration.Days.Value };
        return s3Rule;
    }

    private static int? Days(int days)
    {
        return days > 0 ? days : (int?)null;
    }

    private static StorageClass ToStorageClass(S3StorageClass storageClass)
    {
        return storageClass == S3StorageClass.Glacier ? StorageClass.GLACIER : StorageClass.STANDARD_IA;
    }
}
