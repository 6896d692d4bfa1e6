/// <summary>
/// Makes the clients that work on an account's buckets and objects.
/// </summary>
// ReSharper disable once CheckNamespace
public static class ClientFactory
{
    /// <summary>
    /// The client that reads and sets the access lists of a bucket and its objects.
    /// </summary>
    public static ObjectAclClient GetCounterUploader(CloudSession connection)
    {
        return new ObjectAclClient(connection.GetClient());
    }

    /// <summary>
    /// The factory of the account's CloudFront distributions.
    /// </summary>
    public static DistributionFactory CreateDistributionFactory(CloudSession connection)
    {
        return new DistributionFactory(connection);
    }

    /// <summary>
    /// The bucket and key of an object's address at Amazon S3 (virtual-hosted
    /// https://bucket.s3[.region].amazonaws.com/key or path style https://s3[.region].amazonaws.com/bucket/key).
    /// </summary>
    public static bool TryParseUrl(string url, out string bucketName, out string key)
    {
        bucketName = key = null;
        System.Uri uri;
        if (string.IsNullOrEmpty(url) || !System.Uri.TryCreate(url, System.UriKind.Absolute, out uri) || !uri.Host.EndsWith(".amazonaws.com"))
            return false;
        string path = System.Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/'));
        int s3 = uri.Host.IndexOf(".s3", System.StringComparison.Ordinal);
        if (s3 > 0)
        {
            bucketName = uri.Host.Substring(0, s3);
            key = path;
        }
        else if (uri.Host.StartsWith("s3") && path.IndexOf('/') > 0)
        {
            bucketName = path.Substring(0, path.IndexOf('/'));
            key = path.Substring(bucketName.Length + 1);
        }
        return !string.IsNullOrEmpty(bucketName) && !string.IsNullOrEmpty(key);
    }

    /// <summary>
    /// A link to the object signed with the account that is valid for the time given; a download
    /// link has the browser save the object. The response header overrides are left out when null.
    /// </summary>
    public static string GenerateUrl(CloudSession session, string bucketName, string key, string versionId, UrlType type, System.TimeSpan expires,
        string contentType, string contentDisposition, string cacheControl, string contentEncoding)
    {
        var request = new Amazon.S3.Model.GetPreSignedUrlRequest
        {
            BucketName = bucketName,
            Key = key,
            Expires = System.DateTime.UtcNow.Add(expires),
            Verb = Amazon.S3.HttpVerb.GET
        };
        if (!string.IsNullOrEmpty(versionId))
            request.VersionId = versionId;
        request.ResponseHeaderOverrides.ContentType = contentType;
        request.ResponseHeaderOverrides.ContentDisposition = contentDisposition ?? (type == UrlType.Download ? "attachment" : null);
        request.ResponseHeaderOverrides.CacheControl = cacheControl;
        request.ResponseHeaderOverrides.ContentEncoding = contentEncoding;
        return session.Client.GetPreSignedURL(request);
    }
}
