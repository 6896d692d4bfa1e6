using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// The servers the tests start themselves (moto_server, the stand-ins in stubs/, sshd, ...), each on
    /// a free 127.0.0.1 port, run from the repository's root.
    /// </summary>
    internal static class TestServers
    {
        public static string Root
        {
            get
            {
                string root = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(root, "stubs")))
                    root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
                return root;
            }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts the program with the port in place of {0} in its arguments and waits, up to a minute,
        /// until it takes connections there. A connection that meets itself (the kernel may hand the
        /// probe the free port it asks for) does not count.
        /// </summary>
        public static Process Start(string program, string arguments, int port)
        {
            Process process = Process.Start(new ProcessStartInfo(program, string.Format(arguments, port))
            {
                WorkingDirectory = Root, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            for (int i = 0; i < 600; i++)
            {
                if (process.HasExited)
                    throw new InvalidOperationException(program + " ended with code " + process.ExitCode);
                try
                {
                    using (var client = new TcpClient("127.0.0.1", port))
                    {
                        if (((IPEndPoint)client.Client.LocalEndPoint).Port != port)
                            return process;
                    }
                }
                catch (SocketException)
                {
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(program + " took no connection on port " + port);
        }
    }
}
