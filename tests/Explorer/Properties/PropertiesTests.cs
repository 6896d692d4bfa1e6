using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Amazon.S3;
using Amazon.S3.Model;
using TorbeRo.Client.Command;
using TorbeRo.S3Client.Data;
using Tests.Explorer.MainWindow;
using Xunit;
using static Tests.Explorer.Properties.PropertiesProgram;

namespace Tests.Explorer.Properties
{
    /// <summary>
    /// The properties dialog as a pane of the main window opens it, against moto: each page's
    /// change read back from S3, or from what the account sent where moto keeps nothing.
    /// </summary>
    public class PropertiesTests : IClassFixture<MainWindowServers>, IDisposable
    {
        private const bool Right = false;
        private readonly MainWindowServers m_servers;
        private readonly string m_home = Path.Combine(Path.GetTempPath(), "torbero-props-" + Guid.NewGuid().ToString("N"));

        public PropertiesTests(MainWindowServers servers)
        {
            m_servers = servers;
        }

        public void Dispose()
        {
            Directory.Delete(m_home, true);
        }

        private PropertiesProgram Window(string bucket, string path)
        {
            m_servers.S3.PutBucket(bucket);
            PropertiesProgram window = m_servers.Start<PropertiesProgram>(m_home, m_servers.Older, false);
            window.AddS3Account("s3");
            window.Open(Right, "s3", path);
            return window;
        }

        [Fact]
        public void BucketPagesAreSavedToS3()
        {
            m_servers.S3.PutBucket("logs");
            PropertiesProgram window = Window("site", string.Empty);
            window.SetMfaSerial("s3", "arn:aws:iam::123456789012:mfa/admin");
            window.Record(Right);
            window.Type("env", "test", "123456");

            window.Properties(Right, dialog =>
            {
                At<CheckBox>(dialog, "loggingOptions", "m_enabled").Checked = true;
                At<ComboBox>(dialog, "loggingOptions", "m_bucket").Text = "logs";
                At<TextBox>(dialog, "loggingOptions", "m_prefix").Text = "access/";
                At<CheckBox>(dialog, "requesterPaysOptions", "m_requesterPays").Checked = true;
                At<CheckBox>(dialog, "versioningOptions", "VersioningCheckBox").Checked = true;
                At<CheckBox>(dialog, "versioningOptions", "MfaCheckBox").Checked = true;
                At<RadioButton>(dialog, "bucketDefaultsOptions", "m_rbt_reduced").Checked = true;
                At<CheckBox>(dialog, "bucketDefaultsOptions", "m_sns_check").Checked = true;
                At<TextBox>(dialog, "bucketDefaultsOptions", "m_sns_topic").Text = "lost-objects";
                At<CheckBox>(dialog, "websiteOptions", "m_enabled").Checked = true;
                At<TextBox>(dialog, "websiteOptions", "m_index").Text = "index.html";
                Click(dialog, "taggingOptions", "cmdAnalyse");
            }, "site");

            AmazonS3Client s3 = m_servers.S3;
            S3BucketLoggingConfig logging = s3.GetBucketLogging(new GetBucketLoggingRequest { BucketName = "site" }).BucketLoggingConfig;
            Assert.Equal("logs|access/", logging.TargetBucketName + "|" + logging.TargetPrefix);
            Assert.Equal(VersionStatus.Enabled, s3.GetBucketVersioning(new GetBucketVersioningRequest { BucketName = "site" }).VersioningConfig.Status);
            Assert.Equal("index.html", s3.GetBucketWebsite("site").WebsiteConfiguration.IndexDocumentSuffix);
            Assert.Equal("env=test", string.Join(",", s3.GetBucketTagging(new GetBucketTaggingRequest { BucketName = "site" }).TagSet.Select(t => t.Key + "=" + t.Value)));
            Assert.EndsWith(":lost-objects", s3.GetBucketNotification("site").TopicConfigurations.Single().Topic);
            Assert.Equal(new[] { "MfaDelete True arn:aws:iam::123456789012:mfa/admin 123456", "Payer Requester" }, window.Sent().OrderBy(s => s));

            // New objects take the bucket's default storage class.
            string disk = Path.Combine(m_home, "disk");
            Directory.CreateDirectory(disk);
            File.WriteAllText(Path.Combine(disk, "a.txt"), "first file");
            window.Open(true, "My Computer", disk);
            window.Open(Right, "s3", "site");
            window.Command(true, CommandType.Copy, null, "a.txt");
            Assert.Equal(S3StorageClass.ReducedRedundancy, s3.GetObjectMetadata("site", "a.txt").StorageClass);
            window.Close();
        }

        [Fact]
        public void ObjectMetadataStorageClassAndGrantAreSavedToS3()
        {
            PropertiesProgram window = Window("objects", string.Empty);
            m_servers.S3.PutObject(new PutObjectRequest { BucketName = "objects", Key = "a.txt", ContentBody = "first file" });
            window.Open(Right, "s3", "objects");
            window.Record(Right);

            window.Properties(Right, dialog =>
            {
                SetProperty(dialog, "Metadata", "color=blue");
                SetProperty(dialog, "StorageClass", StorageClassType.ReducedRedundancy);
                Grant(dialog, "AllUsers", 1);
            }, "a.txt");

            GetObjectMetadataResponse head = m_servers.S3.GetObjectMetadata("objects", "a.txt");
            Assert.Equal("blue", head.Metadata["color"]);
            Assert.Equal(S3StorageClass.ReducedRedundancy, head.StorageClass);
            // The grant is a command that runs in the background; moto keeps no object's access
            // list sent in the body, so the test reads what was sent.
            for (int i = 0; i < 100 && window.Sent().Length == 0; i++)
                Thread.Sleep(100);
            Assert.Equal(new[] { "Acl a.txt owner FULL_CONTROL,AllUsers READ" }, window.Sent());
            window.Close();
        }

        [Fact]
        public void RefusedTagKeyLogTargetAndMfaCodeKeepTheirDialogsOpen()
        {
            PropertiesProgram window = Window("refusals", string.Empty);
            window.Type("aws:owner", "me");

            string[] seen = window.Properties(Right, dialog =>
            {
                Click(dialog, "taggingOptions", "cmdAnalyse");
                At<CheckBox>(dialog, "loggingOptions", "m_enabled").Checked = true;
            }, "refusals");

            Assert.Equal(new[] { "EditTag| Key Value  ", "MessageBoxForm|A tag key has 1 to 128 letters, digits, spaces or _ . : / = + - @ and does not start with \"aws:\".",
                "EditTag|stayed open", "MessageBoxForm|Empty log to", "S3Properties|stayed open" }, seen);
            Assert.Null(m_servers.S3.GetBucketLogging(new GetBucketLoggingRequest { BucketName = "refusals" }).BucketLoggingConfig.TargetBucketName);

            // MFA delete changes only with a code.
            window.SetMfaSerial("s3", "arn:aws:iam::123456789012:mfa/admin");
            window.Type(string.Empty);
            seen = window.Properties(Right, dialog => At<CheckBox>(dialog, "versioningOptions", "MfaCheckBox").Checked = true, "refusals");

            // The code is asked for in the MFA dialog (its texts are hidden strings, left blank).
            Assert.Equal(new[] { "SpecifyMFA|    ", "S3Properties|stayed open" }, seen);
            Assert.Equal(VersionStatus.Off, m_servers.S3.GetBucketVersioning(new GetBucketVersioningRequest { BucketName = "refusals" }).VersioningConfig.Status);
            window.Close();
        }
    }
}
