using System.Globalization;

/// <summary>
/// The return address of a job's device (the manifest's returnAddress), how it is shipped back,
/// and, once they are given (SetHasCustoms), the customs fields of a device that crosses a
/// border.
/// </summary>
// ReSharper disable once CheckNamespace
public class ManifestAddress
{
    /// <summary>company, name, street1, city, stateOrProvince, postalCode, phoneNumber, country, taxId, notification email, serviceLevel</summary>
    public string Company, Name, Street1, City, StateOrProvince, PostalCode, PhoneNumber, Country, TaxId, NotificationEmail, ServiceLevel;

    /// <summary>dataDescription, encryptionClassification, exportCertifierName, deviceDescription</summary>
    public string DataDescription, EncryptionClassification, ExportCertifierName, DeviceDescription;

    /// <summary>encryptedData, requiresExportLicense</summary>
    public bool EncryptedData, RequiresExportLicense;

    /// <summary>deviceValue</summary>
    public decimal DeviceValue;

    /// <summary>typeOfExport</summary>
    public TypeOfExport TypeOfExport;

    private RegionInfo m_countryOfOrigin;
    private bool m_hasCustoms;

    /// <summary>
    /// Whether the customs fields were given and go into the manifest.
    /// </summary>
    public bool HasCustoms()
    {
        return m_hasCustoms;
    }

    public void SetHasCustoms(bool hasCustoms)
    {
        m_hasCustoms = hasCustoms;
    }

    /// <summary>
    /// deviceCountryOfOrigin; null when not given.
    /// </summary>
    public RegionInfo GetCountryOfOrigin()
    {
        return m_countryOfOrigin;
    }

    public void SetCountryOfOrigin(RegionInfo country)
    {
        m_countryOfOrigin = country;
    }
}
