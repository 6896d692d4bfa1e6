using System.Collections.Generic;
using System.Linq;
using System.Net;
using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// An OpenStack Swift account: signs in through its Keystone service (v1.0, v2.0 or v3, as the
/// account says) and keeps the token and the storage address of each region the service catalogue
/// names; the account's containers are those of all its regions.
/// </summary>
// ReSharper disable once CheckNamespace
public class ContainerRegionProvider : CloudAccount
{
    private const string TempUrlKeyHeader = "X-Account-Meta-Temp-Url-Key";
    private string m_token;
    private Dictionary<string, string> m_storageUrls;
    private SwiftFolder m_root;

    public ContainerRegionProvider(OpenStackSettings settings)
        : base(settings)
    {
    }

    private OpenStackSettings Settings
    {
        get { return (OpenStackSettings)GetSettings(); }
    }

    /// <summary>
    /// The regions the account stores in; one unnamed region under Keystone v1.0.
    /// </summary>
    public IEnumerable<string> GetRegions()
    {
        return StorageUrls.Keys;
    }

    /// <summary>
    /// The name a region is shown by: its own, or the account's for the one unnamed region.
    /// </summary>
    public string Hr(string region)
    {
        return string.IsNullOrEmpty(region) ? GetSettings().Name : region;
    }

    /// <summary>
    /// Makes a container in the region (the first one when null).
    /// </summary>
    public void CreateContainer(string name, string region)
    {
        Send("PUT", region, System.Uri.EscapeDataString(name), null).Close();
    }

    public string GetTempUrlKey(string region)
    {
        using (HttpWebResponse response = Send("HEAD", region, string.Empty, null))
            return response.Headers[TempUrlKeyHeader] ?? string.Empty;
    }

    public void SetTempUrlKey(string region, string key)
    {
        Send("POST", region, string.Empty, new Dictionary<string, string> { { TempUrlKeyHeader, key } }).Close();
    }

    public override Bucket ConnectedBucket
    {
        get { return m_root ?? (m_root = new SwiftFolder(this, null, string.Empty, string.Empty)); }
    }

    /// <summary>
    /// "container/object": the object when one has that name, else a folder; under the container
    /// as the root lists it, so that its requests go to the container's region.
    /// </summary>
    public override StorageItem FindItem(string path)
    {
        if (string.IsNullOrEmpty(path))
            return ConnectedBucket;
        int slash = path.IndexOf('/');
        string name = slash < 0 ? path : path.Substring(0, slash);
        var container = ConnectedBucket.GetItems().Cast<SwiftFolder>().FirstOrDefault(c => c.Container == name) ?? new SwiftFolder(this, (SwiftFolder)ConnectedBucket, name, string.Empty);
        if (slash < 0)
            return container;
        var file = new SwiftFileItem(this, container, name, path.Substring(slash + 1));
        return file.Exists ? (StorageItem)file : new SwiftFolder(this, container, name, path.Substring(slash + 1));
    }

    /// <summary>
    /// A request to the storage of the region (the first one when null), signed with the token;
    /// the path is relative to the account's storage address.
    /// </summary>
    internal HttpWebResponse Send(string method, string region, string path, IDictionary<string, string> headers, byte[] body = null)
    {
        var all = new Dictionary<string, string>(headers ?? new Dictionary<string, string>());
        string baseUrl = region == null ? StorageUrls.Values.First() : StorageUrls[region];
        all["X-Auth-Token"] = m_token;
        return RestRequest.Send(method, baseUrl.TrimEnd('/') + (path.Length > 0 ? "/" + path : string.Empty), all, body, "application/octet-stream");
    }

    private Dictionary<string, string> StorageUrls
    {
        get
        {
            if (m_storageUrls == null)
                SignIn();
            return m_storageUrls;
        }
    }

