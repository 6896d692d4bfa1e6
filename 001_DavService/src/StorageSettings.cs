/*
 * Holds account settings for a cloud storage service and builds connection settings from them.
 * Every operation opens a new session through BuildSettings, which also rewrites global AppConfig
 * options on each call. The secret is kept only in encrypted form, and AwsSecret converts to and
 * from it through S3Settings. The static encryption helpers change the global options and then
 * call LoginChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorbeRo.Base.Options;
using TorbeRo.Base.Encryption;
using System.Xml.Serialization;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using DavService.DAL;

[Serializable]
public class StorageSettings
{
    private string accessKey;
    /// <summary>
    /// Stores only the encrypted secret; plain text is produced on demand by AwsSecret.
    /// </summary>
    private string encryptedSecret;
    private string region;
    private bool useEncryption;
    private string bucket;
    private string folder;
    private string path;

    public StorageSettings()
    {
    }

    public string GetAccessKey()
    {
        return accessKey;
    }

    public void SetAccessKey(string value)
    {
        accessKey = value;
    }

    /// <summary>
    /// Kept out of XML serialization.
    /// </summary>
    [XmlIgnoreAttribute]
    public string AwsSecret
    {
        get
        {
            // Decodes by assigning the encrypted value to a fresh S3Settings and reading back
            // AWSSecret; the setter does the reverse.
            S3Settings settings = new S3Settings();
            settings.AWSSecretEncrypted = GetEncryptedSecret();
            return settings.AWSSecret;
        }
        set
        {
            S3Settings settings = new S3Settings();
            settings.AWSSecret = value;
            SetEncryptedSecret(settings.AWSSecretEncrypted);
        }
    }

    public string GetEncryptedSecret()
    {
        return encryptedSecret;
    }

    public void SetEncryptedSecret(string value)
    {
        encryptedSecret = value;
    }

    public string GetRegion()
    {
        return region;
    }

    public void SetRegion(string value)
    {
        region = value;
    }

    public bool GetUseEncryption()
    {
        return useEncryption;
    }

    public void SetUseEncryption(bool value)
    {
        useEncryption = value;
    }

    public string GetBucket()
    {
        return bucket;
    }

    public void SetBucket(string value)
    {
        bucket = value;
    }

    public string GetFolder()
    {
        return folder;
    }

    public void SetFolder(string value)
    {
        folder = value;
    }

    public string GetPath()
    {
        return path;
    }

    public void SetPath(string value)
    {
        path = value;
    }

    public bool IsConfigured()
    {
        // Reads AwsSecret, which decodes the secret on each call.
        return !String.IsNullOrEmpty(GetAccessKey()) && !String.IsNullOrEmpty(AwsSecret);
    }

    /// <summary>
    /// Retrieve the list of buckets for this account
    /// </summary>
    /// <returns></returns>
    public string[] ListBuckets()
    {
        List<string> buckets = new List<string>();
        // Each call builds a new session, and through BuildSettings it also rewrites the global
        // options.
        foreach (DavCollection bucketEntry in DefaultStorageLocation().GetRoot().GetFolders())
        {
            buckets.Add(((DavItem)bucketEntry).Name());
        }
        // finally sort and return
        buckets.Sort(delegate(string a, string b)
        {
            // Sorts case-insensitively, because the third argument is true.
            return string.Compare(a, b, true);
        });

        return buckets.ToArray();
    }

    /// <summary>
    /// Create a bucket in the default location
    /// </summary>
    /// <param name="bucketName"></param>
    public void CreateBucket(string bucketName)
    {
        // Uses BucketLocation.Unspecified as the location.
        CreateBucketAt(bucketName, BucketLocation.Unspecified);
    }

    public void CreateBucketAt(string bucketName, BucketLocation folderLocation)
    {
        DavCollection rootFolder = DefaultStorageLocation().GetRoot();
        // Does nothing when the root cannot create buckets, without reporting it.
        if (rootFolder is IBucketCreator)
        {
            ((IBucketCreator)rootFolder).CreateBucket(bucketName, folderLocation, null);
        }

    }

    internal DavCollection OpenBucket(string bucketName)
    {
        return DefaultStorageLocation().GetFolder(bucketName);
    }

    public void CreateFolder(string blobPath)
    {
        // Uses the same settings as a session, through the operator factory.
        IStorageOperator blob = StorageOperatorFactory.Create(BuildSettings());
        blob.CreateFolder(blobPath);

    }

    private IStorageSession DefaultStorageLocation()
    {
        return new StorageSession(BuildSettings());
    }

    internal DavCollection FindBucket(string homeFolderName)
    {
        foreach (DavCollection bucket in DefaultStorageLocation().GetRoot().GetFolders())
        {
            // Compares the item's path case-sensitively, since ignoreCase is false. It returns the
            // first match, or null if nothing matches.
            if (string.Compare(((DavItem)bucket).GetPath(), homeFolderName, false) == 0)
            {
                return bucket;
            }
        }

        return null;
    }

    internal static void ApplyEncryptionSettings(bool useGzip, EncryptionSettings es)
    {
        // Chunks are on when either compression or encryption is on. For example, useGzip false
        // with encryption on gives UseChunks true and UseCompression false.
        AppConfig.Current.CurrentOptions.AdvancedOptions.UseChunks = useGzip || es.UseEncryption;
        AppConfig.Current.CurrentOptions.AdvancedOptions.UseCompression = useGzip;
        AppConfig.Current.CurrentOptions.AdvancedOptions.EncryptionSettings = es;
        LoginChanged();
    }

    internal static void ApplyEncryption(bool useGzip, bool useEncryption, EncryptionAlgorithm Encryptionalgorithm, int KeySize, string Password)
    {
        EncryptionSettings encryptionSettings = new EncryptionSettings(useEncryption, Password, Encryptionalgorithm, KeySize);
        ApplyEncryptionSettings(useGzip, encryptionSettings);
    }

    private static void LoginChanged()
    {
        if (AppConfig.Current.CurrentOptions.AdvancedOptions.UseCompression || AppConfig.Current.CurrentOptions.AdvancedOptions.EncryptionSettings.UseEncryption)
        {
            // Only ever switches default cloud storage off; it never switches it back on.
            AppConfig.Current.CurrentOptions.GeneralOptions.SetUseDefaultCloudStorage(false);
        }
    }

    internal Settings BuildSettings()
    {
        // Mutates global options on every call: chunk transparency, merged permission inheritance
        // and a 10240 KB chunk size.
        AppConfig.Current.CurrentOptions.AdvancedOptions.ChunkTransparency = true;
        AppConfig.Current.CurrentOptions.CopyMoveOptions.SetPermissionsInheritance(PermissionsInheritance.MergeOldAndNewPermissions);
        LoginChanged();
        AppConfig.Current.CurrentOptions.AdvancedOptions.ChunkSizeKB = 10240L;

        S3Settings settings = new S3Settings();
        settings.AWSKey = this.GetAccessKey();
        settings.AWSSecretEncrypted = GetEncryptedSecret();
        // Only the access key, the encrypted secret and SSL are set on the returned settings.
        settings.UseSSL = true;

        return settings;
    }

}
