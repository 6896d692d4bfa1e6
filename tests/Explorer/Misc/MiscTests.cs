using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Amazon.S3;
using Amazon.S3.Model;
using Tests.Explorer.MainWindow;
using TorbeRo.Client.Command;
using Xunit;

namespace Tests.Explorer.Misc
{
    /// <summary>
    /// moto_server and the stand-ins of these screens, each on a free port.
    /// </summary>
    public class MiscServers : MainWindowServers
    {
        public string Settings { get; private set; }

        public MiscServers()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            Settings = "";
        }
    }

    public class MiscTests : IClassFixture<MiscServers>, IDisposable
    {
        private const bool Left = true;
        private const bool Right = false;
        private readonly MiscServers m_servers;
        private readonly string m_home = Path.Combine(Path.GetTempPath(), "torbero-misc-" + Guid.NewGuid().ToString("N"));
        private readonly string m_disk;

        public MiscTests(MiscServers servers)
        {
            m_servers = servers;
            m_disk = Path.Combine(m_home, "disk");
            Directory.CreateDirectory(m_disk);
            File.WriteAllText(Path.Combine(m_disk, "a.txt"), string.Concat(Enumerable.Repeat("upload rules compress this text. ", 200)));
        }

        public void Dispose()
        {
            Directory.Delete(m_home, true);
        }

        private MiscProgram Start()
        {
            var program = m_servers.Start<MiscProgram>(m_home, m_servers.Older, false, 0, m_servers.Settings);
            program.AddS3Account("s3");
            return program;
        }

        [Fact]
        public void ACompressionRuleIsSavedAndCompressesTheUploadsOfItsAccount()
        {
            m_servers.S3.PutBucket("rules");
            MiscProgram window = Start();

            Assert.Equal(new[] { "s3: Compress all files in any bucket" }, window.AddCompressionRule("s3"));

            window.Open(Left, "My Computer", m_disk);
            window.Open(Right, "s3", "rules");
            window.Command(Left, CommandType.Copy, null, "a.txt");
            GetObjectResponse upload = m_servers.S3.GetObject("rules", "a.txt");
            Assert.StartsWith("gzip", upload.Headers.ContentEncoding);
            using (var text = new StreamReader(new GZipStream(upload.ResponseStream, CompressionMode.Decompress)))
                Assert.Equal(File.ReadAllText(Path.Combine(m_disk, "a.txt")), text.ReadToEnd());
            window.Close();
        }

        [Fact]
        public void ASyncFolderPairIsSavedAndSynchronizedToItsBucket()
        {
            m_servers.S3.PutBucket("synced");
            MiscProgram window = Start();

            Assert.Equal(new[] { "disk|" + m_disk + "|s3|synced/docs" }, window.AddSyncFolder("disk", m_disk, "s3", "synced/docs"));
            window.Synchronize();

            Assert.Equal(new[] { "docs/a.txt" }, m_servers.S3.ListObjects("synced").S3Objects.Select(o => o.Key).ToArray());
            window.Close();
        }

        [Fact]
        public void AnEditedLocalCopyIsUploadedOnceAfterItsChanges()
        {
            m_servers.S3.PutBucket("edits");
            m_servers.S3.PutBucketVersioning(new PutBucketVersioningRequest { BucketName = "edits", VersioningConfig = new S3BucketVersioningConfig { Status = VersionStatus.Enabled } });
            m_servers.S3.PutObject(new PutObjectRequest { BucketName = "edits", Key = "notes.txt", ContentBody = "notes" });
            MiscProgram window = Start();
            window.Open(Right, "s3", "edits");

            window.EditLocalCopy("notes.txt", " edited");

            Assert.Equal(2, m_servers.S3.ListVersions("edits").Versions.Count);
            Assert.Equal("notes edited edited", new StreamReader(m_servers.S3.GetObject("edits", "notes.txt").ResponseStream).ReadToEnd());
            window.Close();
        }
    }
}
