using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using TorbeRo.Base;
using TorbeRo.Client.Options;

namespace Tests.Explorer.Accounts
{
    /// <summary>
    /// What a pane does with an account, run in a domain whose settings name the test's servers:
    /// ConnectionFactory.Create(settings).ConnectedBucket, then its items.
    /// </summary>
    public class AccountsProgram : MarshalByRefObject
    {
        /// <summary>
        /// Settings of the kind for the servers' ports: S3 (moto), FTP, SFTP (key file), Swift.
        /// </summary>
        private static Settings Account(string kind, int port, string user, string secret)
        {
            string name = kind.ToLowerInvariant() + "-account";
            switch (kind)
            {
                case "Amazon": return new S3Settings { Name = name, AWSKey = "AKIAEXAMPLE", AWSSecret = "secret" };
                case "Walrus": return new WalrusSettings { Name = name, AWSKey = "AKIAEXAMPLE", AWSSecret = "secret", ServicePoint = "127.0.0.1:" + port };
                case "Dunkel": return new DunkelSettings { Name = name, AWSKey = "AKIAEXAMPLE", AWSSecret = "secret", ServicePoint = "127.0.0.1:" + port };
                case "Scality": return new ScalitySettings { Name = name, AWSKey = "AKIAEXAMPLE", AWSSecret = "secret", ServicePoint = "http://127.0.0.1:" + port };
                case "Glacier": return new AmazonGlacierSettings { Name = name, AWSKey = "AKIAEXAMPLE", AWSSecret = "secret" };
                case "LeoNovus": return new LeoNovusSettings { Name = name, AWSKey = "AKIAEXAMPLE", AWSSecret = "secret" };
                case "B2": return new B2Settings { Name = name, AccountId = "b2-account", ApplicationKey = "b2-key" };
                case "CloudDrive": return new AmazonCloudDriveSettings { Name = name };
                case "OpenStack":
                    return new OpenStackSettings { Name = name, AuthEndpoint = "http://127.0.0.1:" + port + "/v2.0", AuthType = OpenStackSettings.AuthTypes.Keystone_v_2_0, UserName = user, ApiKey = secret, Tenant = "demo" };
                case "Ftp": return new FtpSettings { Name = name, Host = "127.0.0.1", Port = port, UserName = user, Password = secret };
                default: return new SFTPSettings { Name = name, Host = "127.0.0.1", Port = port, UserName = user, PrivateKeyFile = secret };
            }
        }

        /// <summary>
        /// Opens the account, gives its root a folder holding a file and a second item (a folder;
        /// a second archive in a vault), lists that folder and reads the file back. Archives are
        /// listed once the vault's inventory is taken and read once their retrieval is done.
        /// </summary>
        public string GiveTwoAndList(string kind, int port, string user, string secret)
        {
            // Cloud Drive asks the sign-in service, as Main's handler answers it.
            AmazonAuthService.AddTokenRequired((sender, e) => e.Result = "drive-token");
            CloudAccount account = ConnectionFactory.Create(Account(kind, port, user, secret));
            Bucket box = account.ConnectedBucket.CreateFolder(kind.ToLowerInvariant() + "-box");
            bool archive = account is GlacierProvider;
            foreach (string name in archive ? new[] { "hello.txt", "more.txt" } : new[] { "hello.txt" })
                box.CreateItem(name).PutFileStream(new MemoryStream(Encoding.UTF8.GetBytes(name.Substring(0, 5))), 5, DateTime.UtcNow, null);
            if (!archive)
                box.CreateFolder("folder");
            box = (Bucket)account.ConnectedBucket.GetItems().Single(b => b.Name == box.Name);
            var items = box.GetItems();
            for (int i = 0; archive && items.Count < 2 && i < 60; i++, items = box.GetItems())
                Thread.Sleep(250);
            StorageItem file = items.Single(i => i.Name == "hello.txt");
            Stream content = null;
            for (int i = 0; content == null; i++)
            {
                try { content = file.GetFileStream(null); }
                catch (InvalidOperationException) when (archive && i < 60) { Thread.Sleep(250); }
            }
            using (var reader = new StreamReader(content))
                return string.Join(", ", items.Select(i => i.Name).OrderBy(n => n)) + ": " + reader.ReadToEnd();
        }
    }
}
