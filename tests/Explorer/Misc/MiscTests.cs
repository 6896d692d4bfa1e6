using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Amazon.S3;
using Amazon.S3.Model;
using Tests.Explorer.MainWindow;
using TorbeRo.Client.Command;
using Xunit;

namespace Tests.Explorer.Misc
{
    /// <summary>
    /// moto_server and the stand-ins of these screens, each on a free port.
    /// </summary>
    public class MiscServers : MainWindowServers
    {
        private readonly List<Process> m_standIns = new List<Process>();

        /// <summary>
        /// The appSettings entries that point the program at these stand-ins.
        /// </summary>
        public string Settings { get; private set; }

        /// <summary>
        /// The entry that points the program at the promo stand-in: given only where the banner is
        /// tested, since a SOAP client made in a test's domain hides the later settings reads.
        /// </summary>
        public string Promo { get; private set; }

        /// <summary>
        /// What the stored-settings stand-in mails (its standard output).
        /// </summary>
        public Mailbox Mail { get; private set; }

        /// <summary>
        /// The requests the licence stand-in answered (its standard error).
        /// </summary>
        public Mailbox Licence { get; private set; }

        public MiscServers()
        {
            Mail = new Mailbox();
            Licence = new Mailbox();
            int storedSettings = StartStandIn("settings_account_server.py", Mail, null);
            int licence = StartStandIn("licence_server.py", null, Licence);
            int promo = StartStandIn("promo_server.py first second third", null, null);
            Settings = "<add key=\"StoredSettingsServiceUrl\" value=\"http://127.0.0.1:" + storedSettings + "/\" />" +
                "<add key=\"ActivationServiceUrl\" value=\"http://127.0.0.1:" + licence + "/payment/activation2.asmx\" />" +
                "<add key=\"TrialServiceUrl\" value=\"http://127.0.0.1:" + licence + "/payment/trial.asmx\" />";
            Promo = "<add key=\"PromoServiceUrl\" value=\"http://127.0.0.1:" + promo + "/promo/promo.asmx\" />";
        }

