using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The licence details of the explorer, kept as XML in the licence folder of ActivationProduct.
/// </summary>
public class LicenseData : LicenseBase
{
    private static LicenseData s_instance;

    public static LicenseData Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = Load();
            }
            return s_instance;
        }
    }

    public static string PathToLicenseData
    {
        get { return LicenseChecker<ActivationProduct>.GetInstance().DataFolder; }
    }

    private static string LicenseFile
    {
        get { return PathHelper.Combine(PathToLicenseData, "license.xml"); }
    }

    public bool IsLicenseDataFileExists
    {
        get { return File.Exists(LicenseFile); }
    }

    public override void Save()
    {
        Directory.CreateDirectory(PathToLicenseData);
        using (FileStream stream = File.Create(LicenseFile))
        {
            new XmlSerializer(typeof(LicenseData)).Serialize(stream, this);
        }
    }

    /// <summary>
    /// Deletes the licence file; the details start empty again.
    /// </summary>
    public static void RemoveLicense()
    {
        if (File.Exists(LicenseFile))
        {
            File.Delete(LicenseFile);
        }
        s_instance = new LicenseData();
    }

    private static LicenseData Load()
    {
        if (!File.Exists(LicenseFile))
        {
            return new LicenseData();
        }
        using (FileStream stream = File.OpenRead(LicenseFile))
        {
            return (LicenseData)new XmlSerializer(typeof(LicenseData)).Deserialize(stream);
        }
    }
}
