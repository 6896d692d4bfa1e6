using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

/// <summary>
/// An Amazon Cloud Drive account, over the Cloud Drive API (v1) at the service the appSettings key
/// AmazonCloudDriveServiceUrl names (else Amazon's). It signs its requests with the account's token;
/// an account without one asks the sign-in service (AmazonAuthService) for it and keeps it.
/// </summary>
// ReSharper disable once CheckNamespace
public class AmazonCloudDriveProvider : CloudAccount
{
    private Dictionary<string, object> m_endpoint;
    private CloudDriveFolder m_root;

    public AmazonCloudDriveProvider(Settings settings)
        : base(settings)
    {
    }

    private Dictionary<string, string> Authorization
    {
        get
        {
            var settings = (AmazonCloudDriveSettings)GetSettings();
            if (string.IsNullOrEmpty(settings.Token))
            {
                var args = new AmazonAuthArgs { Scope = "clouddrive:read_all clouddrive:write" };
                AmazonAuthService.RequestToken(args);
                if (string.IsNullOrEmpty(args.Result))
                    throw new UnauthorizedAccessException(Resources.strCloudDriveNotSignedIn);
                settings.Token = args.Result;
            }
            return new Dictionary<string, string> { { "Authorization", "Bearer " + settings.Token } };
        }
    }

    /// <summary>
    /// The account's addresses for node metadata and for content.
    /// </summary>
    private Dictionary<string, object> Endpoint
    {
        get
        {
            string serviceUrl = ConfigurationManager.AppSettings["AmazonCloudDriveServiceUrl"] ?? "https://drive.amazonaws.com";
            return m_endpoint ?? (m_endpoint = RestRequest.Json("GET", serviceUrl.TrimEnd('/') + "/drive/v1/account/endpoint", Authorization, null));
        }
    }

    internal Dictionary<string, object> Metadata(string method, string path, object body)
    {
        return RestRequest.Json(method, Endpoint["metadataUrl"] + path, Authorization, body);
    }

    internal HttpWebResponse Content(string method, string path, byte[] body, string contentType)
    {
        return RestRequest.Send(method, Endpoint["contentUrl"] + path, Authorization, body, contentType);
    }

    /// <summary>
    /// The drive's root folder.
    /// </summary>
    public override Bucket ConnectedBucket
    {
        get
        {
            if (m_root == null)
            {
                var root = (Dictionary<string, object>)((object[])Metadata("GET", "nodes?filters=isRoot:true", null)["data"])[0];
                m_root = new CloudDriveFolder(this, null, (string)root["id"], string.Empty);
            }
            return m_root;
        }
    }

    /// <summary>
    /// The node at the path of names from the root, null when there is none.
    /// </summary>
    public override StorageItem FindItem(string path)
    {
        StorageItem item = ConnectedBucket;
        foreach (string name in (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
        {
            var folder = item as Bucket;
            item = folder == null ? null : folder.GetItems().FirstOrDefault(i => i.Name == name);
        }
        return item;
    }
}
