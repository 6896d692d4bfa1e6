using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests.Explorer.Accounts
{
    /// <summary>
    /// The servers the account types connect to, each on a free 127.0.0.1 port: moto_server (S3 and
    /// Glacier), the B2, Cloud Drive and Swift/Keystone stand-ins, pyftpdlib and sshd (with a key
    /// made for it), their files in one temporary folder; and application domains whose .config
    /// points the services' settings at them, as TorbeRo.exe.config does for the program.
    /// </summary>
    public sealed class AccountServers : IDisposable
    {
        public const string FtpUser = "ftpuser";
        public const string FtpPassword = "ftp-pass";

        private readonly List<Process> m_processes = new List<Process>();
        private readonly string m_root;
        private readonly IWebProxy m_proxy;

        public string Folder { get; private set; }
        public int Moto { get; private set; }
        public int B2 { get; private set; }
        public int CloudDrive { get; private set; }
        public int Swift { get; private set; }
        public int Ftp { get; private set; }
        public int Sftp { get; private set; }

        public AccountServers()
        {
            m_root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(m_root, "stubs")))
                m_root = Path.GetDirectoryName(m_root.TrimEnd(Path.DirectorySeparatorChar));
            Folder = Path.Combine(Path.GetTempPath(), "torbero-accounts-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "ftp"));
            Directory.CreateDirectory(Path.Combine(Folder, "sftp"));
            Moto = Start("moto_server", "-H 127.0.0.1 -p {0}");
            B2 = Start("python3", "stubs/b2_server.py {0}");
            CloudDrive = Start("python3", "stubs/cloud_drive_server.py {0}");
            Swift = Start("python3", "stubs/swift_server.py {0}");
            Ftp = Start("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p {0} -w -d " + Path.Combine(Folder, "ftp") + " -u " + FtpUser + " -P " + FtpPassword);
            Sftp = StartSshd();
            // This domain's requests go direct while the fixture lives, whatever proxy other tests applied.
            m_proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = null;
        }

        public string SftpKey
        {
            get { return Path.Combine(Folder, "user_key"); }
        }

        /// <summary>
        /// sshd for this user, signing in with a key made for it (ed25519, which SSH.NET reads under Mono), its
        /// SFTP sessions starting in the temporary folder.
        /// </summary>
        private int StartSshd()
        {
            foreach (string key in new[] { "host_key", "user_key" })
                Process.Start(new ProcessStartInfo("ssh-keygen", "-q -t ed25519 -N \"\" -f " + Path.Combine(Folder, key)) { UseShellExecute = false }).WaitForExit();
            File.Copy(SftpKey + ".pub", Path.Combine(Folder, "authorized_keys"));
            // sshd wants its privilege separation folder, which the service start makes.
            Directory.CreateDirectory("/run/sshd");
            string config = Path.Combine(Folder, "sshd_config");
            File.WriteAllText(config, string.Join("\n",
                "ListenAddress 127.0.0.1", "HostKey " + Path.Combine(Folder, "host_key"), "PidFile " + Path.Combine(Folder, "sshd.pid"),
                "AuthorizedKeysFile " + Path.Combine(Folder, "authorized_keys"), "StrictModes no", "UsePAM no", "PasswordAuthentication no",
                "PermitRootLogin prohibit-password", "Subsystem sftp internal-sftp -d " + Path.Combine(Folder, "sftp"), ""));
            return Start("/usr/sbin/sshd", "-D -e -f " + config + " -p {0}");
        }

        private int Start(string program, string arguments)
        {
            int port = TestServers.FreePort();
            m_processes.Add(TestServers.Start(program, arguments, port));
            return port;
        }

        /// <summary>
        /// A domain whose settings name these servers, running the program's account classes.
        /// </summary>
        public AccountsProgram CreateProgram(out AppDomain domain)
        {
            string config = Path.Combine(Folder, "program-" + Guid.NewGuid().ToString("N") + ".config");
            string moto = "http://127.0.0.1:" + Moto;
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"S3ServiceUrl\" value=\"" + moto + "\" /><add key=\"GlacierServiceUrl\" value=\"" + moto + "\" />" +
                "<add key=\"LeoNovusServiceUrl\" value=\"" + moto + "\" /><add key=\"B2ServiceUrl\" value=\"http://127.0.0.1:" + B2 + "\" />" +
                "<add key=\"AmazonCloudDriveServiceUrl\" value=\"http://127.0.0.1:" + CloudDrive + "\" /></appSettings></configuration>");
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            domain = AppDomain.CreateDomain("accounts-" + Guid.NewGuid().ToString("N"), null, setup);
            return (AccountsProgram)domain.CreateInstanceAndUnwrap(typeof(AccountsProgram).Assembly.FullName, typeof(AccountsProgram).FullName);
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = m_proxy;
            foreach (Process process in m_processes)
            {
                process.Kill();
                process.WaitForExit();
            }
            Directory.Delete(Folder, true);
        }
    }
}
