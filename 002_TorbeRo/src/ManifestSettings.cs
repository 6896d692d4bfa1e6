using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

/// <summary>
/// The manifest of an import job, as the Import/Export service reads it (YAML, manifestVersion
/// 2.0): the account's access key, the device, the bucket and prefix the data goes to, the log
/// bucket, the return address and the customs fields. ToString writes it; TryRead reads it back
/// from its lines.
/// </summary>
// ReSharper disable once CheckNamespace
public class ManifestSettings
{
    private readonly ManifestAddress m_address = new ManifestAddress();
    private string m_bucketPath = string.Empty;
    private string m_accessKeyId = string.Empty;
    private string m_comment = string.Empty;
    private string m_password = string.Empty;
    private string m_logPath = string.Empty;
    private bool m_edited;

    public ManifestSettings()
    {
        EraseDevice = true;
    }

    /// <summary>
    /// The program that wrote the manifest.
    /// </summary>
    public string CloudExplorerID { get; set; }

    /// <summary>
    /// The device's identifier (its serial number).
    /// </summary>
    public string DeviceId { get; set; }

    public bool EraseDevice { get; set; }

    /// <summary>
    /// "bucket/prefix" the job's data goes into or comes from.
    /// </summary>
    public string GetBucketPath()
    {
        return m_bucketPath;
    }

    public void SetBucketPath(string bucketPath)
    {
        m_bucketPath = bucketPath ?? string.Empty;
    }

    /// <summary>
    /// The unique name of the account, its access key, which the service checks the manifest's
    /// against the request's.
    /// </summary>
    public string GetAccessKeyId()
    {
        return m_accessKeyId;
    }

    public void SetAccessKeyId(string accessKeyId)
    {
        m_accessKeyId = accessKeyId ?? string.Empty;
    }

    /// <summary>
    /// The job's description.
    /// </summary>
    public string GetComment()
    {
        return m_comment;
    }

    public void SetComment(string comment)
    {
        m_comment = comment ?? string.Empty;
    }

    /// <summary>
    /// The device's PIN code or password.
    /// </summary>
    public string GetPassword()
    {
        return m_password;
    }

    public void SetPassword(string password)
    {
        m_password = password ?? string.Empty;
    }

    /// <summary>
    /// "bucket/prefix" the service writes the job's log to; empty for none.
    /// </summary>
    public string GetLogPath()
    {
        return m_logPath;
    }

    public void SetLogPath(string logPath)
    {
        m_logPath = logPath ?? string.Empty;
    }

    /// <summary>
    /// Marks the values as taken from the wizard's steps.
    /// </summary>
    public void SetEdited(bool edited)
    {
        m_edited = edited;
    }

    /// <summary>
    /// The return address and the customs fields.
    /// </summary>
    public ManifestAddress GetAddress()
    {
        return m_address;
    }

    protected static string BucketOf(string path)
    {
        int slash = path.IndexOf('/');
        return slash < 0 ? path : path.Substring(0, slash);
    }

    protected static string PrefixOf(string path)
    {
        int slash = path.IndexOf('/');
        return slash < 0 ? string.Empty : path.Substring(slash + 1);
    }

    /// <summary>
    /// The lines that say what the job moves: for an import, the bucket and the prefix of the
    /// keys.
    /// </summary>
    protected virtual void WriteJob(StringBuilder text)
    {
        text.Append("bucket: ").Append(BucketOf(m_bucketPath)).Append('\n');
        if (PrefixOf(m_bucketPath).Length > 0)
            text.Append("prefix: ").Append(PrefixOf(m_bucketPath)).Append('\n');
    }

    protected virtual void ReadJob(Dictionary<string, string> values)
    {
        string bucket, prefix;
        values.TryGetValue("bucket", out bucket);
        values.TryGetValue("prefix", out prefix);
        SetBucketPath(string.IsNullOrEmpty(prefix) ? bucket : bucket + "/" + prefix);
    }

