using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests.Explorer.Licence
{
    /// <summary>
    /// Runs stubs/licence_server.py on a free port and an application domain whose .config points
    /// the explorer's licence settings at it, as TorbeRo.exe.config does for the program.
    /// </summary>
    public sealed class LicenceStandIn : IDisposable
    {
        private readonly Process m_server;
        private readonly List<string> m_requests = new List<string>();
        private readonly AppDomain m_domain;

        public LicenceProgram Program { get; private set; }

        public LicenceStandIn()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            m_domain = CreateDomain(port);
            Program = (LicenceProgram)m_domain.CreateInstanceAndUnwrap(typeof(LicenceProgram).Assembly.FullName, typeof(LicenceProgram).FullName);

            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "licence_server.py")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            m_server = Process.Start(new ProcessStartInfo("python3", "stubs/licence_server.py " + port)
            {
                WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            m_server.ErrorDataReceived += (s, e) => { lock (m_requests) { if (e.Data != null) m_requests.Add(e.Data); } };
            m_server.BeginErrorReadLine();
            m_server.StandardOutput.ReadLine();

        }

        /// <summary>
        /// A domain whose licence settings name 127.0.0.1:port (no server there unless one runs).
        /// </summary>
        public static AppDomain CreateDomain(int port)
        {
            string config = Path.Combine(Path.GetTempPath(), "torbero-licence-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config, string.Format(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"ActivationServiceUrl\" value=\"http://127.0.0.1:{0}/payment/activation2.asmx\" />" +
                "<add key=\"TrialServiceUrl\" value=\"http://127.0.0.1:{0}/payment/trial.asmx\" />" +
                "</appSettings></configuration>", port));
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            return AppDomain.CreateDomain("licence-" + port, null, setup);
        }

        /// <summary>
        /// The SOAP operations the stand-in answered, in order.
        /// </summary>
        public List<string> Requests()
        {
            Thread.Sleep(200);
            lock (m_requests)
            {
                return m_requests.FindAll(line => !line.Contains("HTTP/1.1"));
            }
        }

        public void ClearRequests()
        {
            lock (m_requests)
            {
                m_requests.Clear();
            }
        }

        /// <summary>
        /// Unloads the domain and deletes its .config.
        /// </summary>
        public static void Unload(AppDomain domain)
        {
            string config = domain.SetupInformation.ConfigurationFile;
            AppDomain.Unload(domain);
            File.Delete(config);
        }

        public void Dispose()
        {
            Unload(m_domain);
            m_server.Kill();
            m_server.WaitForExit();
        }
    }
}
