using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The FTP account form: name, server, port and the user's name and password.
    /// </summary>
    public class FtpEditForm : BaseEditForm
    {
        protected TextBox nameTextBox;
        protected TextBox hostTextBox;
        protected TextBox portTextBox;
        protected TextBox userTextBox;
        protected TextBox passwordTextBox;

        public FtpEditForm()
        {
            nameTextBox = AddTextBox(Resources.strName);
            hostTextBox = AddTextBox(Resources.strHost);
            portTextBox = AddTextBox(Resources.strPort);
            userTextBox = AddTextBox(Resources.strUserName);
            passwordTextBox = AddTextBox(Resources.strPassword, true);
            foreach (TextBox box in new[] { nameTextBox, hostTextBox, portTextBox })
                box.TextChanged += (sender, e) => CheckEnableOk();
            FitToFields();
        }

        protected virtual FtpSettings CreateSettings()
        {
            return new FtpSettings { Port = 21 };
        }

        public override ISettings GetSettings()
        {
            FtpSettings settings = CreateSettings();
            settings.Name = nameTextBox.Text.Trim();
            settings.Host = hostTextBox.Text.Trim();
            settings.Port = int.Parse(portTextBox.Text.Trim());
            settings.UserName = userTextBox.Text.Trim();
            settings.Password = passwordTextBox.Text;
            return settings;
        }

        public override void SetSettings(ISettings settings)
        {
            FtpSettings ftp = (FtpSettings)settings ?? CreateSettings();
            nameTextBox.Text = ftp.Name;
            hostTextBox.Text = ftp.Host;
            portTextBox.Text = ftp.Port.ToString();
            userTextBox.Text = ftp.UserName;
            passwordTextBox.Text = settings == null ? string.Empty : ftp.Password;
            Text = settings == null ? Resources.strNewFtpAccount : Resources.strEditFtpAccount;
            SetDescription(settings == null ? Resources.strNewFtpAccountDescription : Resources.strEditFtpAccountDescription);
            EditMode = settings != null;
            CheckEnableOk();
        }

        /// <summary>
        /// Test needs the server and a port; saving also needs a name.
        /// </summary>
        private void CheckEnableOk()
        {
            int port;
            bool server = hostTextBox.Text.Trim().Length > 0 && int.TryParse(portTextBox.Text.Trim(), out port) && port > 0 && port < 65536;
            btnTest.Enabled = server;
            OkButtonEnabled = server && nameTextBox.Text.Trim().Length > 0;
        }
    }
}
