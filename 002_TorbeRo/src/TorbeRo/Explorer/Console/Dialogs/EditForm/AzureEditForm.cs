/*
 * Dialog for entering or editing an Azure account. SetSettings either fills the fields from an
 * existing settings object or clears them for a new account. GetSettings reads the fields back
 * into an AzureFileSettings or an AzureSettings, depending on the base class's CloudType. The same
 * CloudType decides which account types the combo box offers and which title is shown. Each edit
 * of the name, login or token re-evaluates the Test and OK buttons, and picking the development
 * storage type prefills empty credentials.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TextData;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Base;
using TorbeRo.Client.Core;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    public class AzureEditForm : BaseEditForm
    {
        /// <summary>
        /// These three values are written into the login, token and name boxes by
        /// ComboBoxTypeSelectedValueChanged when the development storage type is picked.
        /// </summary>
        private const string DevdtorageLogin = "devstoreaccount1";
        private const string DevdtorageToken = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";
        private const string DevdtorageLocation = "Development Storage";

        public AzureEditForm()
        {
            InitializeComponent();

            // Init must run after InitializeComponent, because it uses the controls that
            // InitializeComponent creates.
            Init();
        }

       
        /// <summary>
        /// Shows the add-account logo, title and description, then sets Test and OK from whatever
        /// the text boxes hold after InitializeComponent.
        /// </summary>
        private void Init()
        {
            base.InitDialog();
            SetLogo(Resources.azure_32);
            Text = Resources.strAddNewAzureAccount;
            SetDescription(Resources.strAddNewAzureAccountDescription);
            SetCommonCtrsPositions();
        }

        /// <summary>
        /// Builds a new settings object from the trimmed text boxes; both branches copy the same
        /// five values and differ only in the class created. The account type comes from the
        /// selected AccountItem, so the combo box needs a selection.
        /// </summary>
        public override ISettings GetSettings()
        {
            if (CloudType == CloudType.Azurefs)
            {
                AzureFileSettings settings = new AzureFileSettings();
                settings.Name = txtName.Text.Trim();
                settings.Account = txtLogin.Text.Trim();
                settings.SharedKey = txtToken.Text.Trim();
                settings.UseSSL = chkUseSSL.Checked;
                settings.AccountType = ((AccountItem) AccountTypeComboBox.SelectedItem).Value;
                return settings;
            }
            else
            {
                AzureSettings settings = new AzureSettings();
                settings.Name = txtName.Text.Trim();
                settings.Account = txtLogin.Text.Trim();
                settings.SharedKey = txtToken.Text.Trim();
                settings.UseSSL = chkUseSSL.Checked;
                settings.AccountType = ((AccountItem)AccountTypeComboBox.SelectedItem).Value;
                return settings;
            }

        }

        /// <summary>
        /// The account list is rebuilt first, because its entries depend on CloudType and the Find
        /// calls below need the DataSource to hold AccountItems. A non-null setting is cast to the
        /// class matching CloudType and switches the dialog to edit mode.
        /// </summary>
        public override void SetSettings(ISettings setting)
        {
            InitAccountList();
            if (setting != null)
            {
                if (CloudType == CloudType.Azurefs)
                {
                    AzureFileSettings settings = (AzureFileSettings) setting;
                    txtName.Text = settings.Name;
                    txtLogin.Text = settings.Account;
                    txtToken.Text = settings.SharedKey;
                    chkUseSSL.Checked = settings.UseSSL;
                    // Find returns the entry whose Value equals the stored type; for example, a
                    // stored Government type selects the Government entry.
                    AccountTypeComboBox.SelectedItem = ((List<AccountItem>)AccountTypeComboBox.DataSource).Find(item => item.Value == settings.AccountType);
                    Text = Resources.strEditAzureFileAccount;
                    SetDescription(Resources.strEditAzureFileAccountDescription);
                }
                else
                {
                    AzureSettings settings = (AzureSettings)setting;
                    txtName.Text = settings.Name;
                    txtLogin.Text = settings.Account;
                    txtToken.Text = settings.SharedKey;
                    chkUseSSL.Checked = settings.UseSSL;
                    AccountTypeComboBox.SelectedItem = ((List<AccountItem>)AccountTypeComboBox.DataSource).Find(item => item.Value == settings.AccountType);
                    Text = Resources.strEditAzureAccount;
                    SetDescription(Resources.strEditAzureAccountDescription);
                }
                EditMode = true;

            }
            else
            {
                txtName.Text = string.Empty;
                txtLogin.Text = string.Empty;
                txtToken.Text = string.Empty;
                chkUseSSL.Checked = true;
                SetTextDefaultAccount();

                EditMode = false;
            }
        }

        private void SetTextDefaultAccount()
        {
            if (CloudType == CloudType.Azurefs)
            {
                Text = Resources.strAddNewAzureFileAccount;
                SetDescription(Resources.strAddNewAzureFileAccountDescription);
            }
            else
            {
                Text = Resources.strAddNewAzureAccount;
                SetDescription(Resources.strAddNewAzureAccountDescription);                
            }
        }

        /// <summary>
        /// Shared TextChanged handler for the name, login and token boxes.
        /// </summary>
        private void LoginOrAccountNameChanged(object sender, EventArgs e)
        {
            SetCommonCtrsPositions();
        }

        /// <summary>
        /// Test needs a login and a token; OK also needs a name. For example, with login and token
        /// filled but no name, only Test is enabled.
        /// </summary>
        private void SetCommonCtrsPositions()
        {
            bool valid = !string.IsNullOrEmpty(txtToken.Text) && !string.IsNullOrEmpty(txtLogin.Text);
            btnTest.Enabled = valid;
            OkButtonEnabled = (!string.IsNullOrEmpty(txtName.Text) && valid);
        }


        /// <summary>
        /// Prefills only when the login box is blank, so a login that was typed or loaded is never
        /// overwritten; the name is set only if it is also blank. Setting these texts fires
        /// TextChanged, which re-evaluates the buttons.
        /// </summary>
        private void ComboBoxTypeSelectedValueChanged(object sender, EventArgs e)
        {
            
            var selected = (AccountItem) AccountTypeComboBox.SelectedItem;
            if (selected != null && selected.Value == AzureAccountType.DevStorage &&
                txtLogin.Text.Trim() == string.Empty)
            {
                txtLogin.Text = DevdtorageLogin;
                txtToken.Text = DevdtorageToken;
                if (txtName.Text.Trim() == string.Empty)
                {
                    txtName.Text = DevdtorageLocation;
                }
            }          
        }

        /// <summary>
        /// File accounts get three types and other Azure accounts get five, including development
        /// storage; index 0 is Default in both lists. Selecting Default can raise
        /// SelectedValueChanged, but the prefill handler ignores any type other than development
        /// storage.
        /// </summary>
        private void InitAccountList()
        {
            List<AccountItem> list = new List<AccountItem>();

            if (CloudType == CloudType.Azurefs)
            {
                AccountItem item = new AccountItem { Name = Resources.AzureAccountTypeDefault, Value = AzureAccountType.Default };
                list.Add(item);

                item = new AccountItem { Name = Resources.AzureAccountTypeAzureInChina, Value = AzureAccountType.AzureInChina };
                list.Add(item);

                item = new AccountItem { Name = Resources.AzureAccountTypeGovernment, Value = AzureAccountType.Government };
                list.Add(item);
            }
            else
            {
                AccountItem item = new AccountItem { Name = Resources.AzureAccountTypeDefault, Value = AzureAccountType.Default };
                list.Add(item);

                item = new AccountItem { Name = Resources.AzureAccountTypeAzureInGermany, Value = AzureAccountType.AzureInGermany };
                list.Add(item);

                item = new AccountItem { Name = Resources.AzureAccountTypeAzureInChina, Value = AzureAccountType.AzureInChina };
                list.Add(item);

                item = new AccountItem { Name = Resources.AzureAccountTypeGovernment, Value = AzureAccountType.Government };
                list.Add(item);

                item = new AccountItem { Name = Resources.AzureAccountTypeDevelopmentStorage, Value = AzureAccountType.DevStorage };
                list.Add(item);
            }
            
            AccountTypeComboBox.DataSource = list;
            AccountTypeComboBox.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. It wires the name, login and token TextChanged events and the combo
        /// box's SelectedValueChanged event. Each SetChildIndex to 0 moves that control to the
        /// front, so the last one called ends frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AzureEditForm));
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.lblLogin = new System.Windows.Forms.Label();
            this.txtToken = new System.Windows.Forms.TextBox();
            this.lblToken = new System.Windows.Forms.Label();
            this.chkUseSSL = new System.Windows.Forms.CheckBox();
            this.lblType = new System.Windows.Forms.Label();
            this.AccountTypeComboBox = new System.Windows.Forms.ComboBox();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // HeaderPanel
            // 
            resources.ApplyResources(this.pictureLogo, StringTable.CachedString167());
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, StringTable.CachedString162());
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, StringTable.CachedString163());
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, StringTable.CachedString164());
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, StringTable.CachedString210());
            this.lblName.Name = StringTable.CachedString210();
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, StringTable.CachedString177());
            this.txtName.Name = StringTable.CachedString177();
            this.txtName.TextChanged += new System.EventHandler(this.LoginOrAccountNameChanged);
            // 
            // txtLogin
            // 
            resources.ApplyResources(this.txtLogin, StringTable.AzureLoginBoxKey());
            this.txtLogin.Name = StringTable.AzureLoginBoxKey();
            this.txtLogin.TextChanged += new System.EventHandler(this.LoginOrAccountNameChanged);
            // 
            // lblLogin
            // 
            resources.ApplyResources(this.lblLogin, StringTable.AzureLoginLabelKey());
            this.lblLogin.Name = StringTable.AzureLoginLabelKey();
            // 
            // txtToken
            // 
            resources.ApplyResources(this.txtToken, StringTable.AzureTokenBoxKey());
            this.txtToken.Name = StringTable.AzureTokenBoxKey();
            this.txtToken.TextChanged += new System.EventHandler(this.LoginOrAccountNameChanged);
            // 
            // lblToken
            // 
            resources.ApplyResources(this.lblToken, StringTable.AzureTokenLabelKey());
            this.lblToken.Name = StringTable.AzureTokenLabelKey();
            // 
            // chkUseSSL
            // 
            resources.ApplyResources(this.chkUseSSL, StringTable.CachedString215());
            this.chkUseSSL.Name = StringTable.CachedString215();
            this.chkUseSSL.UseVisualStyleBackColor = true;
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, StringTable.CachedString217());
            this.lblType.Name = StringTable.CachedString217();
            // 
            // AccountTypeComboBox
            // 
            resources.ApplyResources(this.AccountTypeComboBox, StringTable.AccountTypeBoxKey());
            this.AccountTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AccountTypeComboBox.FormattingEnabled = true;
            this.AccountTypeComboBox.Name = StringTable.AccountTypeBoxKey();
            this.AccountTypeComboBox.SelectedValueChanged += new System.EventHandler(this.ComboBoxTypeSelectedValueChanged);
            // 
            // AzureEditForm
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AccountTypeComboBox);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.chkUseSSL);
            this.Controls.Add(this.txtToken);
            this.Controls.Add(this.lblToken);
            this.Controls.Add(this.txtLogin);
            this.Controls.Add(this.lblLogin);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Name = StringTable.AzureFormKey();
            this.Controls.SetChildIndex(this.ButtonsPanel, 0);
            this.Controls.SetChildIndex(this.pictureLogo, 0);
            this.Controls.SetChildIndex(this.pictureLogo, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.lblName, 0);
            this.Controls.SetChildIndex(this.txtName, 0);
            this.Controls.SetChildIndex(this.lblLogin, 0);
            this.Controls.SetChildIndex(this.txtLogin, 0);
            this.Controls.SetChildIndex(this.lblToken, 0);
            this.Controls.SetChildIndex(this.txtToken, 0);
            this.Controls.SetChildIndex(this.chkUseSSL, 0);
            this.Controls.SetChildIndex(this.lblType, 0);
            this.Controls.SetChildIndex(this.AccountTypeComboBox, 0);
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.TextBox txtToken;
        private System.Windows.Forms.Label lblToken;
        private System.Windows.Forms.CheckBox chkUseSSL;
        private System.Windows.Forms.Label lblType;
        protected System.Windows.Forms.ComboBox AccountTypeComboBox;
    }

    /// <summary>
    /// Combo box entry: no DisplayMember is set, so the list shows what ToString returns, which is
    /// Name.
    /// </summary>
    [Obfuscation]
    public class AccountItem
    {
        public string Name { get; set; }
        public AzureAccountType Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
