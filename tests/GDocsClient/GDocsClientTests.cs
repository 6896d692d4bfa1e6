using System;
using System.IO;
using System.Linq;
using System.Text;
using TorbeRo.Base.Options;
using TorbeRo.Client.Command;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.GDocsClient.Command;
using TorbeRo.GDocsClient.Data;
using TorbeRo.GDocsClient.GDocs;
using TorbeRo.GDocsClient.IO;
using Xunit;

namespace Tests.GDocsClient
{
    public class GDocsClientTests : IClassFixture<GDocsServerFixture>
    {
        private readonly GDocsServerFixture m_server;

        public GDocsClientTests(GDocsServerFixture server)
        {
            m_server = server;
        }

        [Fact]
        public void FeedOfAFolderWithTwoEntriesAndANextLink()
        {
            feed page = GDocsConnection.ParseFeed(@"<?xml version='1.0' encoding='UTF-8'?>
<feed xmlns='http://www.w3.org/2005/Atom' xmlns:gd='http://schemas.google.com/g/2005'>
  <link rel='self' href='http://docs/feeds/default/private/full/folder%3Aa/contents'/>
  <link rel='next' href='http://docs/feeds/default/private/full/folder%3Aa/contents?start-index=3'/>
  <entry gd:etag='e1'><updated>2012-05-01T10:00:00.000Z</updated>
    <category scheme='http://schemas.google.com/g/2005#kind' term='http://schemas.google.com/docs/2007#folder'/>
    <title>Old</title><gd:resourceId>folder:b</gd:resourceId></entry>
  <entry gd:etag='e2'><updated>2012-05-02T10:00:00.000Z</updated>
    <category scheme='http://schemas.google.com/g/2005#kind' term='http://schemas.google.com/docs/2007#document'/>
    <title>Plan</title><content type='text/html' src='http://docs/feeds/download/documents/Export?id=document%3Ac'/>
    <gd:resourceId>document:c</gd:resourceId><gd:quotaBytesUsed>42</gd:quotaBytesUsed></entry>
</feed>");

            Assert.Equal("http://docs/feeds/default/private/full/folder%3Aa/contents?start-index=3", GDocsConnection.NextLink(page));
            Assert.Equal(2, page.entry.Length);
            Assert.True(GDocsFileInfo.IsFolder(page.entry[0]));
            Assert.False(GDocsFileInfo.IsFolder(page.entry[1]));
            var plan = new GDocsFileInfo(page.entry[1]);
            Assert.Equal(new object[] { "document:c", "Plan", "http://docs/feeds/download/documents/Export?id=document%3Ac", 42L, GDocsItemType.Document },
                         new object[] { plan.ResourceID, plan.Title, plan.Href, plan.Size, plan.ItemType });
            Assert.Equal(new DateTime(2012, 5, 2, 10, 0, 0, DateTimeKind.Utc), plan.Updated);
        }

        [Fact]
        public void ClientLoginAndOAuthTokens()
        {
            string[] result = m_server.Run(() =>
            {
                AuthToken login = new GDocsTokenConnection("login", AuthenticationType.ClientLogin, GDocAccountType.GoogleOrHosted)
                    .GetToken("writely", "login@example.org", "secret", GDocAccountType.GoogleOrHosted, AuthenticationType.ClientLogin, null);
                AuthToken oauth = new GDocsTokenConnection("oauth", AuthenticationType.OAuth2, GDocAccountType.GoogleOrHosted)
                    .GetToken("writely", "client-id", "client-secret", GDocAccountType.GoogleOrHosted, AuthenticationType.OAuth2, null);
                var root = (GDocsFolder)new GDocsInstance(Account("oauth-user", AuthenticationType.OAuth2)).ConnectedBucket;
                root.CreateFolder("Shared");
                return new[]
                {
                    login.ToHttpHeader() == "GoogleLogin auth=" + login.Auth && login.SID.Length > 0 && login.LSID.Length > 0 ? "login" : "login " + login.ToHttpHeader(),
                    oauth.ToHttpHeader() == "OAuth " + oauth.Auth && oauth.RefreshToken.Length > 0 ? oauth.TokenType : "oauth " + oauth.ToHttpHeader(),
                    Math.Round((oauth.Expires - DateTime.Now).TotalMinutes).ToString(),
                    Names(root)
                };
            });

            Assert.Equal(new[] { "login", "Bearer", "60", "Shared/" }, result);
        }

        [Fact]
        public void PublicCallsAgainstTheStandIn()
        {
            string[] result = m_server.Run(() =>
            {
                GDocsSettings settings = Account("calls@example.org", AuthenticationType.ClientLogin);
                var root = (GDocsFolder)new GDocsInstance(settings).ConnectedBucket;
                string empty = Names(root);
                var reports = (GDocsFolder)root.CreateFolder("Reports");
                AdvancedOptions options = AppConfig.Current.CurrentOptions.AdvancedOptions;
                options.UseChunks = false;
                root.CreateItem("a.txt").PutFileStream(new MemoryStream(Encoding.ASCII.GetBytes("whole file")), 10, DateTime.UtcNow, new DeleteResourceOptions());
                options.UseChunks = true;
                options.ChunkSizeKB = 1;
                ExecutableCommand copy = new GDocsCommandFactory().CreateCommandStub(new Source("b.txt", 1500, long.MaxValue), root, null, CommandType.Copy, null);
                copy.Run();
                string listed = Names(root);
                string downloads = string.Join(" ", root.GetItems().OfType<GDocsFile>().Select(Download));
                GDocsFile[] files = root.GetItems().OfType<GDocsFile>().ToArray();
                GDocsConnection.Create(settings).MoveResource(files[0].ResourceId, reports.ResourceId, null);
                files[1].Delete(null);
                return new[]
                {
                    empty, listed, downloads, Names(root), Names(reports), root.CreateItem("a.txt").Exists + " " + reports.CreateItem("a.txt").Exists,
                    copy.LastError == null ? "copied" : copy.LastError.ToString()
                };
            });

            Assert.Equal(new[]
            {
                "", "Reports/, a.txt (10), b.txt (1500)", "whole file " + Source.Text(1500), "Reports/", "a.txt (10)", "False True", "copied"
            }, result);
        }

        [Fact]
        public void ResumableUploadGoesOnAfterAFailedChunk()
        {
            string[] result = m_server.Run(() =>
            {
                var root = (GDocsFolder)new GDocsInstance(Account("resume@example.org", AuthenticationType.ClientLogin)).ConnectedBucket;
                AppConfig.Current.CurrentOptions.AdvancedOptions.UseChunks = true;
                AppConfig.Current.CurrentOptions.AdvancedOptions.ChunkSizeKB = 1;
                ExecutableCommand copy = new GDocsCommandFactory().CreateCommandStub(new Source("resumed.txt", 2500, 1024), root,
                    new GDocsCommandParameters { SkipFileExistence = true }, CommandType.Copy, null);
                copy.Run();
                string failed = copy.LastError.InnerException.Message + " " + Names(root);
                string session = ((CommandGDocsCopy)copy).Location;
                copy.GetRetryFailedCommand().Run();
                return new[]
                {
                    failed, copy.LastError == null ? "copied" : copy.LastError.ToString(), Names(root),
                    Download(root.GetItems().OfType<GDocsFile>().Single()), new Uri(session).AbsolutePath
                };
            });

            Assert.Equal(new[] { "The source broke off ", "copied", "resumed.txt (2500)", Source.Text(2500) }, result.Take(4));
            Assert.Equal(new[] { "bytes 0-1023/* 308", "bytes */1 308", "bytes 1024-2047/* 308", "bytes 2048-2499/2500 201" }, SessionLog(result[4]));
        }

        [Fact]
        public void ExpiredUploadLocationStartsOver()
        {
            string[] result = m_server.Run(() =>
            {
                var root = (GDocsFolder)new GDocsInstance(Account("expired@example.org", AuthenticationType.ClientLogin)).ConnectedBucket;
                AppConfig.Current.CurrentOptions.AdvancedOptions.UseChunks = true;
                AppConfig.Current.CurrentOptions.AdvancedOptions.ChunkSizeKB = 1;
                AppConfig.Current.CurrentOptions.CopyMoveOptions.OverwriteAction = OverwriteAction.Overwrite;
                var copy = (CommandGDocsCopy)new GDocsCommandFactory().CreateCommandStub(new Source("again.txt", 1500, long.MaxValue), root,
                    new GDocsCommandParameters { SkipFileExistence = true }, CommandType.Copy, null);
                copy.Run();
                string finished = copy.Location;
                copy.Run();
                return new[] { copy.LastError == null ? "copied" : copy.LastError.ToString(), Names(root), new Uri(finished).AbsolutePath, new Uri(copy.Location).AbsolutePath };
            });

            Assert.Equal(new[] { "copied", "again.txt (1500)" }, result.Take(2));
            Assert.Equal(new[] { "bytes 0-1023/* 308", "bytes 1024-1499/1500 201", "bytes */1 404" }, SessionLog(result[2]));
            Assert.Equal(new[] { "bytes 0-1023/* 308", "bytes 1024-1499/1500 201" }, SessionLog(result[3]));
        }

        /// <summary>
        /// The Content-Range and status of each PUT the stand-in logged for the session's path.
        /// </summary>
        private string[] SessionLog(string sessionPath)
        {
            return m_server.Log.Where(line => line.Contains("\"PUT " + sessionPath + " "))
                .Select(line => line.Split('"')).Select(parts => parts[1].Substring(parts[1].IndexOf("bytes")) + " " + parts[2].Trim().Split(' ')[0]).ToArray();
        }

        private static GDocsSettings Account(string user, AuthenticationType authenticationType)
        {
            return new GDocsSettings { Name = user, UserName = user, Password = "secret", AuthenticationType = authenticationType };
        }

        /// <summary>
        /// "Folder/, file (size)", in the order the folder lists them.
        /// </summary>
        private static string Names(Bucket folder)
        {
            return string.Join(", ", folder.GetItems().Select(item => item is Bucket ? item.Name + "/" : item.Name + " (" + item.Size + ")"));
        }

        private static string Download(GDocsFile file)
        {
            using (var reader = new StreamReader(file.GetFileStream(null), Encoding.ASCII))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// A file of digits; its first read breaks off at a position, later reads do not.
        /// </summary>
        private class Source : FileItem2
        {
            private long m_breakAt;

            public Source(string name, int size, long breakAt)
            {
                Name = name;
                Size = size;
                ItemType = ObjectType.File;
                TimeStamp = DateTime.UtcNow;
                m_breakAt = breakAt;
            }

            public static string Text(int size)
            {
                return string.Concat(Enumerable.Range(0, size).Select(i => (char)('0' + i % 10)));
            }

            public override Stream GetFileStream(SyncContext sync)
            {
                var stream = new BreakingStream(Encoding.ASCII.GetBytes(Text((int)Size)), m_breakAt);
                m_breakAt = long.MaxValue;
                return stream;
            }

            private class BreakingStream : MemoryStream
            {
                private readonly long m_breakAt;

                public BreakingStream(byte[] data, long breakAt)
                    : base(data)
                {
                    m_breakAt = breakAt;
                }

                public override int Read(byte[] buffer, int offset, int count)
                {
                    if (Position + count > m_breakAt)
                        throw new IOException("The source broke off");
                    return base.Read(buffer, offset, count);
                }
            }
        }
    }
}
