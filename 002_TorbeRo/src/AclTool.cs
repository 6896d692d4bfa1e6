/*
 * For one bucket, re-applies a value read from the bucket to each of its objects changed since the
 * last recorded run. Run loads options, logs the arguments with the fourth one hidden, and
 * dispatches through ParseParameters. Any exception from the dispatch is logged, not thrown.
 * SetS3AccessRules lists the bucket and applies the value to each object. It then saves the
 * listing time and a copy of the bucket's ACL descriptor in the persisted bucket settings, and
 * these decide which objects the next run skips.
 */
using System;
using TorbeRo.Client.Options;
using TorbeRo.Client.Security;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TextData;

/// <summary>
/// The class to manage command-line interface.
/// </summary>
public static class AclTool
{
    /// <summary>
    /// Main application CLI caller.
    /// </summary>
    /// <param name="args">The arguments.</param>
    public static void Run(string[] args)
    {
        OptionsFactory.Factory.ApplyOptions();
        ErrorLogger.WriteInfo(string.Format(Resources.strLogAppStartWithParams, BrowserLauncher.ToDataString(MaskSecret(args))));

        try
        {
            ParseParameters(args);
        }
        catch (Exception ex)
        {
            ErrorLogger.WriteError(Resources.strLogErrorIsOccurred, ex);
        }
    }

    /// <summary>
    /// Returns a cloned array with the fourth argument, the encrypted secret, replaced, so the log
    /// line does not show it. A null or shorter array is returned as given, and cloning leaves the
    /// caller's args, which are parsed afterwards, unchanged.
    /// </summary>
    private static string[] MaskSecret(string[] args)
    {
        if (args == null || args.Length < 4)
            return args;

        var masked = (string[])args.Clone();
        masked[3] = "***";
        return masked;
    }

    private static void ParseParameters(string[] args)
    {
        // The first argument selects the command and is lowercased before the comparison. An empty
        // array makes this index throw, and Run catches and logs that.
        var parserMethodName = args[0].ToLower();

        if (parserMethodName == StringTable.CachedString2554())
        {
            SetS3AccessRules(args);
            return;
        }

        throw new Exception(Resources.strLogInvalidParameters);
    }

    private static void SetS3AccessRules(string[] args)
    {
        if (args.Length != 4) // methodName + 3 params
            throw new Exception(Resources.strLogInvalidParametersCount);

        var bucketName = args[1];
        var awsKey = args[2];
        var encryptedSecret = args[3];

        var settings = new S3Settings
        {
            Name = bucketName,
            AWSKey = awsKey,
            AWSSecretEncrypted = encryptedSecret,
            RequestStyle = TorbeRo.Base.HttpUtil.RequestStyle.Auto,
            UseSSL = true
        };

        var connection = (CloudSession) ConnectionFactory.Create(settings);
        ErrorLogger.WriteDebug(Resources.strLogCreateS3Connection);

        var uploader = ClientFactory.GetCounterUploader(connection);
        ErrorLogger.WriteDebug(string.Format(Resources.strLogGetAclForBucket, bucketName));
        var owner = uploader.GetCounterOwner(bucketName, null);

        var aclOriginal = new BucketAclDescriptor(connection, bucketName, string.Empty, null);

        ErrorLogger.WriteDebug(string.Format(Resources.strLogListingBucket, bucketName));
        var listedAt = System.DateTime.Now;
        var files = uploader.ListCounterContent(bucketName, null);

        // MinValue makes every listed object count as newer, so every object is processed when no
        // bucket settings are stored or when the stored ACL differs from the current descriptor.
        var lastAclSetDate = System.DateTime.MinValue;

        var bucketSettings = OptionsFactory.Factory.Serializer.BucketSettings[bucketName];
        if (bucketSettings != null)
        {
            if (bucketSettings.ACL == null || bucketSettings.ACL.Equals(aclOriginal))
                lastAclSetDate = bucketSettings.LastAclSetDate;
        }

        ErrorLogger.WriteDebug(string.Format(Resources.strApplyACLAfterDate, lastAclSetDate));
        var allApplied = true;
        foreach (BucketAclEntry file in files)
        {
            // The test is strictly later: with a stored date of 10:00, an object modified at 10:05
            // is processed and one modified at exactly 10:00 is skipped.
            if (file.ModificationDate > lastAclSetDate)
            {
                try
                {
                    uploader.SetCounterOwner(bucketName, file.Name, null, owner, null);
                }
                catch (Exception ex)
                {
                    // A failure on one object is logged and the loop goes on with the rest, while
                    // the flag stops the stored date from advancing.
                    ErrorLogger.WriteError(string.Format(Resources.strLogApplyAclFail, file.Name), ex);
                    allApplied = false;
                }
            }
        }

        if (bucketSettings == null)
        {
            bucketSettings = new BucketSettings() { BucketName = bucketName };
            OptionsFactory.Factory.Serializer.BucketSettings.Add(bucketSettings);
        }

        // The stored date is the local time the listing began, so objects changed while this run
        // went on are picked up by the next run; after a failed object it stays, so the next run
        // tries that object again.
        if (allApplied)
            bucketSettings.LastAclSetDate = listedAt;
        // The descriptor copy is saved even when some objects failed, so the next run's equality
        // check compares against it.
        bucketSettings.ACL = FakeCloudClientACL.Clone(aclOriginal);
        OptionsFactory.Factory.SaveSettings(false);
    }
}
