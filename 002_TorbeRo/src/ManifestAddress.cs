using System.Globalization;

/// <summary>
/// The return address of a job's device (the manifest's returnAddress), how it is shipped back,
/// and, once they are given (A), the customs fields of a device that crosses a border.
/// </summary>
// ReSharper disable once CheckNamespace
public class ManifestAddress
{
    /// <summary>company, name, street1, city, stateOrProvince, postalCode, phoneNumber, country, taxId, notification email, serviceLevel</summary>
    public string bzp, bzs, bzt, bzu, bzT, bzU, bzQ, bzq, bzR, bzr, bzS;

    /// <summary>dataDescription, encryptionClassification, exportCertifierName, deviceDescription</summary>
    public string bzx, bzw, bzV, bzv;

    /// <summary>encryptedData, requiresExportLicense</summary>
    public bool bzX, bzy;

    /// <summary>deviceValue</summary>
    public decimal bzW;

    /// <summary>typeOfExport</summary>
    public TypeOfExport bzY;

    private RegionInfo m_countryOfOrigin;
    private bool m_hasCustoms;

    /// <summary>
    /// Whether the customs fields were given and go into the manifest.
    /// </summary>
    public bool a()
    {
        return m_hasCustoms;
    }

    public void A(bool hasCustoms)
    {
        m_hasCustoms = hasCustoms;
    }

    /// <summary>
    /// deviceCountryOfOrigin; null when not given.
    /// </summary>
    public RegionInfo Gq()
    {
        return m_countryOfOrigin;
    }

    public void GR(RegionInfo country)
    {
        m_countryOfOrigin = country;
    }
}
