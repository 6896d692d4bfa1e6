using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests.Explorer.Services
{
    /// <summary>
    /// moto_server and the stand-ins of the service screens (Glacier retrieval policies,
    /// Azurite, Import/Export with the key "signedup" signed up, Nirvanix, SG, Swift/Keystone) on free
    /// 127.0.0.1 ports, and an application domain whose .config points the settings at them, as
    /// TorbeRo.exe.config does, with its own data folder.
    /// </summary>
    public sealed class ServiceServers : IDisposable
    {
        public const string SignedUpKey = "signedup";

        private readonly List<Process> m_processes = new List<Process>();
        private readonly AppDomain m_domain;
        private readonly string m_dataHome;
        private readonly string m_root;

        public ServicesProgram Program { get; private set; }

        public ServiceServers()
        {
            m_root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(m_root, "stubs")))
                m_root = Path.GetDirectoryName(m_root.TrimEnd(Path.DirectorySeparatorChar));
            string moto = Url(Start("moto_server", "-H 127.0.0.1 -p {0}"));
            string settings = "<add key=\"S3ServiceUrl\" value=\"" + moto + "\" /><add key=\"GlacierServiceUrl\" value=\"" + moto + "\" />"
                + "<add key=\"GlacierStandInUrl\" value=\"" + Url(Start("python3", "stubs/glacier_policy_server.py {0}")) + "\" />"
                + "<add key=\"ImportExportServiceUrl\" value=\"" + Url(Start("python3", "stubs/importexport_server.py {0} " + SignedUpKey)) + "/\" />"
                + "<add key=\"NirvanixServiceUrl\" value=\"" + Url(Start("python3", "stubs/nirvanix_server.py {0}")) + "\" />"
                + "<add key=\"SGServiceUrl\" value=\"" + Url(Start("python3", "stubs/sg_server.py {0}")) + "/sg.asmx\" />";
            string swift = Url(Start("python3", "stubs/swift_server.py {0}"));
            m_dataHome = Path.Combine(Path.GetTempPath(), "torbero-services-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(m_dataHome, "azurite"));
            settings += "<add key=\"AzureBlobServiceUrl\" value=\"" + Url(Start("azurite-blob", "--blobHost 127.0.0.1 --blobPort {0} --silent --skipApiVersionCheck --location " + Path.Combine(m_dataHome, "azurite"))) + "\" />";
            File.WriteAllText(m_dataHome + ".config", "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" + settings + "</appSettings></configuration>");
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = m_dataHome + ".config" };
            m_domain = AppDomain.CreateDomain("services", null, setup);
            Program = (ServicesProgram)m_domain.CreateInstanceAndUnwrap(typeof(ServicesProgram).Assembly.FullName, typeof(ServicesProgram).FullName);
            Program.UseDataHome(m_dataHome, swift);
        }

        private static string Url(int port)
        {
            return "http://127.0.0.1:" + port;
        }

        private int Start(string program, string arguments)
        {
            int port = TestServers.FreePort();
            m_processes.Add(TestServers.Start(program, arguments, port));
            return port;
        }

        public void Dispose()
        {
            AppDomain.Unload(m_domain);
            foreach (Process process in m_processes)
            {
                process.Kill();
                process.WaitForExit();
            }
            File.Delete(m_dataHome + ".config");
            if (Directory.Exists(m_dataHome))
                Directory.Delete(m_dataHome, true);
        }
    }
}
