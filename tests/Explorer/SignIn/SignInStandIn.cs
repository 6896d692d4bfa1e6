using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests.Explorer.SignIn
{
    /// <summary>
    /// Runs stubs/settings_account_server.py on a free port with one registered account, and makes
    /// application domains whose .config points StoredSettingsServiceUrl at it, as
    /// TorbeRo.exe.config does for the program.
    /// </summary>
    public sealed class SignInStandIn : IDisposable
    {
        public const string Email = "jane.doe@example.com";
        public const string Password = "s3cret-Pass";

        private readonly Process m_server;
        private readonly int m_port;

        public SignInStandIn()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            m_port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "settings_account_server.py")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            m_server = Process.Start(new ProcessStartInfo("python3", "stubs/settings_account_server.py " + m_port)
            {
                WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            m_server.ErrorDataReceived += (s, e) => { };
            m_server.BeginErrorReadLine();
            m_server.StandardOutput.ReadLine();

            // The account is registered as the register panel would; the explorer's client only
            // signs in.
            using (var client = new WebClient())
            {
                client.Proxy = null;
                client.UploadValues(string.Format("http://127.0.0.1:{0}/register", m_port),
                    new NameValueCollection { { "email", Email }, { "password", Password } });
            }
        }

        /// <summary>
        /// A domain whose StoredSettingsServiceUrl names the stand-in, running the program's
        /// sign-in classes.
        /// </summary>
        public SignInProgram CreateProgram(out AppDomain domain)
        {
            string config = Path.Combine(Path.GetTempPath(), "torbero-signin-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config, string.Format(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"StoredSettingsServiceUrl\" value=\"http://127.0.0.1:{0}/\" />" +
                "</appSettings></configuration>", m_port));
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            domain = AppDomain.CreateDomain("signin-" + Guid.NewGuid().ToString("N"), null, setup);
            return (SignInProgram)domain.CreateInstanceAndUnwrap(typeof(SignInProgram).Assembly.FullName, typeof(SignInProgram).FullName);
        }

        public static void Unload(AppDomain domain)
        {
            string config = domain.SetupInformation.ConfigurationFile;
            AppDomain.Unload(domain);
            File.Delete(config);
        }

        public void Dispose()
        {
            m_server.Kill();
            m_server.WaitForExit();
        }
    }
}
