using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The OneDrive account form: the account keeps only its name.
    /// </summary>
    public class OneDriveEditForm : BaseEditForm
    {
        private readonly TextBox nameTextBox;
        private ISettings m_settings;

        public OneDriveEditForm()
        {
            nameTextBox = AddTextBox(Resources.strName);
            nameTextBox.TextChanged += (sender, e) => OkButtonEnabled = nameTextBox.Text.Trim().Length > 0;
            btnTest.Visible = false;
            FitToFields();
        }

        protected virtual Settings CreateSettings()
        {
            return new OneDriveSettings();
        }

        public override ISettings GetSettings()
        {
            // What the account keeps besides its name (a sign-in's token) stays as it was.
            Settings settings = CreateSettings();
            if (m_settings != null)
                settings.PopulateFrom(m_settings);
            settings.Name = nameTextBox.Text.Trim();
            return settings;
        }

        public override void SetSettings(ISettings settings)
        {
            m_settings = settings;
            nameTextBox.Text = settings == null ? string.Empty : settings.Name;
            OkButtonEnabled = nameTextBox.Text.Length > 0;
            EditMode = settings != null;
        }
    }
}