    private void SignIn()
    {
        OpenStackSettings settings = Settings;
        string endpoint = settings.AuthEndpoint.TrimEnd('/');
        var urls = new Dictionary<string, string>();
        if (settings.AuthType == OpenStackSettings.AuthTypes.Keystone_v_1_0)
        {
            var headers = new Dictionary<string, string> { { "X-Auth-User", settings.UserName }, { "X-Auth-Key", settings.ApiKey } };
            using (HttpWebResponse response = RestRequest.Send("GET", endpoint, headers, null, null))
            {
                m_token = response.Headers["X-Auth-Token"];
                urls[string.Empty] = response.Headers["X-Storage-Url"];
            }
        }
        else if (settings.AuthType == OpenStackSettings.AuthTypes.Keystone_v_2_0)
        {
            var auth = new Dictionary<string, object> { { "passwordCredentials", new Dictionary<string, object> { { "username", settings.UserName }, { "password", settings.ApiKey } } } };
            if (!string.IsNullOrEmpty(settings.Tenant))
                auth[settings.TenantType == OpenStackSettings.TenantTypes.ID ? "tenantId" : "tenantName"] = settings.Tenant;
            var access = (Dictionary<string, object>)RestRequest.Json("POST", endpoint + "/tokens", null, new Dictionary<string, object> { { "auth", auth } })["access"];
            m_token = (string)((Dictionary<string, object>)access["token"])["id"];
            foreach (Dictionary<string, object> endpointEntry in ObjectStoreEndpoints(access["serviceCatalog"]))
                urls[(string)endpointEntry["region"]] = (string)endpointEntry[settings.UseInternalUrls ? "internalURL" : "publicURL"];
        }
        else
        {
            var user = new Dictionary<string, object> { { "name", settings.UserName }, { "password", settings.ApiKey } };
            if (!string.IsNullOrEmpty(settings.Domain))
                user["domain"] = KeyOf(settings.DomainType, settings.Domain);
            var auth = new Dictionary<string, object> { { "identity", new Dictionary<string, object> { { "methods", new[] { "password" } }, { "password", new Dictionary<string, object> { { "user", user } } } } } };
            if (settings.UseScope && !string.IsNullOrEmpty(settings.Project))
            {
                Dictionary<string, object> project = KeyOf(settings.ProjectType, settings.Project);
                if (settings.ProjectType == OpenStackSettings.KeyTypes.NAME && user.ContainsKey("domain"))
                    project["domain"] = user["domain"];
                auth["scope"] = new Dictionary<string, object> { { "project", project } };
            }
            byte[] body = System.Text.Encoding.UTF8.GetBytes(new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(new Dictionary<string, object> { { "auth", auth } }));
            using (HttpWebResponse response = RestRequest.Send("POST", endpoint + "/auth/tokens", null, body, "application/json"))
            {
                m_token = response.Headers["X-Subject-Token"];
                var token = (Dictionary<string, object>)RestRequest.ReadJson(response)["token"];
                string wanted = settings.UseInternalUrls ? "internal" : "public";
                foreach (Dictionary<string, object> endpointEntry in ObjectStoreEndpoints(token["catalog"]))
                {
                    if ((string)endpointEntry["interface"] == wanted)
                        urls[(string)endpointEntry["region"]] = (string)endpointEntry["url"];
                }
            }
        }
        if (urls.Count == 0)
            throw new WebException(string.Format("{0} offers no object storage", endpoint));
        m_storageUrls = urls;
    }

    private static Dictionary<string, object> KeyOf(OpenStackSettings.KeyTypes type, string value)
    {
        return new Dictionary<string, object> { { type == OpenStackSettings.KeyTypes.ID ? "id" : "name", value } };
    }

    /// <summary>
    /// The endpoints of the object-store services of a Keystone service catalogue.
    /// </summary>
    private static IEnumerable<object> ObjectStoreEndpoints(object catalog)
    {
        return ((object[])catalog).Cast<Dictionary<string, object>>()
            .Where(service => (string)service["type"] == "object-store")
            .SelectMany(service => (object[])service["endpoints"]);
    }
}
