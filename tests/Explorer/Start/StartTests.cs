using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Tests.Explorer.Licence;
using Xunit;

namespace Tests.Explorer.Start
{
    /// <summary>
    /// The licence stand-in (stubs/licence_server.py) on a free port, and a fresh application
    /// domain configured for it (as TorbeRo.exe.config is) with its own data folder.
    /// </summary>
    public sealed class StartStandIn : IDisposable
    {
        private readonly Process m_server;
        private readonly AppDomain m_domain;
        private readonly List<string> m_requests = new List<string>();

        public StartProgram Program { get; private set; }
        public string DataHome { get; private set; }

        public StartStandIn()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "licence_server.py")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            m_server = Process.Start(new ProcessStartInfo("python3", "stubs/licence_server.py " + port)
            {
                WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            m_server.ErrorDataReceived += (s, e) => { lock (m_requests) { if (e.Data != null) m_requests.Add(e.Data); } };
            m_server.BeginErrorReadLine();
            m_server.StandardOutput.ReadLine();

            m_domain = LicenceStandIn.CreateDomain(port);
            Program = (StartProgram)m_domain.CreateInstanceAndUnwrap(typeof(StartProgram).Assembly.FullName, typeof(StartProgram).FullName);
            DataHome = Path.Combine(Path.GetTempPath(), "torbero-start-" + Guid.NewGuid().ToString("N"));
            Program.UseDataHome(DataHome);
        }

        /// <summary>
        /// The SOAP operations the stand-in answered, in order.
        /// </summary>
        public List<string> Requests()
        {
            Thread.Sleep(200);
            lock (m_requests)
                return m_requests.FindAll(line => !line.Contains("HTTP/1.1"));
        }

        public void Dispose()
        {
            Program.CloseLicenceScreen();
            LicenceStandIn.Unload(m_domain);
            m_server.Kill();
            m_server.WaitForExit();
            if (Directory.Exists(DataHome))
                Directory.Delete(DataHome, true);
        }
    }

    public class StartTests
    {
        [Fact]
        public void PlainStartShowsTheLicenceScreenAndClosingItEndsMain()
        {
            using (var standIn = new StartStandIn())
            {
                standIn.Program.RunMain();

                string[] seen = standIn.Program.Seen();
                Assert.Single(seen);
                Assert.StartsWith("UnregisteredForm|", seen[0]);
                string log = standIn.Program.LogText();
                Assert.Contains("Start application", log);
                Assert.EndsWith("Application closed from registration form", log.TrimEnd());
            }
        }

        [Fact]
        public void CancelOnTheLicenceScreenEndsMain()
        {
            using (var standIn = new StartStandIn())
            {
                standIn.Program.CancelLicenceScreen = true;
                standIn.Program.RunMain();

                Assert.StartsWith("UnregisteredForm|", Assert.Single(standIn.Program.Seen()));
                Assert.EndsWith("Application closed from registration form", standIn.Program.LogText().TrimEnd());
            }
        }

        [Fact]
        public void AStoredIndonesianLanguageStillStarts()
        {
            using (var standIn = new StartStandIn())
            {
                standIn.Program.StoreLanguage("id");
                standIn.Program.RunMain();

                Assert.StartsWith("UnregisteredForm|", Assert.Single(standIn.Program.Seen()));
            }
        }

        [Fact]
        public void AboutBoxSwitchShowsTheAboutBoxAndEnds()
        {
            using (var standIn = new StartStandIn())
            {
                standIn.Program.RunMain("-aboutbox");

                string[] seen = standIn.Program.Seen();
                Assert.Single(seen);
                Assert.DoesNotContain("UnregisteredForm", seen[0]);
                Assert.Contains(TorbeRo.Explorer.Console.Options.OptionsFactory.ProductName, seen[0]);
                Assert.DoesNotContain("registration form", standIn.Program.LogText());
            }
        }

        [Fact]
        public void WebdavSwitchRunsTheLicenceCommandLineWithTheArgumentsAfterIt()
        {
            using (var standIn = new StartStandIn())
            {
                string output = standIn.Program.RunMain("/webdav");

                Assert.Empty(standIn.Program.Seen());
                Assert.NotEmpty(output.Trim());
                Assert.Equal(standIn.Program.RunLicenceCommandLine(), output);
            }
        }