        /// <summary>
        /// A stand-in of stubs/ on a free port, its output and errors read into the mailboxes.
        /// </summary>
        private int StartStandIn(string script, Mailbox output, Mailbox errors)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var ready = new Mailbox();
            Process process = Process.Start(new ProcessStartInfo("python3", "stubs/" + script.Replace(".py", ".py " + port)) { WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            process.OutputDataReceived += (sender, e) => { ready.Add(e.Data); if (output != null) output.Add(e.Data); };
            process.ErrorDataReceived += (sender, e) => { if (errors != null) errors.Add(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            m_standIns.Add(process);
            ready.Wait("127.0.0.1");
            return port;
        }

        public override void Dispose()
        {
            base.Dispose();
            foreach (Process process in m_standIns)
            {
                process.Kill();
                process.WaitForExit();
            }
        }
    }

    /// <summary>
    /// Lines a stand-in wrote, readable from the program's domain.
    /// </summary>
    public class Mailbox : MarshalByRefObject
    {
        private readonly List<string> m_lines = new List<string>();

        public void Add(string line)
        {
            lock (m_lines)
                if (line != null)
                    m_lines.Add(line);
        }

        /// <summary>
        /// The last line that holds the text, waiting for it up to ten seconds.
        /// </summary>
        public string Wait(string text)
        {
            for (int i = 0; i < 100; i++)
            {
                lock (m_lines)
                {
                    string line = m_lines.FindLast(l => l.Contains(text));
                    if (line != null)
                        return line;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(text);
        }

        /// <summary>
        /// The lines that start with the text, once there are at least count of them, waiting up
        /// to ten seconds.
        /// </summary>
        public string[] Wait(string text, int count)
        {
            for (int i = 0; i < 100; i++)
            {
                lock (m_lines)
                {
                    string[] lines = m_lines.Where(l => l.StartsWith(text)).ToArray();
                    if (lines.Length >= count)
                        return lines;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(text);
        }

        public void Clear()
        {
            lock (m_lines)
                m_lines.Clear();
        }
    }

    public class MiscTests : IClassFixture<MiscServers>, IDisposable
    {
        private const bool Left = true;
        private const bool Right = false;
        private readonly MiscServers m_servers;
        private readonly string m_home = Path.Combine(Path.GetTempPath(), "torbero-misc-" + Guid.NewGuid().ToString("N"));
        private readonly string m_disk;

        public MiscTests(MiscServers servers)
        {
            m_servers = servers;
            m_disk = Path.Combine(m_home, "disk");
            Directory.CreateDirectory(m_disk);
            File.WriteAllText(Path.Combine(m_disk, "a.txt"), string.Concat(Enumerable.Repeat("upload rules compress this text. ", 200)));
        }

        public void Dispose()
        {
            Directory.Delete(m_home, true);
        }

        private MiscProgram Start(string settings = "")
        {
            var program = m_servers.Start<MiscProgram>(m_home, m_servers.Older, false, 0, m_servers.Settings + settings);
            program.AddS3Account("s3");
            return program;
        }

        [Fact]
        public void ACompressionRuleOnStarDotTxtIsSavedAndCompressesTheTextUploadsOfItsAccount()
        {
            m_servers.S3.PutBucket("rules");
            MiscProgram window = Start();

            Assert.Equal(new[] { "s3: Compress files of types txt in any bucket" }, window.AddCompressionRule("s3", "*.txt"));

            window.Open(Left, "My Computer", m_disk);
            window.Open(Right, "s3", "rules");
            window.Command(Left, CommandType.Copy, null, "a.txt");
            GetObjectResponse upload = m_servers.S3.GetObject("rules", "a.txt");
            Assert.StartsWith("gzip", upload.Headers.ContentEncoding);
            using (var text = new StreamReader(new GZipStream(upload.ResponseStream, CompressionMode.Decompress)))
                Assert.Equal(File.ReadAllText(Path.Combine(m_disk, "a.txt")), text.ReadToEnd());
            window.Close();
        }

        [Fact]
        public void ASyncFolderPairIsSavedAndSynchronizedToItsBucket()
        {
            m_servers.S3.PutBucket("synced");
            MiscProgram window = Start();

            Assert.Equal(new[] { "disk|" + m_disk + "|s3|synced/docs" }, window.AddSyncFolder("disk", m_disk, "s3", "synced/docs"));
            window.Synchronize();

            Assert.Equal(new[] { "docs/a.txt" }, m_servers.S3.ListObjects("synced").S3Objects.Select(o => o.Key).ToArray());
            window.Close();
        }

        [Fact]
        public void AnEditedLocalCopyIsUploadedOnceAfterItsChanges()
        {
            m_servers.S3.PutBucket("edits");
            m_servers.S3.PutBucketVersioning(new PutBucketVersioningRequest { BucketName = "edits", VersioningConfig = new S3BucketVersioningConfig { Status = VersionStatus.Enabled } });
            m_servers.S3.PutObject(new PutObjectRequest { BucketName = "edits", Key = "notes.txt", ContentBody = "notes" });
            MiscProgram window = Start();
            window.Open(Right, "s3", "edits");

            window.EditLocalCopy("notes.txt", " edited");

            Assert.Equal(2, m_servers.S3.ListVersions("edits").Versions.Count);
            Assert.Equal("notes edited edited", new StreamReader(m_servers.S3.GetObject("edits", "notes.txt").ResponseStream).ReadToEnd());
            window.Close();
        }

        [Fact]
        public void TheSignInPanelsRegisterRefuseAWrongPasswordMailANewOneAndSignIn()
        {
            MiscProgram window = Start();

            string[] seen = window.UseTheSignInPanels(m_servers.Mail, "panels@example.com");

            Assert.Equal(new[]
            {
                "________", "panel: sign in panels@example.com", "The password is wrong for panels@example.com.", "________", "closed: OK"
            }, seen);
            window.Close();
        }

        [Fact]
        public void AccountsAndRulesAreImportedFromAnotherEditionsSettingsFile()
        {
            MiscProgram window = Start();
            string other = Path.Combine(m_home, "other", "settings.list");
            Directory.CreateDirectory(Path.GetDirectoryName(other));
            window.WriteOtherEdition(other, "other-s3");

            Assert.Equal(new[] { "My Computer", "s3", "other-s3", "other-s3: Compress all files" }, window.ImportSettingsFile(other));
            window.Close();
        }

        [Fact]
        public void RegisteringAndReleasingTheLicenceAreRefusedByTheLicenceService()
        {
            MiscProgram window = Start();
            m_servers.Licence.Clear();

            string[] messages = window.RegisterAndReleaseTheLicence("Ann", "ann@example.com", "KEY-1", "KEY-0");

            Assert.Equal("The registration key is not valid.", messages[0]);
            Assert.Contains("trial", messages[1]);
            Assert.Equal(3, messages.Length);
            // Registering asks about the typed key and for a new one; the status and the release
            // each ask about the stored key.
            Assert.Single(m_servers.Licence.Wait("GetTrialKey2 ", 1));
            Assert.Equal(3, m_servers.Licence.Wait("CanActivateWithThisVersion ", 3).Length);
            window.Close();
        }

        [Fact]
        public void TheSupportReportPackagesTheSettingsMasked()
        {
            MiscProgram window = Start();

            string[] files = window.CreateSupportReport();

            string settings = File.ReadAllText(files[1]);
            string secret = Regex.Match(settings, "<AWSSecretEncrypted>([^<]+)</AWSSecretEncrypted>").Groups[1].Value;
            Assert.NotEmpty(secret);
            using (var package = ZipFile.OpenRead(files[0]))
            {
                string packed = new StreamReader(package.GetEntry("settings.list").Open()).ReadToEnd();
                Assert.Contains("<AWSSecretEncrypted>*****</AWSSecretEncrypted>", packed);
                Assert.DoesNotContain(secret, packed);
            }
            window.Close();
        }

        [Fact]
        public void ThePromoBannerStepsThroughTheServicesLinesAndCloses()
        {
            MiscProgram window = Start(m_servers.Promo);

            Assert.Equal(new[] { "first", "second", "third", "first", "third", "closed" }, window.CyclePromo("right", "right", "right", "left", "close"));
            window.Close();
        }
    }
}
