using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests.Explorer.CloudFront
{
    /// <summary>
    /// moto_server and the CloudFront stand-in on free ports and an application domain whose
    /// .config points S3 and CloudFront at them, with its own data folder.
    /// </summary>
    public sealed class CloudFrontMoto : IDisposable
    {
        private readonly Process[] m_servers;
        private readonly AppDomain m_domain;
        private readonly string m_dataHome;
        private readonly string m_config;

        public CloudFrontProgram Program { get; private set; }

        public CloudFrontMoto()
        {
            int moto = TestServers.FreePort(), standIn = TestServers.FreePort();
            m_servers = new[] { TestServers.Start("moto_server", "-H 127.0.0.1 -p {0}", moto), TestServers.Start("python3", "stubs/cloudfront_server.py {0}", standIn) };
            m_dataHome = Path.Combine(Path.GetTempPath(), "torbero-cf-" + Guid.NewGuid().ToString("N"));
            m_config = m_dataHome + ".config";
            string url = "http://127.0.0.1:" + moto;
            File.WriteAllText(m_config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"S3ServiceUrl\" value=\"" + url + "\" /><add key=\"CloudFrontServiceUrl\" value=\"" + url + "\" />" +
                "<add key=\"CloudFrontStandInUrl\" value=\"http://127.0.0.1:" + standIn + "\" /></appSettings></configuration>");
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = m_config };
            m_domain = AppDomain.CreateDomain("cloudfront-" + moto, null, setup);
            Program = (CloudFrontProgram)m_domain.CreateInstanceAndUnwrap(typeof(CloudFrontProgram).Assembly.FullName, typeof(CloudFrontProgram).FullName);
            Program.UseDataHome(m_dataHome);
        }

        public void Dispose()
        {
            Program.Close();
            AppDomain.Unload(m_domain);
            foreach (Process server in m_servers)
            {
                server.Kill();
                server.WaitForExit();
            }
            File.Delete(m_config);
            if (Directory.Exists(m_dataHome))
                Directory.Delete(m_dataHome, true);
        }
    }

    public class CloudFrontTests : IClassFixture<CloudFrontMoto>
    {
        private readonly CloudFrontProgram m_program;

        public CloudFrontTests(CloudFrontMoto moto)
        {
            m_program = moto.Program;
        }

        [Fact]
        public void WebDistributionIsEditedAndDeletedThroughItsProperties()
        {
            string id = m_program.CreateWebDistribution("site");
            Assert.Equal("|True||0|off", m_program.Describe(id));

            string edited = m_program.EditWebDistribution("site", id, "a.example.com" + Environment.NewLine + "b.example.com", "logs");

            Assert.Equal("a.example.com,b.example.com|False|index.html|3600|logs.s3.amazonaws.com/cf/", edited);
            m_program.DeleteWebDistribution("site", id);
            Assert.Throws<ApplicationException>(() => m_program.Describe(id));
        }

        [Fact]
        public void WebDistributionIsCreatedThroughTheWizardWithAnOriginAccessIdentityAndGetsAPathPattern()
        {
            Assert.Equal("www.example.com,cdn.example.com|True|True", m_program.CreateThroughWizard("wizard", "www.example.com" + Environment.NewLine + "cdn.example.com"));

            Assert.Equal("True|images/*>wizard.s3.amazonaws.com", m_program.AddPathPattern("wizard", "images/*"));
        }

        [Fact]
        public void WizardRefusesACustomOriginWithoutNameAndAnEleventhCname()
        {
            Assert.Equal(new[] { false, false }, m_program.WizardRefusals("refused"));
        }

        [Fact]
        public void BucketAccessLogCountsRequestsAndBytesPerDay()
        {
            Assert.Equal(new double[] { 2, 1, 300, 50 }, m_program.BucketAccessLog("logged", "logbucket"));
        }

        [Fact]
        public void StreamingDistributionIsCreatedEditedDisabledAndDeletedThroughItsProperties()
        {
            string[] states = m_program.StreamingDistributionLifetime("media");

            Assert.Equal(new[] { "s.example.com|True|media", "t.example.com,u.example.com|False|media", "" }, states);
        }
    }
}
