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
    /// moto_server on a free port and an application domain whose .config points S3 and CloudFront
    /// at it, with its own data folder.
    /// </summary>
    public sealed class CloudFrontMoto : IDisposable
    {
        private readonly Process m_moto;
        private readonly AppDomain m_domain;
        private readonly string m_dataHome;
        private readonly string m_config;

        public CloudFrontProgram Program { get; private set; }

        public CloudFrontMoto()
        {
            int port = FreePort();
            m_moto = Process.Start(new ProcessStartInfo("moto_server", "-H 127.0.0.1 -p " + port) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            m_moto.BeginOutputReadLine();
            m_moto.BeginErrorReadLine();
            for (int i = 0; ; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) break; }
                catch (SocketException) when (i < 100) { Thread.Sleep(100); }
            }
            m_dataHome = Path.Combine(Path.GetTempPath(), "torbero-cf-" + Guid.NewGuid().ToString("N"));
            m_config = m_dataHome + ".config";
            string url = "http://127.0.0.1:" + port;
            File.WriteAllText(m_config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"S3ServiceUrl\" value=\"" + url + "\" /><add key=\"CloudFrontServiceUrl\" value=\"" + url + "\" />" +
                // No stand-in here: a lookup of a streaming distribution reaches moto and is refused.
                "<add key=\"CloudFrontStandInUrl\" value=\"" + url + "\" /></appSettings></configuration>");
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = m_config };
            m_domain = AppDomain.CreateDomain("cloudfront-" + port, null, setup);
            Program = (CloudFrontProgram)m_domain.CreateInstanceAndUnwrap(typeof(CloudFrontProgram).Assembly.FullName, typeof(CloudFrontProgram).FullName);
            Program.UseDataHome(m_dataHome);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            AppDomain.Unload(m_domain);
            m_moto.Kill();
            m_moto.WaitForExit();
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
    }
}
