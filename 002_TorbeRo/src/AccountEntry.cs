using System;
using System.Configuration;
using Microsoft.Azure.Storage;
using Microsoft.Azure.Storage.Auth;
using Microsoft.Azure.Storage.Blob;
using TorbeRo.Base;
using TorbeRo.Client.Options;

/// <summary>
/// An Azure storage account, through the Azure storage SDK: the service properties of its blob
/// service. The appSettings key AzureBlobServiceUrl, when set, names the blob service's host (the
/// account then goes in the path, as the storage emulator takes it); otherwise the account's own
/// blob endpoint, over SSL as the account says.
/// </summary>
// ReSharper disable once CheckNamespace
public class AccountEntry : CloudAccount
{
    private AzureFolder m_root;

    public AccountEntry(AzureSettings settings)
        : base(settings)
    {
    }

    private CloudBlobClient Client
    {
        get
        {
            var settings = (AzureSettings)GetSettings();
            string serviceUrl = ConfigurationManager.AppSettings["AzureBlobServiceUrl"];
            var endpoint = new Uri(string.IsNullOrEmpty(serviceUrl)
                ? (settings.UseSSL ? "https" : "http") + "://" + settings.Account + ".blob.core.windows.net"
                : serviceUrl.TrimEnd('/') + "/" + settings.Account);
            return new CloudBlobClient(endpoint, new StorageCredentials(settings.Account, settings.SharedKey));
        }
    }

    public override Bucket ConnectedBucket
    {
        get { return m_root ?? (m_root = new AzureFolder(this)); }
    }

    /// <summary>
    /// The blob service's logging and metrics as the service gives them.
    /// </summary>
    public AzureMetricsSettings GetProperties()
    {
        return new AzureMetricsSettings(Client.GetServiceProperties());
    }

    public void SetProperties(AzureMetricsSettings settings)
    {
        Client.SetServiceProperties(settings.Properties);
    }
}

/// <summary>
/// The root of an Azure storage account.
/// </summary>
// ReSharper disable once CheckNamespace
public class AzureFolder : Bucket
{
    public AzureFolder(AccountEntry account)
    {
        Account = account;
        Name = account.ToString();
        ItemType = TorbeRo.Client.IO.ObjectType.Root;
    }

    public AccountEntry Account { get; private set; }
}
