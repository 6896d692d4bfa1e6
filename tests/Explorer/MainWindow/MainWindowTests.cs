using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using TorbeRo.Base.Options;
using TorbeRo.Client.Command;
using Xunit;

namespace Tests.Explorer.MainWindow
{
    /// <summary>
    /// moto_server and two product-information stand-ins (one knowing a newer version, one an
    /// older), each on a free port; the main window runs in a domain whose .config points at them.
    /// </summary>
    public class MainWindowServers : IDisposable
    {
        private readonly List<Process> m_processes = new List<Process>();
        private readonly List<AppDomain> m_domains = new List<AppDomain>();
        private readonly IWebProxy m_proxy;

        public int Moto { get; private set; }
        public int Newer { get; private set; }
        public int Older { get; private set; }
        public AmazonS3Client S3 { get; private set; }

        public MainWindowServers()
        {
            Moto = Start("moto_server", "-H 127.0.0.1 -p {0}");
            Newer = Start("python3", "stubs/product_info_server.py {0} 99.0.0.0");
            Older = Start("python3", "stubs/product_info_server.py {0} 0.0.0.0");
            m_proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = null;
            S3 = new AmazonS3Client(new BasicAWSCredentials("key", "secret"), new AmazonS3Config { ServiceURL = "http://127.0.0.1:" + Moto, ForcePathStyle = true });
        }

        protected int Start(string program, string arguments)
        {
            int port = TestServers.FreePort();
            m_processes.Add(TestServers.Start(program, arguments, port));
            return port;
        }

        /// <summary>
        /// The main window in a new domain, its data in dataHome, S3 at s3Port.
        /// </summary>
        public MainWindowProgram Start(string dataHome, int productInfo, bool checkForNewVersion, int s3Port = 0)
        {
            return Start<MainWindowProgram>(dataHome, productInfo, checkForNewVersion, s3Port, string.Empty);
        }

        /// <summary>
        /// The same in a program of type T, with further settings (appSettings entries).
        /// </summary>
        public T Start<T>(string dataHome, int productInfo, bool checkForNewVersion, int s3Port = 0, string settings = "") where T : MainWindowProgram
        {
            string config = Path.Combine(dataHome, "window-" + m_domains.Count + ".config");
            Directory.CreateDirectory(dataHome);
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"S3ServiceUrl\" value=\"http://127.0.0.1:" + (s3Port == 0 ? Moto : s3Port) + "\" />" +
                "<add key=\"SnsServiceUrl\" value=\"http://127.0.0.1:" + Moto + "\" /><add key=\"CloudFrontServiceUrl\" value=\"http://127.0.0.1:" + Moto + "\" />" +
                "<add key=\"ProductInformationServiceUrl\" value=\"http://127.0.0.1:" + productInfo + "/products/productinformation.asmx\" />" +
                "<add key=\"HomePageUrl\" value=\"http://127.0.0.1:" + productInfo + "/welcome/explorer.aspx\" />" +
                "<add key=\"UpgradeUrl\" value=\"http://127.0.0.1:" + productInfo + "/upgrade.aspx?\" />" + settings +
                "</appSettings></configuration>");
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("window-" + Guid.NewGuid().ToString("N"), null, setup);
            m_domains.Add(domain);
            var program = (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
            program.Start(dataHome, checkForNewVersion);
            return program;
        }

        public virtual void Dispose()
        {
            foreach (AppDomain domain in m_domains)
                AppDomain.Unload(domain);
            S3.Dispose();
            WebRequest.DefaultWebProxy = m_proxy;
            foreach (Process process in m_processes)
            {
                process.Kill();
                process.WaitForExit();
            }
        }
    }

    public class MainWindowTests : IClassFixture<MainWindowServers>, IDisposable
    {
        private const bool Left = true;
        private const bool Right = false;
        private readonly MainWindowServers m_servers;
        private readonly string m_home = Path.Combine(Path.GetTempPath(), "torbero-window-" + Guid.NewGuid().ToString("N"));
        private readonly string m_disk;

        public MainWindowTests(MainWindowServers servers)
        {
            m_servers = servers;
            m_disk = Path.Combine(m_home, "disk");
            Directory.CreateDirectory(Path.Combine(m_disk, "back"));
            File.WriteAllText(Path.Combine(m_disk, "a.txt"), "first file");
            File.WriteAllBytes(Path.Combine(m_disk, "b.bin"), Enumerable.Range(0, 70000).Select(i => (byte)i).ToArray());
        }

