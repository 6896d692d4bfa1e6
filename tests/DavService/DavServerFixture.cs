using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Amazon.Runtime;
using Amazon.S3;
using TorbeRo.Client.Options;
using DavConstants = ResourceStrings.DavConstants;

namespace Tests.DavService
{
    /// <summary>
    /// Starts moto_server and the proxy stand-in on free ports and the WebDAV service with a
    /// .config that points it at them.
    /// </summary>
    public sealed class DavServerFixture : IDisposable
    {
        private readonly Process moto;
        private readonly Process proxy;
        private readonly AppDomain domain;
        private readonly string configFile;
        private readonly List<string> proxyLog = new List<string>();

        public Uri BaseUri { get; }

        /// <summary>
        /// moto_server, reached directly.
        /// </summary>
        public AmazonS3Client S3 { get; }

        public DavServerFixture()
        {
            int[] ports = FreePorts(3);
            int motoPort = ports[0], proxyPort = ports[1], davPort = ports[2];
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
            moto = Start("moto_server", "-H 127.0.0.1 -p " + motoPort, line => { });
            proxy = Start("python3", "\"" + Path.Combine(root, "stubs", "forward_proxy.py") + "\" " + proxyPort, line => { lock (proxyLog) proxyLog.Add(line); });
            WaitForPort(motoPort);
            WaitForPort(proxyPort);

            // The service runs in its own application domain, which reads the .config written here.
            configFile = Path.Combine(Path.GetTempPath(), "davtest-" + davPort + ".config");
            new XDocument(new XElement("configuration", new XElement("appSettings",
                new XElement("add", new XAttribute("key", "S3ServiceUrl"), new XAttribute("value", "http://127.0.0.1:" + motoPort)),
                new XElement("add", new XAttribute("key", "ProxyHost"), new XAttribute("value", "127.0.0.1"))))).Save(configFile);
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile };
            domain = AppDomain.CreateDomain("DavService", null, setup);
            ServiceStarter starter = (ServiceStarter)domain.CreateInstanceAndUnwrap(typeof(ServiceStarter).Assembly.FullName, typeof(ServiceStarter).FullName);
            BaseUri = starter.Start(davPort, proxyPort);
            S3 = new AmazonS3Client(new BasicAWSCredentials("AKIADAVTEST", "davtest-secret"), new AmazonS3Config { ServiceURL = "http://127.0.0.1:" + motoPort, ForcePathStyle = true });
        }

        public string[] ProxyLog
        {
            get { lock (proxyLog) return proxyLog.ToArray(); }
        }

        public void Dispose()
        {
            S3.Dispose();
            AppDomain.Unload(domain);
            File.Delete(configFile);
            foreach (Process p in new[] { moto, proxy })
            {
                if (!p.HasExited)
                    p.Kill();
                p.Dispose();
            }
        }

        /// <summary>
        /// Starts a server process; each line it writes goes to the given handler.
        /// </summary>
        private static Process Start(string file, string arguments, Action<string> lines)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            Process p = new Process { StartInfo = info };
            DataReceivedEventHandler handler = (s, e) => { if (e.Data != null) lines(e.Data); };
            p.OutputDataReceived += handler;
            p.ErrorDataReceived += handler;
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        /// <summary>
        /// Ports held open together, so that no two of them are the same.
        /// </summary>
        private static int[] FreePorts(int count)
        {
            TcpListener[] listeners = new TcpListener[count];
            int[] ports = new int[count];
            for (int i = 0; i < count; i++)
            {
                listeners[i] = new TcpListener(IPAddress.Loopback, 0);
                listeners[i].Start();
                ports[i] = ((IPEndPoint)listeners[i].LocalEndpoint).Port;
            }
            foreach (TcpListener listener in listeners)
                listener.Stop();
            return ports;
        }

        /// <summary>
        /// Waits for an HTTP answer of any status; a bare TCP connect can meet itself on a free port.
        /// </summary>
        private static void WaitForPort(int port)
        {
            for (int i = 0; i < 100; i++)
            {
                HttpWebRequest probe = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/");
                probe.Proxy = null;
                try
                {
                    probe.GetResponse().Close();
                    return;
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    ex.Response.Close();
                    return;
                }
                catch (WebException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("nothing answers on port " + port);
        }
    }

    /// <summary>
    /// Opens the WebDAV host as ServiceLauncher.Main does, inside the service's domain.
    /// </summary>
    public class ServiceStarter : MarshalByRefObject
    {
        public Uri Start(int davPort, int proxyPort)
        {
            ResourceRouter.SetBasePath("AKIADAVTEST");
            ResourceRouter.SetUserName("davtest-secret");
            ResourceRouter.SetPassword("davtest-home");
            // The router's static constructor saved the proxy on port 8080; the stand-in runs on a
            // free port instead.
            ProxySettingsWriter proxySettings = AppConfig.GetInstance().GetNetworkSettings().Proxy;
            proxySettings.SetPort(proxyPort);
            proxySettings.Save();

            Uri baseUri = new Uri(string.Format(DavConstants.ConnectionUri, davPort));
            new ResourceServiceHost(baseUri).Open();
            return baseUri;
        }
    }
}
