using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Amazon.Runtime;
using Amazon.S3;
using Xunit;

namespace Tests.Explorer.Policies
{
    /// <summary>
    /// moto_server on a free port (S3 and IAM) and the main window in a domain whose .config
    /// points both at it.
    /// </summary>
    public sealed class PoliciesMoto : IDisposable
    {
        private readonly Process m_moto;
        private readonly AppDomain m_domain;
        private readonly string m_dataHome = Path.Combine(Path.GetTempPath(), "torbero-policies-" + Guid.NewGuid().ToString("N"));

        public PoliciesProgram Program { get; private set; }
        public AmazonS3Client S3 { get; private set; }

        public PoliciesMoto()
        {
            int port = TestServers.FreePort();
            m_moto = TestServers.Start("moto_server", "-H 127.0.0.1 -p {0}", port);
            string url = "http://127.0.0.1:" + port;
            Directory.CreateDirectory(m_dataHome);
            File.WriteAllText(m_dataHome + ".config", "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"S3ServiceUrl\" value=\"" + url + "\" /><add key=\"IamServiceUrl\" value=\"" + url + "\" /></appSettings></configuration>");
            S3 = new AmazonS3Client(new BasicAWSCredentials("key", "secret"), new AmazonS3Config { ServiceURL = url, ForcePathStyle = true });
            // moto may take connections a moment before it answers them.
            for (int i = 0; ; i++)
            {
                try { S3.PutBucket("policies"); break; }
                catch (AmazonServiceException) when (i < 50) { Thread.Sleep(200); }
            }
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = m_dataHome + ".config" };
            m_domain = AppDomain.CreateDomain("policies-" + port, null, setup);
            Program = (PoliciesProgram)m_domain.CreateInstanceAndUnwrap(typeof(PoliciesProgram).Assembly.FullName, typeof(PoliciesProgram).FullName);
            Program.Start(m_dataHome);
        }

        public void Dispose()
        {
            Program.Close();
            AppDomain.Unload(m_domain);
            S3.Dispose();
            m_moto.Kill();
            m_moto.WaitForExit();
            File.Delete(m_dataHome + ".config");
            Directory.Delete(m_dataHome, true);
        }
    }

    public class PoliciesTests : IClassFixture<PoliciesMoto>
    {
        private const string ReadPolicy = "{\"Version\":\"2012-10-17\",\"Statement\":[{\"Effect\":\"Allow\",\"Principal\":{\"AWS\":[\"*\"]},\"Action\":[\"s3:GetObject\"],\"Resource\":[\"arn:aws:s3:::policies/*\"]}]}";
        private readonly PoliciesMoto m_moto;

        public PoliciesTests(PoliciesMoto moto)
        {
            m_moto = moto;
        }

        [Fact]
        public void BucketPolicyWrittenInTheEditorIsSavedAndDeleted()
        {
            m_moto.Program.EditBucketPolicy("policies", ReadPolicy);
            Assert.Contains("arn:aws:s3:::policies/*", m_moto.S3.GetBucketPolicy("policies").Policy);

            m_moto.Program.EditBucketPolicy("policies", null);
            Assert.True(string.IsNullOrEmpty(m_moto.S3.GetBucketPolicy("policies").Policy));
        }

        [Fact]
        public void BucketPolicyThatIsNotJsonIsRefusedAndTheEditorKeepsIt()
        {
            m_moto.S3.PutBucketPolicy("policies", ReadPolicy);

            string[] seen = m_moto.Program.RefuseBucketPolicy("policies", "{ not json");

            Assert.StartsWith("The policy is not valid JSON", seen[0]);
            Assert.Equal("{ not json", seen[1]);
            Assert.Contains("arn:aws:s3:::policies/*", m_moto.S3.GetBucketPolicy("policies").Policy);
            m_moto.S3.DeleteBucketPolicy("policies");
        }

        [Fact]
        public void InlineUserPolicyIsCreatedEditedAndDeleted()
        {
            m_moto.Program.CreateUser("bob");
            string policy = ReadPolicy.Replace("\"Principal\":{\"AWS\":[\"*\"]},", string.Empty);

            m_moto.Program.CreatePolicy("bob", "read", policy);
            Assert.Equal(new[] { "read=" + policy }, m_moto.Program.UserPolicies("bob"));

            m_moto.Program.EditPolicy("bob", policy.Replace("GetObject", "PutObject"));
            Assert.Contains("s3:PutObject", m_moto.Program.UserPolicies("bob").Single());

            m_moto.Program.EditPolicy("bob", null);
            Assert.Empty(m_moto.Program.UserPolicies("bob"));
        }

        [Fact]
        public void WizardCreatesAUserWithReadOnlyAccessToABucketAndCredentials()
        {
            string report = m_moto.Program.Wizard("carol", "policies");

            string text = m_moto.Program.UserPolicies("carol").Single();
            Assert.Contains("\"s3:GetObject\"", text);
            Assert.Contains("\"arn:aws:s3:::policies/*\"", text);
            Assert.True(m_moto.Program.HasLoginProfile("carol"));
            Assert.Contains("carol", report);
        }
    }
}
