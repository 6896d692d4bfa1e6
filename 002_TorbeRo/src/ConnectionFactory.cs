/*
 * Picks the storage provider object for a settings object by testing its runtime type against a
 * fixed series of settings classes. The tests are separate ifs with no else. If an object matches
 * more than one of them, for example a subclass of another listed type, the last matching
 * assignment wins. Several settings types share CloudSession, and FTP gets its provider from a
 * shared factory rather than a constructor.
 */
using System;
using TorbeRo.Base;
using TorbeRo.Client.Command;
using TorbeRo.Client.Options;

/// <summary>
/// Common functions
/// </summary> 
// ReSharper disable once CheckNamespace
public class ConnectionFactory
{
    /// <summary>
    /// Returns cloud explorer instance object for specified settings object
    /// </summary>
    public static CloudAccount Create(Settings p_item)
    {
        // Stays null when no type matches. A null p_item fails every `is` test, so it also returns
        // null without throwing.
        CloudAccount instance = null;
        try
        {
            if (p_item is PhysicalFileSettings)
            {
                instance = new PhysicalFileProvider(p_item);
            }

            if (p_item is S3SettingsBase)
            {
                instance = new CloudSession(p_item);
            }

            // The three Glacier checks run in this order. If one of these settings types derives
            // from another, the later check replaces the earlier provider.
            if (p_item is AmazonGlacierSettings)
            {
                instance = new GlacierProvider((AmazonGlacierSettings)p_item, true);
            }

            if (p_item is AmazonGlacierChineseSettings)
            {
                instance = new GlacierChineseProvider((AmazonGlacierChineseSettings)p_item, true);
            }

            if (p_item is AmazonGlacierGovCloudSettings)
            {
                instance = new GlacierGovCloudProvider((AmazonGlacierGovCloudSettings)p_item, true);
            }

            if (p_item is LeoNovusSettings)
            {
                instance = new LeoNovusProvider((LeoNovusSettings) p_item, true);
            }

            if (p_item is WalrusSettings)
            {
                instance = new CloudSession(p_item);
            }

            if (p_item is DunkelSettings)
            {
                instance = new CloudSession(p_item);
            }

            if (p_item is ScalitySettings)
            {
                instance = new CloudSession(p_item);
            }

            if (p_item is AmazonCloudDriveSettings)
            {
                instance = new AmazonCloudDriveProvider(p_item);
            }

            if (p_item is B2Settings)
            {
                instance = new B2Provider((B2Settings) p_item);
            }

            if (p_item is FtpSettings)
            {
                // FTP providers come from the factory's shared instance instead of being
                // constructed here.
                instance = FtpCommandFactoryProvider.GetInstance().GetProvider((FtpSettings) p_item);
            }

            if (p_item is OpenStackSettings)
            {
                instance = new ContainerRegionProvider((OpenStackSettings) p_item);
            }

            if (p_item is SFTPSettings)
            {
                instance = new SftpProvider((SFTPSettings) p_item);
            }   
        }
        catch (Exception ex)
        {
            // Only a constructor or factory failure gets here. It is logged with the settings
            // name, then rethrown with its original stack trace.
            ErrorLogger.ErrorException(TextData.StringTable.CachedString74() + p_item.Name, ex);
            throw;
        }

        return instance;
    }
}