    public override string ToString()
    {
        var text = new StringBuilder();
        text.Append("manifestVersion: 2.0\n");
        text.Append("generator: ").Append(CloudExplorerID).Append('\n');
        text.Append("accessKeyId: ").Append(m_accessKeyId).Append('\n');
        text.Append("deviceId: ").Append(DeviceId).Append('\n');
        text.Append("eraseDevice: ").Append(EraseDevice ? "yes" : "no").Append('\n');
        text.Append("description: ").Append(m_comment).Append('\n');
        if (m_password.Length > 0)
            text.Append("pinCode: ").Append(m_password).Append('\n');
        WriteJob(text);
        if (m_logPath.Length > 0)
        {
            text.Append("logBucket: ").Append(BucketOf(m_logPath)).Append('\n');
            if (PrefixOf(m_logPath).Length > 0)
                text.Append("logPrefix: ").Append(PrefixOf(m_logPath)).Append('\n');
        }
        ManifestAddress address = m_address;
        if (!string.IsNullOrEmpty(address.NotificationEmail))
            text.Append("notificationEmail: ").Append(address.NotificationEmail).Append('\n');
        if (!string.IsNullOrEmpty(address.ServiceLevel))
            text.Append("serviceLevel: ").Append(address.ServiceLevel).Append('\n');
        text.Append("returnAddress:\n");
        foreach (var field in new[] { new[] { "name", address.Name }, new[] { "company", address.Company }, new[] { "street1", address.Street1 }, new[] { "city", address.City },
            new[] { "stateOrProvince", address.StateOrProvince }, new[] { "postalCode", address.PostalCode }, new[] { "phoneNumber", address.PhoneNumber }, new[] { "country", address.Country }, new[] { "taxId", address.TaxId } })
        {
            if (!string.IsNullOrEmpty(field[1]))
                text.Append("    ").Append(field[0]).Append(": ").Append(field[1]).Append('\n');
        }
        if (address.HasCustoms())
        {
            text.Append("customs:\n");
            text.Append("    dataDescription: ").Append(address.DataDescription).Append('\n');
            text.Append("    encryptedData: ").Append(address.EncryptedData ? "Yes" : "No").Append('\n');
            text.Append("    encryptionClassification: ").Append(address.EncryptionClassification).Append('\n');
            text.Append("    exportCertifierName: ").Append(address.ExportCertifierName).Append('\n');
            text.Append("    requiresExportLicense: ").Append(address.RequiresExportLicense ? "Yes" : "No").Append('\n');
            text.Append("    deviceValue: ").Append(address.DeviceValue.ToString(CultureInfo.InvariantCulture)).Append('\n');
            text.Append("    deviceCountryOfOrigin: ").Append(address.GetCountryOfOrigin() == null ? string.Empty : address.GetCountryOfOrigin().TwoLetterISORegionName).Append('\n');
            text.Append("    deviceDescription: ").Append(address.DeviceDescription).Append('\n');
            text.Append("    typeOfExport: ").Append(address.TypeOfExport.ToString().ToLowerInvariant()).Append('\n');
        }
        return text.ToString();
    }

    /// <summary>
    /// Takes the values of a manifest's lines; false, with nothing taken, when they are not a
    /// manifest.
    /// </summary>
    public bool TryRead(List<string> lines)
    {
        var values = new Dictionary<string, string>();
        string section = string.Empty;
        foreach (string line in lines.Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0 && !l.TrimStart().StartsWith("#")))
        {
            int colon = line.IndexOf(':');
            if (colon < 0)
                return false;
            string key = line.Substring(0, colon).Trim().TrimStart('-', ' ');
            string value = line.Substring(colon + 1).Trim();
            if (!char.IsWhiteSpace(line[0]) && !line.StartsWith("-"))
                section = value.Length == 0 ? key + "." : string.Empty;
            values[(char.IsWhiteSpace(line[0]) || line.StartsWith("-") ? section : string.Empty) + key] = value;
        }
        if (!values.ContainsKey("manifestVersion"))
            return false;
        Func<string, string> get = key => values.ContainsKey(key) ? values[key] : string.Empty;
        CloudExplorerID = get("generator");
        SetAccessKeyId(get("accessKeyId"));
        DeviceId = get("deviceId");
        EraseDevice = get("eraseDevice") != "no";
        SetComment(get("description"));
        SetPassword(get("pinCode"));
        ReadJob(values);
        SetLogPath(get("logPrefix").Length > 0 ? get("logBucket") + "/" + get("logPrefix") : get("logBucket"));
        ManifestAddress address = m_address;
        address.NotificationEmail = get("notificationEmail");
        address.ServiceLevel = get("serviceLevel");
        address.Name = get("returnAddress.name");
        address.Company = get("returnAddress.company");
        address.Street1 = get("returnAddress.street1");
        address.City = get("returnAddress.city");
        address.StateOrProvince = get("returnAddress.stateOrProvince");
        address.PostalCode = get("returnAddress.postalCode");
        address.PhoneNumber = get("returnAddress.phoneNumber");
        address.Country = get("returnAddress.country");
        address.TaxId = get("returnAddress.taxId");
        address.SetHasCustoms(values.ContainsKey("customs"));
        if (address.HasCustoms())
        {
            address.DataDescription = get("customs.dataDescription");
            address.EncryptedData = get("customs.encryptedData") == "Yes";
            address.EncryptionClassification = get("customs.encryptionClassification");
            address.ExportCertifierName = get("customs.exportCertifierName");
            address.RequiresExportLicense = get("customs.requiresExportLicense") == "Yes";
            decimal value;
            address.DeviceValue = decimal.TryParse(get("customs.deviceValue"), NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0;
            address.SetCountryOfOrigin(get("customs.deviceCountryOfOrigin").Length == 2 ? new RegionInfo(get("customs.deviceCountryOfOrigin")) : null);
            address.DeviceDescription = get("customs.deviceDescription");
            TypeOfExport type;
            address.TypeOfExport = Enum.TryParse(get("customs.typeOfExport"), true, out type) ? type : TypeOfExport.Return;
        }
        return true;
    }
}
