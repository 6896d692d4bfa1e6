using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Amazon.Runtime;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.S3Client.Glacier.Jobs.Retrieving;

/// <summary>
/// An account on an archive service that speaks the Glacier protocol: its vaults and their
/// archives, over the service's REST API, each request signed with AWS Signature Version 4. The
/// appSettings key GlacierServiceUrl, when set, names the endpoint with its scheme; otherwise the
/// region's Amazon endpoint, over SSL as the account says. Each region of the account keeps its
/// data retrieval policy, which the setting GlacierStandInUrl points at when set.
/// </summary>
// ReSharper disable once CheckNamespace
public class GlacierProvider : CloudAccount, RetrievalStrategy
{
    private BucketItem m_root;
    private Dictionary<RetrievalPolicy, RetrievalPolicy> m_regions;

    public GlacierProvider(GlacierSettings settings, bool option)
        : base(settings)
    {
    }

    protected GlacierSettings Settings
    {
        get { return (GlacierSettings)GetSettings(); }
    }

    /// <summary>
    /// The region requests are signed for.
    /// </summary>
    protected virtual string Region
    {
        get { return "us-east-1"; }
    }

    protected virtual string Endpoint
    {
        get { return EndpointOf(Region, "GlacierServiceUrl"); }
    }

    private string EndpointOf(string region, string setting)
    {
        string serviceUrl = ConfigurationManager.AppSettings[setting];
        if (!string.IsNullOrEmpty(serviceUrl))
            return serviceUrl;
        return (Settings.UseSSL ? "https" : "http") + "://glacier." + region + ".amazonaws.com" + (region.StartsWith("cn-") ? ".cn" : string.Empty);
    }

    /// <summary>
    /// The regions of the account's partition (that of its region), each by itself.
    /// </summary>
    public Dictionary<RetrievalPolicy, RetrievalPolicy> GetRegions()
    {
        if (m_regions == null)
        {
            string partition = Amazon.RegionEndpoint.GetBySystemName(Region).PartitionName;
            m_regions = Amazon.RegionEndpoint.EnumerableAllRegions.Where(r => r.PartitionName == partition)
                .Select(r => new RetrievalPolicy(r)).ToDictionary(r => r, r => r);
        }
        return m_regions;
    }

    public RetrievalPolicyService GetPolicyService()
    {
        return new RetrievalPolicyService(this);
    }

    /// <summary>
    /// A request about the data retrieval policy of the region, signed for it.
    /// </summary>
    internal Dictionary<string, object> PolicyJson(string method, RetrievalPolicy region, object body)
    {
        byte[] data = body == null ? null : Encoding.UTF8.GetBytes(new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(body));
        string systemName = region.Region.SystemName;
        using (HttpWebResponse response = Send(method, "policies/data-retrieval", null, data, systemName, EndpointOf(systemName, "GlacierStandInUrl")))
            return RestRequest.ReadJson(response);
    }

    /// <summary>
    /// The account's vaults.
    /// </summary>
    public override Bucket ConnectedBucket
    {
        get { return m_root ?? (m_root = new BucketItem(this, null, string.Empty)); }
    }

    /// <summary>
    /// A vault name, or "vault/archive id".
    /// </summary>
    public override StorageItem FindItem(string path)
    {
        if (string.IsNullOrEmpty(path))
            return ConnectedBucket;
        int slash = path.IndexOf('/');
        if (slash < 0)
            return new BucketItem(this, (BucketItem)ConnectedBucket, path);
        var vault = new BucketItem(this, (BucketItem)ConnectedBucket, path.Substring(0, slash));
        return vault.GetItems().FirstOrDefault(a => ((GlacierArchive)a).ArchiveId() == path.Substring(slash + 1));
    }

    /// <summary>
    /// A signed request to the service; the path starts after the account ("/-/vaults...").
    /// </summary>
    internal HttpWebResponse Send(string method, string path, IDictionary<string, string> headers, byte[] body)
    {
        return Send(method, path, headers, body, Region, Endpoint);
    }

