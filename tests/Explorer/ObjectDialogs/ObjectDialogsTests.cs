using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Amazon.S3;
using Amazon.S3.Model;
using Tests.Explorer.MainWindow;
using TorbeRo.Base.HttpUtil;
using Xunit;

namespace Tests.Explorer.ObjectDialogs
{
    /// <summary>
    /// The object dialogs opened from a pane of the main window on an S3 account at moto_server;
    /// what they change is read back from moto.
    /// </summary>
    public class ObjectDialogsTests : IClassFixture<MainWindowServers>, IDisposable
    {
        private const bool Left = true;
        private readonly MainWindowServers m_servers;
        private readonly string m_home = Path.Combine(Path.GetTempPath(), "torbero-objects-" + Guid.NewGuid().ToString("N"));

        public ObjectDialogsTests(MainWindowServers servers)
        {
            m_servers = servers;
        }

        public void Dispose()
        {
            Directory.Delete(m_home, true);
        }

        /// <summary>
        /// The window with the left pane on a new bucket holding the named objects.
        /// </summary>
        private ObjectDialogsProgram WindowOnBucket(string bucket, params string[] keys)
        {
            m_servers.S3.PutBucket(bucket);
            foreach (string key in keys)
                m_servers.S3.PutObject(new PutObjectRequest { BucketName = bucket, Key = key, ContentBody = "content of " + key });
            var window = m_servers.Start<ObjectDialogsProgram>(m_home, m_servers.Older, false);
            window.AddS3Account("s3");
            window.Open(Left, "s3", bucket);
            return window;
        }

        private string Read(string bucket, string key)
        {
            using (var reader = new StreamReader(m_servers.S3.GetObject(bucket, key).ResponseStream))
                return reader.ReadToEnd();
        }

        private static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
                Thread.Sleep(100);
        }

        [Fact]
        public void TheAclEditorReadsABucketsListAndGrantsEveryoneRead()
        {
            ObjectDialogsProgram window = WindowOnBucket("acl-bucket");
            window.Open(Left, "s3", string.Empty);
            Func<bool> everyoneReads = () => m_servers.S3.GetACL("acl-bucket").AccessControlList.Grants.Any(g => g.Grantee.URI != null && g.Grantee.URI.EndsWith("/AllUsers") && g.Permission == S3Permission.READ);

            Assert.Equal("The bucket is private.", window.Acl(Left, "acl-bucket", true));
            WaitFor(everyoneReads);
            Assert.True(everyoneReads(), string.Join("\n", window.Notes()));
            Assert.Equal("The bucket is shared.", window.Acl(Left, "acl-bucket", false));
            window.Close();
        }

        [Fact]
        public void HttpHeadersAreKeptMergedOrReplaced()
        {
            ObjectDialogsProgram window = WindowOnBucket("headers");
            foreach (string key in new[] { "x.txt", "y.txt" })
            {
                var put = new PutObjectRequest { BucketName = "headers", Key = key, ContentBody = "x", ContentType = "text/plain" };
                put.Metadata.Add("x-amz-meta-a", "1");
                put.Metadata.Add("x-amz-meta-c", "3");
                m_servers.S3.PutObject(put);
            }
            window.Open(Left, "s3", "headers");
            Func<string> metadata = () =>
            {
                GetObjectMetadataResponse head = m_servers.S3.GetObjectMetadata("headers", "y.txt");
                return string.Join(",", head.Metadata.Keys.OrderBy(k => k).Select(k => k.Substring("x-amz-meta-".Length) + "=" + head.Metadata[k])) + ";" + head.Headers.ContentType;
            };

            window.Headers(Left, KeepHeadersType.Keep, "x-amz-meta-a", "9", "x.txt", "y.txt");
            Assert.Equal("a=1,c=3;text/plain", metadata());
            window.Headers(Left, KeepHeadersType.Merge, "x-amz-meta-a", "9", "x.txt", "y.txt");
            Assert.Equal("a=9,c=3;text/plain", metadata());
            window.Headers(Left, KeepHeadersType.Replace, "x-amz-meta-b", "2", "x.txt", "y.txt");
            Assert.StartsWith("b=2;", metadata());
            window.Close();
        }

