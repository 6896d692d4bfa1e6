using System;
using System.Linq;
using System.Windows.Forms;
using Tests.Explorer.Options;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Dialogs.EditForm;
using TorbeRo.Explorer.Console.Options;
using Xunit;

namespace Tests.Explorer.Accounts
{
    /// <summary>
    /// Each account type ConnectionFactory routes, opened as a pane opens it, against its server or
    /// stand-in.
    /// </summary>
    public class AccountProvidersTests : IClassFixture<AccountServers>
    {
        private readonly AccountServers m_servers;

        public AccountProvidersTests(AccountServers servers)
        {
            m_servers = servers;
        }

        [Theory]
        [InlineData("Amazon", "folder, hello.txt")]
        [InlineData("Walrus", "folder, hello.txt")]
        [InlineData("Dunkel", "folder, hello.txt")]
        [InlineData("Scality", "folder, hello.txt")]
        [InlineData("Glacier", "hello.txt, more.txt")]
        [InlineData("LeoNovus", "hello.txt, more.txt")]
        [InlineData("B2", "folder, hello.txt")]
        [InlineData("CloudDrive", "folder, hello.txt")]
        [InlineData("OpenStack", "folder, hello.txt")]
        [InlineData("Ftp", "folder, hello.txt")]
        [InlineData("Sftp", "folder, hello.txt")]
        public void EachRoutedAccountTypeListsTheTwoItemsItWasGiven(string kind, string items)
        {
            int port = kind == "B2" || kind == "CloudDrive" ? 0 : kind == "OpenStack" ? m_servers.Swift : kind == "Ftp" ? m_servers.Ftp : kind == "Sftp" ? m_servers.Sftp : m_servers.Moto;
            string user = kind == "Ftp" ? AccountServers.FtpUser : kind == "Sftp" ? Environment.UserName : "swift-user";
            string secret = kind == "Ftp" ? AccountServers.FtpPassword : kind == "Sftp" ? m_servers.SftpKey : "swift-key";
            AppDomain domain;
            AccountsProgram program = m_servers.CreateProgram(out domain);
            try
            {
                Assert.Equal(items + ": hello", program.GiveTwoAndList(kind, port, user, secret));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    

        /// <summary>
        /// The OpenStack form's temporary URL key link: its dialog lists the account's regions
        /// through ConnectionFactory, and OK stores the key in the region chosen.
        /// </summary>
        [Fact]
        public void OpenStackFormListsTheRegionsAndSetsTheTemporaryUrlKey()
        {
            AccountFilterSettings.ProductIcon = OptionsFactory.ProductIcon;
            var settings = new OpenStackSettings
            {
                Name = "stack", AuthEndpoint = "http://127.0.0.1:" + m_servers.Swift + "/v3", AuthType = OpenStackSettings.AuthTypes.Keystone_v_3_0,
                UserName = "key-user", ApiKey = "key-pass", Domain = "Default", DomainType = OpenStackSettings.KeyTypes.NAME
            };
            string[] regions = null;
            using (var form = new OpenStackEditForm())
            {
                form.SetSettings(settings);
                form.Show();
                AccountManagerTests.WhenShown("EditTemporaryURLKey", dialog =>
                {
                    var region = OptionsDialogTests.Field<ComboBox>(dialog, "regionComboBox");
                    regions = region.Items.Cast<string>().ToArray();
                    region.SelectedIndex = 1;
                    OptionsDialogTests.Field<TextBox>(dialog, "keyTextBox").Text = "temp-key";
                    OptionsDialogTests.Field<Button>(dialog, "btnOK").PerformClick();
                });
                AccountManagerTests.Click(form, "llTempURLKey_LinkClicked");
            }
            Assert.Equal(new[] { "RegionOne", "RegionTwo" }, regions);
            var account = (ContainerRegionProvider)ConnectionFactory.Create(settings);
            Assert.Equal("temp-key", account.GetTempUrlKey("RegionTwo"));
            Assert.Equal(string.Empty, account.GetTempUrlKey("RegionOne"));
        }
    }
}
