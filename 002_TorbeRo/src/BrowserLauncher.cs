using System;
using System.Collections.Generic;
using System.Diagnostics;
using TorbeRo.Base;
using TorbeRo.Client.Command;
using TorbeRo.Client.Options.UploadRules;
using TorbeRo.Explorer.Console.UploadRules;
using TorbeRo.Explorer.Console.Properties;

/// <summary>
/// Opens web pages in the user's browser.
/// </summary>
public static class BrowserLauncher
{
    /// <summary>
    /// Windows opens a URL through the shell; elsewhere xdg-open hands it to the desktop's browser.
    /// </summary>
    public static void Open(string url)
    {
        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        {
            Process.Start(url);
        }
        else
        {
            Process.Start("xdg-open", url);
        }
    }

    /// <summary>
    /// The values on one line, separated by spaces, as a command line is written in the log.
    /// </summary>
    public static string ToDataString(string[] values)
    {
        return string.Join(" ", values);
    }

    /// <summary>
    /// What a request will do, as a dialog asks the user to confirm it.
    /// </summary>
    public static string GetDescription(CommandRequest request)
    {
        return request.GetCommandType() + ": " + request.GetSourceFolder();
    }

    /// <summary>
    /// A day as the log charts name it, in the short date form of the current culture.
    /// </summary>
    public static string FormatDay(DateTime day)
    {
        return day.ToShortDateString();
    }

    /// <summary>
    /// How a command is listed in the progress window.
    /// </summary>
    public static string DescribeCommand(ICloudCommand command)
    {
        return command.ToString();
    }

    /// <summary>
    /// The progress window's text before the commands run: how many there are and the first.
    /// </summary>
    public static string DescribeCommands(List<ICloudCommand> commands)
    {
        return string.Format("{0} ({1}): {2}", Resources.strExecutingOperations, commands.Count, commands.Count > 0 ? DescribeCommand(commands[0]) : string.Empty);
    }

    public static string DescribeCommands(List<ICloudCommand> commands, long totalBytes)
    {
        return DescribeCommands(commands) + ", " + ArrayUtils.FormatBytesToString(totalBytes, 3, 1);
    }

    /// <summary>
    /// The progress window's text while a command runs: which one of how many, the percentage,
    /// the bytes moved and the time taken.
    /// </summary>
    public static string DescribeProgress(JobProgress progress, int index, int count, int percentage, long bytes, TimeSpan elapsed)
    {
        return string.Format("{0} ({1}/{2}), {3}, {4}, {5} {6}", DescribeCommand(progress.Target), index, count,
            string.Format(Resources.strPercents, progress.Percent), ArrayUtils.FormatBytesToString(Math.Max(0, bytes), 3, 1),
            Resources.strElapsedTime, elapsed.ToString(@"hh\:mm\:ss"));
    }

    /// <summary>
    /// True while a designer hosts the control, which then skips its runtime setup.
    /// </summary>
    public static bool IsDesignMode()
    {
        return System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime;
    }

    /// <summary>
    /// A file's extension without the dot; nothing for folders and buckets.
    /// </summary>
    public static string GetExtension(StorageItem item)
    {
        if (item.ItemType != TorbeRo.Client.IO.ObjectType.File)
            return string.Empty;
        return System.IO.Path.GetExtension(item.Name).TrimStart('.');
    }

    /// <summary>
    /// What kind of item a row shows.
    /// </summary>
    public static string GetIcon(StorageItem item)
    {
        switch (item.ItemType)
        {
            case TorbeRo.Client.IO.ObjectType.File:
                return Resources.strFile;
            case TorbeRo.Client.IO.ObjectType.Bucket:
            case TorbeRo.Client.IO.ObjectType.Container:
                return Resources.strBucket;
            default:
                return Resources.strFolder;
        }
    }

    /// <summary>
    /// An archive's description, or its id when it was stored without one.
    /// </summary>
    public static string GetArchiveDescription(string description, string archiveId)
    {
        return string.IsNullOrEmpty(description) ? archiveId : description;
    }

    /// <summary>
    /// Which files an upload rule takes, as the rules list shows it.
    /// </summary>
    public static string DescribeFileFilter(FileFilter filter)
    {
        string types = string.Join(", ", filter.Extensions);
        switch (filter.FilterType)
        {
            case FileSelection.IncludeTypes:
                return string.Format(Resources.strRuleFilesOfTypes, types);
            case FileSelection.ExcludeTypes:
                return string.Format(Resources.strRuleFilesExceptTypes, types);
            default:
                return Resources.strRuleAllFiles;
        }
    }

    /// <summary>
    /// Which buckets (containers, vaults) of an account of that type an upload rule takes.
    /// </summary>
    public static string DescribeBucketFilter(BucketFilter filter, CloudType cloudType)
    {
        UiResources2 provider = CloudImageCatalog.GetProviderEntries()[cloudType];
        string buckets = string.Join(", ", filter.Buckets);
        switch (filter.FilterType)
        {
            case BucketSelection.IncludeSelectedBuckets:
                return string.Format(provider.RuleIncludeBucketText, buckets);
            case BucketSelection.ExcludeSelectedBuckets:
                return string.Format(provider.RuleExcludeBucketText, buckets);
            default:
                return provider.RuleAnyBucketText;
        }
    }

    /// <summary>
    /// An upload rule as the rules list shows it: what it does, to which files.
    /// </summary>
    public static string DescribeRule(BaseRules rule)
    {
        return rule + " " + DescribeFileFilter(rule.FileFilter);
    }

    /// <summary>
    /// An upload rule of an account of that type: what it does, to which files, in which buckets.
    /// </summary>
    public static string DescribeRule(BaseRules rule, CloudType cloudType)
    {
        return DescribeRule(rule) + " " + DescribeBucketFilter(rule.BucketFilter, cloudType);
    }

    /// <summary>
    /// An encryption algorithm as its usual name.
    /// </summary>
    public static string AlgoToString(TorbeRo.Base.Encryption.EncryptionAlgorithm algorithm)
    {
        switch (algorithm)
        {
            case TorbeRo.Base.Encryption.EncryptionAlgorithm.Aes:
                return "AES";
            case TorbeRo.Base.Encryption.EncryptionAlgorithm.Arc4:
                return "RC4";
            case TorbeRo.Base.Encryption.EncryptionAlgorithm.Des:
                return "DES";
            case TorbeRo.Base.Encryption.EncryptionAlgorithm.TripleDes:
                return "Triple DES";
            default:
                return algorithm.ToString();
        }
    }
}