        [Fact]
        public void ActivateNeedsAWellFormedEmailAndAKey()
        {
            using (var standIn = new StartStandIn())
            {
                standIn.Program.ShowLicenceScreen();
                standIn.Program.Type("txtKey", "KEY-1");
                standIn.Program.Type("txtEmail", "not-an-email");
                Assert.False(standIn.Program.Enabled("btnActivate"));
                standIn.Program.Type("txtEmail", " me@example.org ");
                Assert.True(standIn.Program.Enabled("btnActivate"));
                standIn.Program.Type("txtKey", "   ");
                Assert.False(standIn.Program.Enabled("btnActivate"));
            }
        }

        [Fact]
        public void ActivateSendsEmailAndKeyAndShowsTheRefusal()
        {
            using (var standIn = new StartStandIn())
            {
                standIn.Program.ShowLicenceScreen();
                standIn.Program.Type("txtEmail", "me@example.org");
                standIn.Program.Type("txtKey", "KEY-1");

                string[] seen = standIn.Program.Click("btnActivate");

                Assert.Single(seen);
                Assert.StartsWith("MessageBoxForm|", seen[0]);
                string request = Assert.Single(standIn.Requests(), line => line.StartsWith("GetActivationKey"));
                string code = Regex.Match(request, "'code': '([^']+)'").Groups[1].Value;
                Assert.StartsWith("me@example.org\nKEY-1\n", Encoding.UTF8.GetString(Convert.FromBase64String(code)));
                Assert.True(standIn.Program.Enabled("btnActivate"));
            }
        }

        [Fact]
        public void StartTrialChecksTheEmailThenShowsTheServiceRefusal()
        {
            using (var standIn = new StartStandIn())
            {
                standIn.Program.ShowLicenceScreen();
                standIn.Program.Type("txtEmail", "not-an-email");
                string[] refused = standIn.Program.Click("btnStartTrial");
                Assert.Single(refused);

                standIn.Program.Type("txtEmail", "me@example.org");
                string[] seen = standIn.Program.Click("btnStartTrial");
                Assert.Single(seen);
                Assert.NotEqual(refused[0], seen[0]);
                Assert.Contains(standIn.Requests(), line => line.StartsWith("GetTrialKey") && line.Contains("me@example.org"));
            }
        }

        [Fact]
        public void BuyOpensTheBuyPageInTheBrowser()
        {
            using (var standIn = new StartStandIn())
            {
                string opened = Path.Combine(standIn.DataHome, "opened.txt");
                string browser = Path.Combine(standIn.DataHome, "browser.sh");
                Directory.CreateDirectory(standIn.DataHome);
                File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
                Process.Start("chmod", "+x " + browser).WaitForExit();
                Environment.SetEnvironmentVariable("BROWSER", browser);
                try
                {
                    standIn.Program.ShowLicenceScreen();
                    standIn.Program.Click("btnBuyNow");
                    for (int i = 0; i < 50 && !File.Exists(opened); i++)
                        Thread.Sleep(100);
                    Assert.Equal(standIn.Program.BuyUrl(), File.ReadAllText(opened).Trim());
                }
                finally
                {
                    Environment.SetEnvironmentVariable("BROWSER", null);
                }
            }
        }

        [Fact]
        public void LinksOpenOfflineActivationFeedbackAndTheProxyOptions()
        {
            using (var standIn = new StartStandIn())
            {
                standIn.Program.ShowLicenceScreen();
                Assert.StartsWith("OfflineActivation|", Assert.Single(standIn.Program.Click("linkOfflineActivation")));
                Assert.StartsWith("FeedbackForm|", Assert.Single(standIn.Program.Click("linkFeedback")));
                string options = Assert.Single(standIn.Program.Click("optionsLink"));
                Assert.StartsWith("Options|", options);
                Assert.Contains("tabs:tabPageProxy|", options + "|");
            }
        }
    }
}
