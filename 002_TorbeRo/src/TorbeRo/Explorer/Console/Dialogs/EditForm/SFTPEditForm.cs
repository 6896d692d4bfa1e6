using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The SFTP account form: the FTP form's fields and the private key file to sign in with.
    /// </summary>
    public class SFTPEditForm : FtpEditForm
    {
        private readonly TextBox keyFileTextBox;

        public SFTPEditForm()
        {
            keyFileTextBox = AddTextBox(Resources.strPrivateKeyFile);
            FitToFields();
        }

        protected override FtpSettings CreateSettings()
        {
            return new SFTPSettings { Port = 22 };
        }

        public override ISettings GetSettings()
        {
            var settings = (SFTPSettings)base.GetSettings();
            settings.PrivateKeyFile = keyFileTextBox.Text.Trim();
            return settings;
        }

        public override void SetSettings(ISettings settings)
        {
            base.SetSettings(settings);
            keyFileTextBox.Text = settings == null ? string.Empty : ((SFTPSettings)settings).PrivateKeyFile;
            Text = settings == null ? Resources.strNewSFTPAccount : Resources.strEditSFTPAccount;
            SetDescription(settings == null ? Resources.strNewSFTPAccountDescription : Resources.strEditSFTPAccountDescription);
        }
    }
}
