using System.Collections.Generic;
using System.Text;

/// <summary>
/// The manifest of an export job: the bucket and prefix the data comes from (its operation), the
/// device's file system, and the log level the wizard was given.
/// </summary>
// ReSharper disable once CheckNamespace
public class ExportSettings : ManifestSettings
{
    private string m_logLevel;

    public ExportSettings()
    {
        FileSystem = "NTFS";
    }

    public string FileSystem { get; set; }

    public string GetLogLevel()
    {
        return m_logLevel;
    }

    public void SetLogLevel(string logLevel)
    {
        m_logLevel = logLevel;
    }

    protected override void WriteJob(StringBuilder text)
    {
        text.Append("fileSystem: ").Append(FileSystem).Append('\n');
        text.Append("operations:\n");
        text.Append("  - exportBucket: ").Append(BucketOf(GetBucketPath())).Append('\n');
        if (PrefixOf(GetBucketPath()).Length > 0)
            text.Append("    prefix: ").Append(PrefixOf(GetBucketPath())).Append('\n');
    }

    protected override void ReadJob(Dictionary<string, string> values)
    {
        string bucket, prefix, fileSystem;
        values.TryGetValue("operations.exportBucket", out bucket);
        values.TryGetValue("operations.prefix", out prefix);
        if (values.TryGetValue("fileSystem", out fileSystem))
            FileSystem = fileSystem;
        SetBucketPath(string.IsNullOrEmpty(prefix) ? bucket : bucket + "/" + prefix);
    }
}
