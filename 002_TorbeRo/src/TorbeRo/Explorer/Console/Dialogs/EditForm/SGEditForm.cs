/*
 * Edits one SGSettings account. SetSettings fills the fields from given settings, or from a fresh
 * SGSettings when none are given, and GetSettings builds a new SGSettings from the fields. Every
 * text change runs Validate, which enables OK and Test only when the required fields are filled.
 * UpdateForm switches the user-name box between the current Windows account and the typed name
 * kept in UserName, and greys out the credentials when the custom option is off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Shared.Helpers;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    public partial class SGEditForm : TorbeRo.Explorer.Console.Dialogs.BaseEditForm
    {
        /// <summary>
        /// Holds the typed login while the box shows the Windows account, so switching back
        /// restores it. In current-user mode GetSettings saves this value, not the displayed text.
        /// </summary>
        string UserName;

        public SGEditForm()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Validate runs at construction, so OK and Test start disabled while the fields are empty.
        /// </summary>
        void Init()
        {
            InitDialog();
            Icon = Resources.tordafen_icon32;
            Text = Resources.strAddNewSGAccount;
            SetDescription(Resources.strAddNewSGAccountDescription);
            Validate();
        }

        public override ISettings GetSettings()
        {
            SGSettings settings = new SGSettings();
            settings.Name = nameTb.Text;
            settings.AccountID = idTb.Text;
            settings.Login = cbCurrentUser.Checked ? UserName : txtUserName.Text;
            settings.Password = txtPassword.Text;
            settings.UseSSL = cbUseSSL.Checked;
            settings.ServiceUrl = ServiceURL;
            settings.UseWindowsAuthentication = cbCurrentUser.Checked;

            return settings;
        }

        void SetSettingsFromSGSettings (SGSettings settings)
        {
            nameTb.Text = settings.Name;
            idTb.Text = settings.AccountID;
            UserName = txtUserName.Text = settings.Login;
            txtPassword.Text = settings.Password;
            txtServiceURL.Text = settings.ServiceUrl;
            cbUseSSL.Checked = settings.UseSSL;
            cbCurrentUser.Checked = settings.UseWindowsAuthentication;
            rbCustom.Checked = !settings.UseWindowsAuthentication;
        }
        
        /// <summary>
        /// Prefixes the https scheme when the text starts with neither scheme, so "host/path"
        /// becomes Schemes.Full.Https + "host/path". The prefix check is case-sensitive.
        /// </summary>
        string ServiceURL
        {
            get
            {
                if (!txtServiceURL.Text.StartsWith(Schemes.Full.Http) &&
                    !txtServiceURL.Text.StartsWith(Schemes.Full.Https))
                    return Schemes.Full.Https + txtServiceURL.Text;
                else
                    return txtServiceURL.Text;
            }
        }

        /// <summary>
        /// Non-null settings are cast to SGSettings, so any other ISettings type throws. Null gives
        /// a new account with an empty name. UpdateForm then applies the radio state.
        /// </summary>
        public override void SetSettings(ISettings settings)
        {
            if (null != settings)
            {
                SGSettings s = (SGSettings)settings;
                SetSettingsFromSGSettings(s);
                
                this.Text = Resources.strEditSGAccount;
                SetDescription(Resources.strEditSGAccountDescription);

                EditMode = true;
            }
            else
            {
                SetSettingsFromSGSettings(new SGSettings());
                nameTb.Text = string.Empty;
                this.Text = Resources.strAddNewSGAccount;
                SetDescription(Resources.strAddNewSGAccountDescription);
                EditMode = false;
            }
            UpdateForm();

        }
        void Changed(object sender, EventArgs e)
        {
            Validate();
        }

        void Validate()
        {
            // The name, account ID and service URL are always required. The user name is required
            // only when current-user mode is off.
            bool userNameValid = cbCurrentUser.Checked || !string.IsNullOrEmpty(txtUserName.Text);
            bool isValid = !string.IsNullOrEmpty(nameTb.Text) &&
                !string.IsNullOrEmpty(idTb.Text) &&
                userNameValid &&
                !string.IsNullOrEmpty(txtServiceURL.Text); 

            OkButtonEnabled = btnTest.Enabled = isValid;
        }

        private void cbCurrentUser_CheckedChanged(object sender, EventArgs e)
        {
            UpdateForm();
        }
        /// <summary>
        /// The typed name is saved only while the box is still enabled, which means it shows user
        /// input. This keeps a repeated call from overwriting UserName with the Windows account.
        /// </summary>
        private void UpdateForm()
        {
            if (cbCurrentUser.Checked)
            {
                if (txtUserName.Enabled)
                    UserName = txtUserName.Text;
                txtUserName.Text = GetCurrentUserWithDomain();
            }
            else
            {
                txtUserName.Text = UserName;
            }

            Validate();

            bool vis = rbCustom.Checked;
            lblPassword.Enabled = vis;
            lblUserName.Enabled = vis;
            txtUserName.Enabled = vis;
            txtPassword.Enabled = vis;
        }

        private static string GetCurrentUserWithDomain()
        {
            string accountName = Environment.UserName;
            if (!string.IsNullOrEmpty(Environment.UserDomainName))
                accountName = Environment.UserDomainName + "\\" + accountName;

            return accountName;
        }
    }
}
