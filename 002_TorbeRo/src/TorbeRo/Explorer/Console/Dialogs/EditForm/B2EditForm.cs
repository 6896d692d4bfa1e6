using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The Backblaze B2 account form: name, account ID and application key.
    /// </summary>
    public class B2EditForm : BaseEditForm
    {
        private readonly TextBox nameTextBox;
        private readonly TextBox accountIdTextBox;
        private readonly TextBox keyTextBox;

        public B2EditForm()
        {
            nameTextBox = AddTextBox(Resources.strName);
            accountIdTextBox = AddTextBox(Resources.strAccountId);
            keyTextBox = AddTextBox(Resources.strApplicationKey, true);
            foreach (TextBox box in new[] { nameTextBox, accountIdTextBox, keyTextBox })
                box.TextChanged += (sender, e) => CheckEnableOk();
            FitToFields();
        }

        public override ISettings GetSettings()
        {
            return new B2Settings { Name = nameTextBox.Text.Trim(), AccountId = accountIdTextBox.Text.Trim(), ApplicationKey = keyTextBox.Text.Trim() };
        }

        public override void SetSettings(ISettings settings)
        {
            var b2 = (B2Settings)settings;
            nameTextBox.Text = b2 == null ? string.Empty : b2.Name;
            accountIdTextBox.Text = b2 == null ? string.Empty : b2.AccountId;
            keyTextBox.Text = b2 == null ? string.Empty : b2.ApplicationKey;
            EditMode = b2 != null;
            CheckEnableOk();
        }

        /// <summary>
        /// Test needs the account ID and key; saving also needs a name.
        /// </summary>
        private void CheckEnableOk()
        {
            bool keys = accountIdTextBox.Text.Trim().Length > 0 && keyTextBox.Text.Trim().Length > 0;
            btnTest.Enabled = keys;
            OkButtonEnabled = keys && nameTextBox.Text.Trim().Length > 0;
        }
    }
}
