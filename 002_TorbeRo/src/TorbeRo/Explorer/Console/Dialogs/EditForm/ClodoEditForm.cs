/*
 * Adapts the OpenStack edit form to Clodo accounts: new accounts get a preset authentication
 * address, and saving builds a ClodoSettings from trimmed field text.
 */
using System;
using System.Windows.Forms;

using TorbeRo.Client.Options;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// Summary description for ClodoEditForm.
    /// </summary>
    public class ClodoEditForm : OpenStackEditForm
    {
        private static string KeystoneServiceUri = "";

        public override void SetSettings(ISettings settings)
        {
            base.SetSettings(settings);
            // Null means a new account; the preset is set after base.SetSettings so the base call
            // cannot overwrite it.
            if (null == settings)
            {
                txtAuthenticationService.Text = KeystoneServiceUri;
            }
        }

        public override ISettings GetSettings()
        {
            ClodoSettings settings = new ClodoSettings();
            settings.Name = txtDisplayName.Text.Trim();
            settings.UserName = txtUserName.Text.Trim();
            settings.ApiKey = txtApiKey.Text.Trim();
            settings.AuthEndpoint = txtAuthenticationService.Text.Trim();
            return settings;
        }
    }
}
