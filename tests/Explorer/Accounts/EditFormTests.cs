using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Tests.Explorer.Options;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Client.Options.HGST;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Dialogs.EditForm;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using Xunit;

namespace Tests.Explorer.Accounts
{
    /// <summary>
    /// The edit forms of each family, for a new account: each refuses to save while a field its
    /// code needs is empty, and a test of an account that can't be reached shows why.
    /// </summary>
    public class EditFormTests
    {
        public EditFormTests()
        {
            // As Program.Main does before the first dialog.
            AccountFilterSettings.ProductIcon = OptionsFactory.ProductIcon;
        }

        private static BaseEditForm Open(BaseEditForm form, CloudType type)
        {
            form.CloudType = type;
            form.SetSettings(null);
            form.Show();
            return form;
        }

        /// <summary>
        /// Fills every field but the last, then the last; Save is refused until then.
        /// </summary>
        private static void RefusesWithout(BaseEditForm form, CloudType type, params string[] fieldsAndValues)
        {
            using (Open(form, type))
            {
                var save = OptionsDialogTests.Field<Button>(form, "btnOK");
                for (int i = 0; i < fieldsAndValues.Length; i += 2)
                {
                    Assert.False(save.Enabled, form.GetType().Name + " saves without " + fieldsAndValues[i]);
                    object owner = form;
                    foreach (string part in fieldsAndValues[i].Split('.'))
                        owner = OptionsDialogTests.Field<object>(owner, part);
                    ((TextBox)owner).Text = fieldsAndValues[i + 1];
                }
                Assert.True(save.Enabled, form.GetType().Name);
            }
        }

        [Fact]
        public void EachFormFamilyRefusesToSaveWithoutWhatItsCodeNeeds()
        {
            RefusesWithout(new StorageAccountForm(), CloudType.Scality, "ServicePointTextBox", "127.0.0.1:9000", "AccessKeyTextBox", "key", "SecretKeyTextBox", "secret", "NameTextBox", "name");
            RefusesWithout(new GlacierEditForm(), CloudType.Glacier, "nameTextBox", "name", "credentials.accessKeyTextBox", "key", "credentials.secretKeyTextBox", "secret");
            RefusesWithout(new OpenStackEditForm(), CloudType.OpenStack, "txtUserName", "user", "txtAuthenticationService", "http://127.0.0.1/v2.0", "txtApiKey", "key");
            RefusesWithout(new AzureEditForm(), CloudType.Azure, "txtName", "name", "txtLogin", "account", "txtToken", "key");
            RefusesWithout(new NirvanixEditForm(), CloudType.Nirvanix, "txtName", "name", "txtLogin", "user", "txtPassword", "pass", "txtAppKey", "key");
            RefusesWithout(new WalrusEditForm(), CloudType.Walrus, "m_endpoint", "127.0.0.1:8773", "m_awsKey", "key", "m_awsSecret", "secret", "m_name", "name");
            RefusesWithout(new SGEditForm(), CloudType.Amazon, "txtUserName", "user", "txtServiceURL", "127.0.0.1", "nameTb", "name", "idTb", "42");
            RefusesWithout(new S3EditForm(), CloudType.Amazon, "nameTextBox", "name", "accessKeyTextBox", "key", "secretKeyTextBox", "secret");
            RefusesWithout(new SFTPEditForm(), CloudType.Sftp, "nameTextBox", "name", "hostTextBox", "127.0.0.1");
            RefusesWithout(new B2EditForm(), CloudType.B2, "nameTextBox", "name", "accountIdTextBox", "id", "keyTextBox", "key");
            RefusesWithout(new OneDriveEditForm(), CloudType.OneDrive, "nameTextBox", "name");
            RefusesWithout(new GDocsEditForm(), CloudType.GDocs, "nameTextBox", "name", "userTextBox", "user", "passwordTextBox", "pass");
        }

        /// <summary>
        /// A saved Walrus account opens again ready to save: its endpoint, filled last, is checked
        /// too. Blank lines between HGST controllers are skipped, not the end of the list.
        /// </summary>
        [Fact]
        public void SavedAccountsOpenAgainWithTheirEndpoints()
        {
            ISettings saved;
            using (BaseEditForm form = Open(new WalrusEditForm(), CloudType.Walrus))
            {
                OptionsDialogTests.Field<TextBox>(form, "m_name").Text = "name";
                OptionsDialogTests.Field<TextBox>(form, "m_endpoint").Text = "127.0.0.1:8773";
                saved = form.GetSettings();
            }
            using (BaseEditForm form = Open(new WalrusEditForm(), CloudType.Walrus))
            {
                form.SetSettings(saved);
                Assert.True(OptionsDialogTests.Field<Button>(form, "btnOK").Enabled);
            }
            using (BaseEditForm form = Open(new HGSTEditForm(), CloudType.HGST))
            {
                OptionsDialogTests.Field<TextBox>(form, "ServicePointTextBox").Text = "127.0.0.1:9000\r\n\r\n127.0.0.2:9000";
                Assert.Equal(new[] { "127.0.0.1:9000", "127.0.0.2:9000" }, ((HGSTSettings)form.GetSettings()).Controllers.Select(c => c.Endpoint));
            }
        }

        /// <summary>
        /// The manager's pairing of the catalogue's types with their forms: each form makes a new
        /// account of its own type (the forms name some types otherwise than the catalogue).
        /// </summary>
        [Fact]
        public void EachCatalogueTypesFormMakesAccountsOfThatType()
        {
            foreach (var entry in CloudImageCatalog.GetProviderEntries().Where(e => e.Value.LastTabType != null))
            {
                using (var form = (BaseEditForm)Activator.CreateInstance(entry.Value.LastTabType))
                {
                    form.CloudType = entry.Key;
                    form.SetSettings(null);
                    Assert.True(entry.Key == ((Settings)form.GetSettings()).CloudType, entry.Key.ToString());
                }
            }
        }

        [Fact]
        public void TestingAnAccountThatCannotBeReachedShowsWhyAndTheFormGoesOn()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closed = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (BaseEditForm form = Open(new FtpEditForm(), CloudType.Ftp))
            {
                form.SetSettings(new FtpSettings { Name = "gone", Host = "127.0.0.1", Port = closed, UserName = "u", Password = "p" });
                OptionsDialogTests.Field<Button>(form, "btnTest").PerformClick();
                string shown = OptionsDialogTests.Field<Label>(form, "testLbl").Text;
                Assert.StartsWith(Resources.strConnectionFailed + ": ", shown);
                Assert.True(form.Visible);
                Assert.Equal("gone", ((FtpSettings)form.GetSettings()).Name);
            }
        }
    }
}
