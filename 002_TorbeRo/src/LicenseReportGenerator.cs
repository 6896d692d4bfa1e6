/*
 * Supplies the product-specific parts of a ReportBuilder report: identity, version, edition and
 * key, a generated license text file, and the list of files to pack. CreateLicenseReport writes
 * the license file under the application root and returns it as one package entry. GetConfigFiles
 * gathers folders and a masked temporary copy of the config file. Identity values are read from
 * OptionsFactory and LicenseChecker each time an override is called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TorbeRo.Explorer.Console.Options;
using System.IO;
using TextData;

public class LicenseReportGenerator : ReportBuilder
{
    protected override ReportBuilder.DeliveryPackageEntry CreateLicenseReport()
    {
        // The root directory is created if it is missing, so that the StreamWriter below can
        // create the file inside it.
        IPathInfo deploymentRoot = new ConfigPath(AppInfo.Root).Clone();
        if (!Directory.Exists(deploymentRoot.FullPath))
        {
            Directory.CreateDirectory(deploymentRoot.FullPath);
        }

        IPathInfo versionDataFile =
            new ConfigPath(PathHelper.CombineStrings(deploymentRoot.FullPath, StringTable.CachedString2558()));

        // Append is false, so each call overwrites any earlier report file at this path.
        using (StreamWriter sw = new StreamWriter(versionDataFile.FullPath, false))
        {
            StringBuilder data = new StringBuilder(AppInfo.GetStorageSystemBlock(false));
            data.AppendLine();
            data.Append(StringTable.CachedString2559());
            data.AppendLine();
            data.AppendFormat(StringTable.CachedString2560(), LicenseChecker<ActivationProduct>.ProductName);
            data.AppendLine();

            // An email license writes only the user email; otherwise the status returned by
            // ValidateLicense selects the lines.
            if (LicenseChecker<ActivationProduct>.IsEmailLicense)
            {
                data.AppendFormat(StringTable.CachedString2561(), LicenseData.Instance.UserEmail);
                data.AppendLine();
            }
            else
            {
                var operation = ((LicenseHelper)LicenseChecker<ActivationProduct>.License).ValidateLicense();
                // FreeVersion and AbsoluteVersion add the machine id after their label, and the
                // other three listed statuses add one line each. Any status not listed adds
                // nothing beyond the common header.
                switch (operation)
                {
                    case LicenseStatus.FreeVersion:
                        {
                            data.AppendLine(StringTable.CachedString2562());
                            data.AppendFormat(StringTable.CachedString2563(), LicenseChecker<ActivationProduct>.GetMachineId());
                            data.AppendLine();
                        }
                        break;

                    case LicenseStatus.OnlineVersion:
                        {
                            data.AppendLine(StringTable.CachedString2564());
                        }
                        break;

                    case LicenseStatus.AbsoluteVersion:
                        {
                            data.AppendLine(StringTable.CachedString2565());
                            data.AppendFormat(StringTable.CachedString2563(), LicenseChecker<ActivationProduct>.GetMachineId());
                            data.AppendLine();
                        }
                        break;

                    case LicenseStatus.MultipleCustomersVersion:
                        {
                            data.AppendLine(StringTable.CachedString2566());
                        }
                        break;

                    case LicenseStatus.TrialVersion:
                        {
                            data.AppendLine(StringTable.CachedString2567());
                        }
                        break;
                }
            }

            sw.Write(data.ToString());
        }

        // Returns the path of the file written above, and that file stays in the application root
        // after the call.
        return new ReportBuilder.DeliveryPackageEntry(versionDataFile.FullPath, null, false);
    }

    protected override string ProductId
    {
        get { return OptionsFactory.ProductID; }
    }

    protected override string ProductAlias
    {
        get { return OptionsFactory.ProductAlias; }
    }

    protected override string ProductName
    {
        get { return OptionsFactory.ProductName; }
    }

    /// <summary>
    /// Gets the current version.
    /// </summary>
    protected override Version ProductVersion
    {
        // Read from the assembly that runs this code.
        get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version; }
    }

    protected override string ProductEdition()
    {
        return LicenseChecker<ActivationProduct>.ProductEdition;
    }

    /// <summary>
    /// Gets the license key.
    /// </summary>
    protected override string ActivationKey
    {
        get { return LicenseData.Instance.ActivateKey; }
    }

    /// <summary>
    /// Gets the collection of files to pack
    /// </summary>
    /// <returns></returns>
    protected override IEnumerable<DeliveryPackageEntry> GetConfigFiles()
    {
        List<DeliveryPackageEntry> files = new List<DeliveryPackageEntry>();
        this.AddFolder(AppInfo.Root, files, true);
        this.AddFolder(AppInfo.Root + StringTable.CachedString2568(), files, true);

        IPathInfo configFile = new ConfigPath(OptionsFactory.PathToConfig);
        if (configFile.Exists)
        {
            // The config file is not packed directly. Its text goes through ArrayUtils.Mask into a
            // randomly named file, and the entry points to that copy.
            string tempFileName = PathHelper.GetRandomFile();
            using (var sr = new StreamReader(OptionsFactory.PathToConfig))
            using (var sw = new StreamWriter(tempFileName))
            {
                var text = ArrayUtils.Mask(sr.ReadToEnd(), null);
                sw.Write(text);
            }

            // The entry keeps the original file's name and encryption flag, so the temporary copy
            // is packed under the config file's name.
            files.Add(new DeliveryPackageEntry(tempFileName, configFile.Name, configFile.Encrypted, true));
        }

        this.AddFolder(OptionsFactory.PathToConfigQueue, files, false);
        this.AddFolder(OptionsFactory.PathToConfigQueue2, files, false);
        this.AddFolder(LicenseData.PathToLicenseData, files, false);

        return files;
    }

    protected override Guid ProductGuid
    {
        // Any read throws NotSupportedException.
        get { throw new NotSupportedException(); }
    }

    protected override bool SupportsUpdate
    {
        get { return false; }
    }

    protected override string ProductCode() {
        // Returns the same ProductName that CreateLicenseReport writes into the license file.
        return LicenseChecker<ActivationProduct>.ProductName;
    }
}
