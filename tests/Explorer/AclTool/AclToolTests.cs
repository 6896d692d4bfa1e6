using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Tests.Explorer.Start;
using TorbeRo.Client.Options;
using Xunit;

namespace Tests.Explorer.AclTool
{
    /// <summary>
    /// moto_server on a free port; each run of the program gets a fresh application domain whose
    /// .config points S3ServiceUrl at it, as TorbeRo.exe.config does, and one data folder per test.
    /// </summary>
    public sealed class AclToolMoto : IDisposable
    {
        private readonly Process m_moto;
        private readonly int m_port;
        private readonly IWebProxy m_proxy;

        public AmazonS3Client S3 { get; private set; }

        public AclToolMoto()
        {
            m_port = TestServers.FreePort();
            m_moto = TestServers.Start("moto_server", "-H 127.0.0.1 -p {0}", m_port);
            // This domain's requests go direct while the fixture lives, whatever proxy other tests applied.
            m_proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = null;
            S3 = new AmazonS3Client(new BasicAWSCredentials("key", "secret"), new AmazonS3Config { ServiceURL = "http://127.0.0.1:" + m_port, ForcePathStyle = true });
        }

        /// <summary>
        /// Program.Main with the command line `________ bucket key encryptedSecret` (the command word
        /// is a hidden string and runs on its placeholder); returns the log it wrote.
        /// </summary>
        public string Run(string dataHome, string bucket)
        {
            string config = Path.Combine(Path.GetTempPath(), "torbero-acl-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"S3ServiceUrl\" value=\"http://127.0.0.1:" + m_port + "\" /></appSettings></configuration>");
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("acl-" + m_port, null, setup);
            try
            {
                var program = (StartProgram)domain.CreateInstanceAndUnwrap(typeof(StartProgram).Assembly.FullName, typeof(StartProgram).FullName);
                program.UseDataHome(dataHome);
                program.RunMain(TextData.StringTable.CachedString2554(), bucket, "key", Settings.Encrypt("secret"));
                return program.LogText();
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        /// <summary>
        /// The groups an object's ACL grants something to, with the permission: "AllUsers READ".
        /// </summary>
        public string[] GroupGrants(string bucket, string key)
        {
            return S3.GetACL(new GetACLRequest { BucketName = bucket, Key = key }).AccessControlList.Grants
                .Where(g => g.Grantee.URI != null).Select(g => g.Grantee.URI.Split('/').Last() + " " + g.Permission).ToArray();
        }

        /// <summary>
        /// A private object (moto would otherwise give it the bucket's ACL).
        /// </summary>
        public void Put(string bucket, string key)
        {
            S3.PutObject(new PutObjectRequest { BucketName = bucket, Key = key, ContentBody = key, CannedACL = S3CannedACL.Private });
        }

        public void Dispose()
        {
            S3.Dispose();
            WebRequest.DefaultWebProxy = m_proxy;
            m_moto.Kill();
            m_moto.WaitForExit();
        }
    }

    public class AclToolTests : IClassFixture<AclToolMoto>, IDisposable
    {
        private readonly AclToolMoto m_moto;
        private readonly string m_dataHome = Path.Combine(Path.GetTempPath(), "torbero-acl-" + Guid.NewGuid().ToString("N"));

        public AclToolTests(AclToolMoto moto)
        {
            m_moto = moto;
        }

        public void Dispose()
        {
            if (Directory.Exists(m_dataHome))
                Directory.Delete(m_dataHome, true);
        }

        /// <summary>
        /// A public-read bucket with two private objects; the first run gives both the bucket's ACL.
        /// </summary>
        private void FirstRun(string bucket)
        {
            m_moto.S3.PutBucket(new PutBucketRequest { BucketName = bucket });
            m_moto.Put(bucket, "a.txt");
            m_moto.Put(bucket, "dir/b.txt");
            m_moto.S3.PutACL(new PutACLRequest { BucketName = bucket, CannedACL = S3CannedACL.PublicRead });
            Assert.Empty(m_moto.GroupGrants(bucket, "a.txt"));

            string log = m_moto.Run(m_dataHome, bucket);

            Assert.Contains("Application started with params " + TextData.StringTable.CachedString2554() + " " + bucket + " key ***", log);
            Assert.Equal(new[] { "AllUsers READ" }, m_moto.GroupGrants(bucket, "a.txt"));
            Assert.Equal(new[] { "AllUsers READ" }, m_moto.GroupGrants(bucket, "dir/b.txt"));

            // a.txt made private again; setting an ACL leaves its modification time as it was.
            m_moto.S3.PutACL(new PutACLRequest { BucketName = bucket, Key = "a.txt", CannedACL = S3CannedACL.Private });
            Thread.Sleep(1100);
        }

        [Fact]
        public void ObjectsGetTheBucketAclAndTheNextRunSkipsObjectsNotModifiedSince()
        {
            FirstRun("acl-job");
            m_moto.Put("acl-job", "c.txt");
            Assert.Empty(m_moto.GroupGrants("acl-job", "c.txt"));

            string log = m_moto.Run(m_dataHome, "acl-job");

            Assert.Equal(new[] { "AllUsers READ" }, m_moto.GroupGrants("acl-job", "c.txt"));
            Assert.Empty(m_moto.GroupGrants("acl-job", "a.txt"));
            Assert.DoesNotContain("ERROR", log);
        }

        [Fact]
        public void AChangedBucketAclIsAppliedToEveryObject()
        {
            FirstRun("acl-changed");
            m_moto.S3.PutACL(new PutACLRequest { BucketName = "acl-changed", CannedACL = S3CannedACL.AuthenticatedRead });

            m_moto.Run(m_dataHome, "acl-changed");

            Assert.Equal(new[] { "AuthenticatedUsers READ" }, m_moto.GroupGrants("acl-changed", "a.txt"));
            Assert.Equal(new[] { "AuthenticatedUsers READ" }, m_moto.GroupGrants("acl-changed", "dir/b.txt"));
        }
    }
}
