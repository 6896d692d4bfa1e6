using System;
using System.Collections.Generic;
using Amazon.S3;
using Amazon.S3.Model;
using TorbeRo.Base.HttpUtil;

/// <summary>
/// An S3 object's versions, HTTP headers and web address.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class S3FileItem
{
    private StorageItem[] m_versions;
    private bool m_latest = true;
    private bool m_deleteMarker;
    private int m_number;

    /// <summary>
    /// The version this item is; null for the object as it is now.
    /// </summary>
    public string VersionId { get; private set; }

    /// <summary>
    /// Every version of the object, newest first, numbered from the oldest; kept until ResetVersions.
    /// </summary>
    public override StorageItem[] GetVersions(ILoadContext context)
    {
        if (m_versions != null)
            return m_versions;
        var versions = new List<S3FileItem>();
        var request = new ListVersionsRequest { BucketName = BucketName, Prefix = m_key };
        ListVersionsResponse response;
        do
        {
            response = m_session.Client.ListVersions(request);
            foreach (S3ObjectVersion version in response.Versions)
            {
                if (version.Key != m_key)
                    continue;
                versions.Add(new S3FileItem(m_session, ParentItem, BucketName, m_key)
                {
                    VersionId = version.VersionId,
                    m_latest = version.IsLatest,
                    m_deleteMarker = version.IsDeleteMarker,
                    Size = version.Size,
                    TimeStamp = version.LastModified.ToUniversalTime()
                });
            }
            request.KeyMarker = response.NextKeyMarker;
            request.VersionIdMarker = response.NextVersionIdMarker;
        }
        while (response.IsTruncated && (context == null || !context.Cancelled));
        for (int i = 0; i < versions.Count; i++)
            versions[i].m_number = versions.Count - i;
        return m_versions = versions.ToArray();
    }

    public override void ResetVersions()
    {
        m_versions = null;
    }

    public override int GetVersionNumber()
    {
        return m_number;
    }

    public override bool IsCurrentVersion()
    {
        return m_latest;
    }

    public override bool IsDeleteMarker()
    {
        return m_deleteMarker;
    }

    /// <summary>
    /// Makes this version the current one: a copy of it becomes the newest version.
    /// </summary>
    public void Restore()
    {
        m_session.Client.CopyObject(new CopyObjectRequest
        {
            SourceBucket = BucketName, SourceKey = m_key, SourceVersionId = VersionId,
            DestinationBucket = BucketName, DestinationKey = m_key
        });
    }

    /// <summary>
    /// The headers S3 serves the object (or this version) with: the ones a request may set and the
    /// metadata, then the ones S3 sets itself, marked as system headers. Setting copies the object
    /// onto itself with the set, the headers it has kept or merged as the set's Keep says.
    /// </summary>
    public override HeaderDictionary Headers
    {
        get
        {
            GetObjectMetadataResponse response = m_session.Client.GetObjectMetadata(new GetObjectMetadataRequest { BucketName = BucketName, Key = m_key, VersionId = VersionId });
            var headers = new HeaderDictionary(KeepHeadersType.Default);
            foreach (string name in response.Headers.Keys)
                headers[name] = new HttpFileHeader(name, response.Headers[name], !HttpFileHeader.Writable.Contains(name));
            foreach (string name in response.Metadata.Keys)
                headers[name] = new HttpFileHeader(name, response.Metadata[name], false);
            headers["ETag"] = new HttpFileHeader("ETag", response.ETag, true);
            headers["Last-Modified"] = new HttpFileHeader("Last-Modified", response.LastModified.ToUniversalTime().ToString("R"), true);
            return headers;
        }
        set
        {
            var written = new HeaderDictionary();
            if (value.Keep == KeepHeadersType.Keep || value.Keep == KeepHeadersType.Merge)
            {
                foreach (HttpFileHeader header in Headers.Values)
                    written[header.Name] = header;
            }
            foreach (HttpFileHeader header in value.Values)
            {
                if (value.Keep != KeepHeadersType.Keep || !written.ContainsKey(header.Name))
                    written[header.Name] = header;
            }
            var request = new CopyObjectRequest
            {
                SourceBucket = BucketName, SourceKey = m_key, SourceVersionId = VersionId,
                DestinationBucket = BucketName, DestinationKey = m_key,
                MetadataDirective = S3MetadataDirective.REPLACE
            };
            foreach (HttpFileHeader header in written.Values)
            {
                if (header.System)
                    continue;
                if (header.Name.StartsWith("x-amz-meta-", StringComparison.OrdinalIgnoreCase))
                    request.Metadata.Add(header.Name, header.Value);
                else
                    request.Headers[header.Name] = header.Value;
            }
            m_session.Client.CopyObject(request);
        }
    }

    /// <summary>
    /// The object's (or this version's) address on the web: signed to be valid until expires, or
    /// plain, which only a public object answers.
    /// </summary>
    public string GetUrl(bool signed, DateTime expires)
    {
        string serviceUrl = m_session.Client.Config.ServiceURL;
        string url = m_session.Client.GetPreSignedURL(new GetPreSignedUrlRequest
        {
            BucketName = BucketName, Key = m_key, VersionId = VersionId, Verb = HttpVerb.GET, Expires = expires,
            Protocol = serviceUrl != null && serviceUrl.StartsWith("http://") ? Protocol.HTTP : Protocol.HTTPS
        });
        return signed ? url : url.Substring(0, url.IndexOf('?'));
    }
}
