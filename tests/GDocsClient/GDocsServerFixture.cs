using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;

namespace Tests.GDocsClient
{
    /// <summary>
    /// The GData stand-in (stubs/gdocs_server.py, two entries a feed page) on a free port, and an
    /// application domain whose .config points GDocsServiceUrl at it, where the client runs.
    /// </summary>
    public sealed class GDocsServerFixture : IDisposable
    {
        private readonly Process m_server;
        private readonly AppDomain m_domain;
        private readonly string m_configFile;
        private readonly List<string> m_log = new List<string>();

        public GDocsServerFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
            m_server = new Process
            {
                StartInfo = new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs", "gdocs_server.py") + "\" " + port + " 2")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }
            };
            m_server.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (m_log) m_log.Add(e.Data); };
            m_server.Start();
            m_server.BeginErrorReadLine();
            for (int i = 0; ; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) break; }
                catch (SocketException) when (i < 100) { Thread.Sleep(100); }
            }

            m_configFile = Path.Combine(Path.GetTempPath(), "gdocstest-" + port + ".config");
            new XDocument(new XElement("configuration", new XElement("appSettings",
                new XElement("add", new XAttribute("key", "GDocsServiceUrl"), new XAttribute("value", "http://127.0.0.1:" + port + "/"))))).Save(m_configFile);
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = m_configFile };
            m_domain = AppDomain.CreateDomain("GDocs", null, setup);
        }

        /// <summary>
        /// The request lines the stand-in logged so far, with their Content-Range.
        /// </summary>
        public string[] Log
        {
            get { lock (m_log) return m_log.ToArray(); }
        }

        /// <summary>
        /// Runs the work (a lambda that captures nothing) in the client's domain; what went wrong
        /// there comes back as the message of an InvalidOperationException.
        /// </summary>
        public string[] Run(Func<string[]> work)
        {
            var runner = (Runner)m_domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            return runner.Run(work);
        }

        public void Dispose()
        {
            AppDomain.Unload(m_domain);
            File.Delete(m_configFile);
            if (!m_server.HasExited)
                m_server.Kill();
            m_server.Dispose();
        }

        public class Runner : MarshalByRefObject
        {
            public string[] Run(Func<string[]> work)
            {
                try
                {
                    return work();
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.ToString());
                }
            }
        }
    }
}