        public void Dispose()
        {
            Directory.Delete(m_home, true);
        }

        /// <summary>
        /// The window as Main makes it, the left pane on the disk folder and the right on a new
        /// bucket of an S3 account.
        /// </summary>
        private MainWindowProgram WindowOnDiskAndBucket(string bucket)
        {
            MainWindowProgram window = m_servers.Start(m_home, m_servers.Older, false);
            window.AddS3Account("s3");
            window.Open(Left, "My Computer", m_disk);
            window.Open(Right, "s3", string.Empty);
            window.Command(Right, CommandType.CreateFolder, bucket);
            window.Open(Right, "s3", bucket);
            return window;
        }

        [Fact]
        public void FilesAreCopiedToABucketAndBack()
        {
            MainWindowProgram window = WindowOnDiskAndBucket("copies");
            Assert.Equal(new[] { "a.txt", "b.bin", "back" }, window.Rows(Left));

            string[] seen = window.Command(Left, CommandType.Copy, null, "a.txt", "b.bin");

            Assert.Single(seen);
            Assert.Equal(new[] { "a.txt", "b.bin" }, window.Rows(Right));
            window.Open(Left, "My Computer", Path.Combine(m_disk, "back"));
            window.Command(Right, CommandType.Copy, null, "a.txt", "b.bin");
            Assert.Equal(File.ReadAllBytes(Path.Combine(m_disk, "b.bin")), File.ReadAllBytes(Path.Combine(m_disk, "back", "b.bin")));
            Assert.Equal("first file", File.ReadAllText(Path.Combine(m_disk, "back", "a.txt")));
            window.Close();
        }

        [Fact]
        public void PaneCommandsMoveRenameMakeAndDelete()
        {
            MainWindowProgram window = WindowOnDiskAndBucket("moves");

            window.Command(Left, CommandType.Move, null, "a.txt");
            window.Command(Right, CommandType.Rename, "renamed.txt", "a.txt");
            window.Command(Right, CommandType.CreateFolder, "docs");
            window.Command(Left, CommandType.Delete, null, "back");

            Assert.Equal(new[] { "b.bin" }, window.Rows(Left));
            Assert.False(Directory.Exists(Path.Combine(m_disk, "back")));
            Assert.Equal(new[] { "docs", "renamed.txt" }, window.Rows(Right));
            Assert.Equal("first file", new StreamReader(m_servers.S3.GetObject("moves", "renamed.txt").ResponseStream).ReadToEnd());
            window.Close();
        }

        [Fact]
        public void ACopyOntoAnExistingFileFollowsTheOverwriteOption()
        {
            MainWindowProgram window = WindowOnDiskAndBucket("overwrites");
            m_servers.S3.PutObject(new PutObjectRequest { BucketName = "overwrites", Key = "a.txt", ContentBody = "old" });

            window.SetOverwrite(OverwriteAction.Skip);
            window.Command(Left, CommandType.Copy, null, "a.txt");
            Assert.Equal("old", new StreamReader(m_servers.S3.GetObject("overwrites", "a.txt").ResponseStream).ReadToEnd());

            window.SetOverwrite(OverwriteAction.Ask);
            window.Answer(DialogResult.Yes);
            string[] seen = window.Command(Left, CommandType.Copy, null, "a.txt");
            Assert.Contains(seen, s => s.StartsWith("AdvancedMessageBox|"));
            Assert.Equal("first file", new StreamReader(m_servers.S3.GetObject("overwrites", "a.txt").ResponseStream).ReadToEnd());
            window.Close();
        }

        [Fact]
        public void TabsAreSavedAndRestoredAtTheNextStart()
        {
            MainWindowProgram window = WindowOnDiskAndBucket("tabs");
            window.NewTab();
            window.AskBeforeClosingTab();
            window.Answer(DialogResult.No);
            Assert.Single(window.CloseTab());
            Assert.Equal(2, window.Tabs().Length);
            window.Close();

            MainWindowProgram again = m_servers.Start(m_home, m_servers.Older, false);
            Assert.Equal(new[] { "My Computer>s3", "My Computer>s3" }, again.Tabs());
            Assert.Equal(m_disk, again.PathText(Left));
            Assert.Equal("tabs", again.PathText(Right));

            // Closing the selected tab twice selects a tab the strip still holds.
            again.NewTab();
            again.Answer(DialogResult.Yes, DialogResult.Yes);
            again.CloseTab();
            again.CloseTab();
            Assert.Single(again.Tabs());
            Assert.Equal("My Computer>s3", again.SelectedTab());
            again.Close();
        }

