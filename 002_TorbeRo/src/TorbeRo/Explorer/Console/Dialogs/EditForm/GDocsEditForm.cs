using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The Google Drive (Google Docs) account form: name, and the user name and password it signs
    /// in with.
    /// </summary>
    public class GDocsEditForm : BaseEditForm
    {
        private readonly TextBox nameTextBox;
        private readonly TextBox userTextBox;
        private readonly TextBox passwordTextBox;
        private ISettings m_settings;

        public GDocsEditForm()
        {
            nameTextBox = AddTextBox(Resources.strName);
            userTextBox = AddTextBox(Resources.strUserName);
            passwordTextBox = AddTextBox(Resources.strPassword, true);
            foreach (TextBox box in new[] { nameTextBox, userTextBox, passwordTextBox })
                box.TextChanged += (sender, e) => CheckEnableOk();
            btnTest.Visible = false;
            FitToFields();
        }

        public override ISettings GetSettings()
        {
            // What the account keeps besides these fields stays as it was.
            var settings = new GDocsSettings();
            if (m_settings != null)
                settings.PopulateFrom(m_settings);
            settings.CloudType = CloudType.GDocs;
            settings.Name = nameTextBox.Text.Trim();
            settings.UserName = userTextBox.Text.Trim();
            settings.Password = passwordTextBox.Text;
            return settings;
        }

        public override void SetSettings(ISettings settings)
        {
            m_settings = settings;
            var gdocs = (GDocsSettings)settings;
            nameTextBox.Text = gdocs == null ? string.Empty : gdocs.Name;
            userTextBox.Text = gdocs == null ? string.Empty : gdocs.UserName;
            passwordTextBox.Text = gdocs == null ? string.Empty : gdocs.Password;
            EditMode = gdocs != null;
            CheckEnableOk();
        }

        /// <summary>
        /// Saving needs a name, a user name and a password.
        /// </summary>
        private void CheckEnableOk()
        {
            OkButtonEnabled = nameTextBox.Text.Trim().Length > 0 && userTextBox.Text.Trim().Length > 0 && passwordTextBox.Text.Length > 0;
        }
    }
}
