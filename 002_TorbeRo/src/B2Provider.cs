using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Text;
using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// A Backblaze B2 account, over the B2 native API: signs in with its account ID and application
/// key at the service the appSettings key B2ServiceUrl names (else Backblaze's), and keeps the
/// token and the API and download addresses the sign-in gives.
/// </summary>
// ReSharper disable once CheckNamespace
public class B2Provider : CloudAccount
{
    private Dictionary<string, object> m_session;
    private B2Folder m_root;

    public B2Provider(B2Settings settings)
        : base(settings)
    {
    }

    private Dictionary<string, object> Session
    {
        get
        {
            if (m_session == null)
            {
                var settings = (B2Settings)GetSettings();
                string serviceUrl = ConfigurationManager.AppSettings["B2ServiceUrl"] ?? "https://api.backblazeb2.com";
                string basic = Convert.ToBase64String(Encoding.UTF8.GetBytes(settings.AccountId + ":" + settings.ApplicationKey));
                m_session = RestRequest.Json("GET", serviceUrl.TrimEnd('/') + "/b2api/v2/b2_authorize_account", new Dictionary<string, string> { { "Authorization", "Basic " + basic } }, null);
            }
            return m_session;
        }
    }

    internal string AccountId
    {
        get { return (string)Session["accountId"]; }
    }

    /// <summary>
    /// A call of the B2 API with its JSON arguments.
    /// </summary>
    internal Dictionary<string, object> Call(string operation, Dictionary<string, object> arguments)
    {
        return RestRequest.Json("POST", Session["apiUrl"] + "/b2api/v2/" + operation, Authorization((string)Session["authorizationToken"]), arguments);
    }

    /// <summary>
    /// The content of a file, by bucket and file name.
    /// </summary>
    internal HttpWebResponse Download(string bucket, string fileName)
    {
        return RestRequest.Send("GET", Session["downloadUrl"] + "/file/" + bucket + "/" + Uri.EscapeDataString(fileName).Replace("%2F", "/"), Authorization((string)Session["authorizationToken"]), null, null);
    }

    internal static Dictionary<string, string> Authorization(string token)
    {
        return new Dictionary<string, string> { { "Authorization", token } };
    }

    /// <summary>
    /// The account's buckets.
    /// </summary>
    public override Bucket ConnectedBucket
    {
        get { return m_root ?? (m_root = new B2Folder(this, null, null, string.Empty, string.Empty)); }
    }

    /// <summary>
    /// "bucket/file name": the file when the bucket has one of that name, else a folder.
    /// </summary>
    public override StorageItem FindItem(string path)
    {
        if (string.IsNullOrEmpty(path))
            return ConnectedBucket;
        string bucketName = path.Split('/')[0];
        var bucket = (B2Folder)ConnectedBucket.GetItems().Find(b => b.Name == bucketName);
        if (bucket == null || bucketName.Length == path.Length)
            return bucket;
        string name = path.Substring(bucketName.Length + 1);
        var file = new B2FileItem(this, bucket, bucket.BucketId, bucketName, name);
        return file.Exists ? (StorageItem)file : new B2Folder(this, bucket, bucket.BucketId, bucketName, name);
    }
}