        /// <summary>
        /// moto_server does not check a signed address's expiry, so the expiry is read from the
        /// address the dialog made, as S3 reads it.
        /// </summary>
        [Fact]
        public void ASignedUrlFetchesTheObjectAndCarriesItsExpiry()
        {
            ObjectDialogsProgram window = WindowOnBucket("urls", "u.txt");

            DateTime until = DateTime.Now.AddHours(2);
            string url = window.WebUrl(Left, "u.txt", until);

            using (var client = new WebClient())
                Assert.Equal("content of u.txt", client.DownloadString(url));
            long expires = long.Parse(url.Split('?', '&').Single(p => p.StartsWith("Expires=")).Substring("Expires=".Length));
            Assert.InRange(DateTimeOffset.FromUnixTimeSeconds(expires).UtcDateTime, until.ToUniversalTime().AddSeconds(-2), until.ToUniversalTime().AddSeconds(2));
            window.Close();
        }

        [Fact]
        public void TheVersionsPaneListsAKeysVersionsRestoresTheOlderRefreshesAndDeletesIt()
        {
            ObjectDialogsProgram window = WindowOnBucket("versions");
            m_servers.S3.PutBucketVersioning(new PutBucketVersioningRequest { BucketName = "versions", VersioningConfig = new S3BucketVersioningConfig { Status = VersionStatus.Enabled } });
            m_servers.S3.PutObject(new PutObjectRequest { BucketName = "versions", Key = "v.txt", ContentBody = "old" });
            m_servers.S3.PutObject(new PutObjectRequest { BucketName = "versions", Key = "v.txt", ContentBody = "new" });
            window.Open(Left, "s3", "versions");

            Assert.Equal(new[] { "v.txt|1", "v.txt|2 (current)" }, window.Versions(Left, "v.txt").OrderBy(r => r).ToArray());
            window.VersionCommand(Left, "1", 2);
            Assert.Equal("old", Read("versions", "v.txt"));
            Assert.Equal(3, m_servers.S3.ListVersions("versions").Versions.Count);
            Assert.Equal(new[] { "v.txt|1", "v.txt|2", "v.txt|3 (current)" }, window.Versions(Left, null).OrderBy(r => r).ToArray());

            window.VersionCommand(Left, "1", 5);
            Assert.Equal(2, m_servers.S3.ListVersions("versions").Versions.Count);
            Assert.Equal("old", Read("versions", "v.txt"));
            window.Close();
        }

        [Fact]
        public void AContentTypeAddedInTheMimeTypesDialogIsSaved()
        {
            ObjectDialogsProgram window = WindowOnBucket("mime");

            string saved = window.MimeTypes(Left, "text/x-notes", ".notes");

            Assert.Contains("text/x-notes\t.notes", saved);
            Assert.Contains("text/plain\t.txt", saved);
            window.Close();
        }

        [Fact]
        public void ALifecycleRuleIsRefusedUntilItArchivesBeforeItDeletesThenSaved()
        {
            ObjectDialogsProgram window = WindowOnBucket("rules", "logs/a.txt");

            window.Lifecycle(Left, "logs", "logs/", 30);

            Assert.Contains(window.Notes(), n => n.StartsWith("MessageBoxForm|"));
            LifecycleRule rule = m_servers.S3.GetLifecycleConfiguration("rules").Configuration.Rules.Single();
            Assert.Equal("logs/", ((LifecyclePrefixPredicate)rule.Filter.LifecycleFilterPredicate).Prefix);
            Assert.Equal(30, rule.Expiration.Days);
            Assert.Equal(15, rule.Transitions.Single().Days);
            Assert.Equal(S3StorageClass.Glacier, rule.Transitions.Single().StorageClass);
            Assert.Equal(new[] { "|logs/|in 15 days||in 30 days||" }, window.Lifecycle(Left, "logs", null, 0));
            window.Close();
        }
    }
}