        [Fact]
        public void TabLabelsAreFittedToTheTabsWidth()
        {
            var tab = new TabButton { LeftText = "My Computer", RightText = "photos", Width = 400 };
            using (var image = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
                tab.FitLabels(g);
            Assert.StartsWith("My Comp", tab.Path);
            Assert.StartsWith("pho", tab.Caption);
        }

        [Fact]
        public void ANewerVersionIsToldAtStartAndNoneWhenTheServiceKnowsAnOlder()
        {
            MainWindowProgram window = m_servers.Start(m_home, m_servers.Newer, true);
            string told = window.UpdateCheck();
            Assert.StartsWith("True;", told);
            Assert.Contains(";AdvancedMessageBox|", told);
            Assert.Contains("99.0.0.0", told);
            // Help, Check for updates: the new-version box, answered No; the checking window closes.
            window.Answer(DialogResult.No);
            string asked = window.CheckForUpdates();
            Assert.Contains("AdvancedMessageBox|", asked);
            Assert.DoesNotContain("still open", asked);
            window.Close();

            MainWindowProgram older = m_servers.Start(m_home, m_servers.Older, false);
            older.Answer(DialogResult.OK);
            string none = older.CheckForUpdates();
            Assert.StartsWith("False;MessageBoxForm|", none);
            Assert.DoesNotContain("AdvancedMessageBox", none);
            Assert.DoesNotContain("still open", none);
            older.Close();
        }

        [Fact]
        public void AnUnreachableAccountShowsWhyAndThePaneGoesOn()
        {
            MainWindowProgram window = m_servers.Start(m_home, m_servers.Older, false, s3Port: 1);
            window.AddS3Account("s3");
            window.Open(Right, "s3", string.Empty);
            Assert.Empty(window.Rows(Right));
            Assert.Contains("ConnectFailure", window.Status(Right));

            window.Open(Right, "My Computer", m_disk);
            Assert.Equal(3, window.Rows(Right).Length);
            window.Close();
        }

        [Fact]
        public void ReportTabsCompareCountAndAssessTheFolders()
        {
            MainWindowProgram window = WindowOnDiskAndBucket("reports");
            m_servers.S3.PutObject(new PutObjectRequest { BucketName = "reports", Key = "a.txt", ContentBody = "first file" });
            m_servers.S3.PutObject(new PutObjectRequest { BucketName = "reports", Key = "open.txt", ContentBody = "x", CannedACL = S3CannedACL.PublicRead });
            m_servers.S3.PutObject(new PutObjectRequest { BucketName = "reports", Key = "full.txt", ContentBody = "x", Grants = new List<S3Grant> { new S3Grant { Grantee = new S3Grantee { URI = "http://acs.amazonaws.com/groups/global/AllUsers" }, Permission = S3Permission.FULL_CONTROL } } });
            window.Open(Right, "s3", "reports");

            string[] compare = window.Report("compare");
            Assert.Contains(compare, r => r.StartsWith("b.bin|") && r.EndsWith("|LeftOnly"));
            Assert.Contains(compare, r => r.StartsWith("open.txt|") && r.EndsWith("|RightOnly"));
            Assert.Contains(compare, r => r.StartsWith("a.txt|") && !r.EndsWith("Only"));

            string[] capacity = window.Report("capacity");
            Assert.Contains(m_disk + "|2|", capacity[0]);

            window.Open(Left, "s3", "reports");
            string[] security = window.Report("security");
            Assert.Contains("open.txt|Yes|", security);
            Assert.Contains("full.txt|Yes|", security);
            Assert.Contains("a.txt|No|", security);

            window.RevokePublicAccess(Left, "open.txt");
            Assert.DoesNotContain(m_servers.S3.GetACL(new GetACLRequest { BucketName = "reports", Key = "open.txt" }).AccessControlList.Grants, g => g.Grantee.URI != null);
            window.Close();
        }
    }
}