    private HttpWebResponse Send(string method, string path, IDictionary<string, string> headers, byte[] body, string region, string endpoint)
    {
        body = body ?? new byte[0];
        var uri = new Uri(endpoint.TrimEnd('/') + "/-/" + path);
        var all = new Dictionary<string, string>(headers ?? new Dictionary<string, string>());
        ImmutableCredentials credentials = Settings.AuthType == AmazonAuthTypes.INSTANCE_PROFILE_CREDENTIALS
            ? new InstanceProfileAWSCredentials().GetCredentials()
            : new ImmutableCredentials(Settings.AWSKey, Settings.AWSSecret, null);
        DateTime now = DateTime.UtcNow;
        all["x-amz-glacier-version"] = "2012-06-01";
        all["x-amz-date"] = now.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        all["x-amz-content-sha256"] = Hex(SHA256.Create().ComputeHash(body));
        if (credentials.UseToken)
            all["x-amz-security-token"] = credentials.Token;
        all["Authorization"] = Sign(method, uri, all, credentials, now, region);
        all.Remove("host");
        return RestRequest.Send(method, uri.AbsoluteUri, all, body.Length > 0 || method == "POST" || method == "PUT" ? body : null, "application/json");
    }

    internal Dictionary<string, object> Json(string method, string path, object body)
    {
        byte[] data = body == null ? null : Encoding.UTF8.GetBytes(new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(body));
        using (HttpWebResponse response = Send(method, path, null, data))
            return RestRequest.ReadJson(response);
    }

    /// <summary>
    /// The Authorization header of Signature Version 4 for the glacier service.
    /// </summary>
    private string Sign(string method, Uri uri, Dictionary<string, string> headers, ImmutableCredentials credentials, DateTime now, string region)
    {
        headers["host"] = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
        var signed = headers.Where(h => h.Key != "Authorization").OrderBy(h => h.Key.ToLowerInvariant(), StringComparer.Ordinal).ToList();
        string signedHeaders = string.Join(";", signed.Select(h => h.Key.ToLowerInvariant()));
        string query = string.Join("&", uri.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(p => p, StringComparer.Ordinal));
        string canonical = method + "\n" + uri.AbsolutePath + "\n" + query + "\n"
            + string.Concat(signed.Select(h => h.Key.ToLowerInvariant() + ":" + h.Value.Trim() + "\n")) + "\n"
            + signedHeaders + "\n" + headers["x-amz-content-sha256"];
        string date = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        string scope = date + "/" + region + "/glacier/aws4_request";
        string toSign = "AWS4-HMAC-SHA256\n" + headers["x-amz-date"] + "\n" + scope + "\n" + Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(canonical)));
        byte[] key = Encoding.UTF8.GetBytes("AWS4" + credentials.SecretKey);
        foreach (string part in new[] { date, region, "glacier", "aws4_request" })
            key = new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(part));
        string signature = Hex(new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(toSign)));
        return "AWS4-HMAC-SHA256 Credential=" + credentials.AccessKey + "/" + scope + ", SignedHeaders=" + signedHeaders + ", Signature=" + signature;
    }

    /// <summary>
    /// The SHA-256 tree hash Glacier checks an archive against: the hashes of its 1 MB parts,
    /// hashed pairwise up to one.
    /// </summary>
    internal static string TreeHash(byte[] data)
    {
        var sha = SHA256.Create();
        var level = new List<byte[]>();
        for (int offset = 0; offset < data.Length || level.Count == 0; offset += 1024 * 1024)
            level.Add(sha.ComputeHash(data, offset, Math.Min(1024 * 1024, data.Length - offset)));
        while (level.Count > 1)
        {
            var next = new List<byte[]>();
            for (int i = 0; i < level.Count; i += 2)
                next.Add(i + 1 < level.Count ? sha.ComputeHash(level[i].Concat(level[i + 1]).ToArray()) : level[i]);
            level = next;
        }
        return Hex(level[0]);
    }

    internal static string Hex(byte[] bytes)
    {
        return string.Concat(bytes.Select(b => b.ToString("x2")));
    }

    internal static byte[] ReadAll(Stream stream)
    {
        var data = new MemoryStream();
        stream.CopyTo(data);
        return data.ToArray();
    }
}
