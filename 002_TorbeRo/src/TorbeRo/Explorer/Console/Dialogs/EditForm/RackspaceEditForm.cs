/*
 * Edits the settings of an OpenStack-style storage account and adds a location choice that fills
 * in the read-only authentication endpoint. The constructor binds a two-entry location list and
 * runs the location handler once, so the endpoint field is filled before the user does anything.
 * GetSettings copies the controls into a RackSpaceSettings. SetSettings either loads a saved one
 * or resets the controls to defaults. Both a location change and a keystone version change rewrite
 * the endpoint text from the same pair of location and auth type.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.I18n;

#endregion

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    [Obfuscation(Feature = "cw symbol obfuscation for reflection")]
    public class RackspaceEditForm : OpenStackEditForm
    {
        private IContainer components;
        private Label lblAccountLocation;
        private ComboBox cmbAccountLocation;

        public RackspaceEditForm()
        {
            InitializeComponent();

            var accLocationList = new List<AccountLocationItem>();
            accLocationList.Add(new AccountLocationItem(AccountType.US));
            accLocationList.Add(new AccountLocationItem(AccountType.Europe));

            cmbAccountLocation.DataSource = accLocationList;
            cmbAccountLocation.SelectedIndexChanged += cmbAccountLocation_SelectedIndexChanged;
            // Binding a non-empty list selects its first item (US), so this manual call sets that
            // location's endpoint when the form opens.
            cmbAccountLocation_SelectedIndexChanged(null, EventArgs.Empty);
        }

        public override ISettings GetSettings()
        {
            var s = new RackSpaceSettings();
            s.Name = txtDisplayName.Text.Trim();
            s.UserName = txtUserName.Text.Trim();
            s.ApiKey = txtApiKey.Text.Trim();
            // The cast assumes an item is selected, which the bound two-item DropDownList normally
            // guarantees.
            s.AccountType = ((AccountLocationItem)cmbAccountLocation.SelectedItem).Location;
            s.AuthEndpoint = txtAuthenticationService.Text.Trim();
            s.Tenant = txtTenant.Text.Trim();
            s.AuthType = GetCurrentAuthType();

            s.UseInternalUrls = chkUseInternalUrls.Checked;

            if(s.AuthType == OpenStackSettings.AuthTypes.KeystoneV2)
            {
                // Index 0 maps to TENANT_ID and index 1 maps to TENANT_NAME, mirroring
                // SetSettings. TenantType is assigned only for KeystoneV2.
                s.TenantType = cmbTenantType.SelectedIndex == 0 ? OpenStackSettings.TenantTypes.TENANT_ID : OpenStackSettings.TenantTypes.TENANT_NAME;
            }

            if (s.AuthType == OpenStackSettings.AuthTypes.KeystoneV3)
            {
                GetSettingsKeystoneV3(s);
            }
            
            return s;
        }

        public override void SetSettings(ISettings settings)
        {
            if(settings != null)
            {
                // Any ISettings that is not a RackSpaceSettings throws InvalidCastException here.
                var s = (RackSpaceSettings)settings;
                txtDisplayName.Text = s.Name;
                txtUserName.Text = ((OpenStackSettings) s).UserName;
                txtApiKey.Text = s.ApiKey;

                // SelectedItem must be one of the bound objects, and AccountLocationItem has no
                // Equals override. A throwaway item therefore supplies Match as the predicate, and
                // Find returns the bound item with the same Location.
                cmbAccountLocation.SelectedItem = ((List<AccountLocationItem>)cmbAccountLocation.DataSource).Find(new AccountLocationItem(s.AccountType).Match);

                // The endpoint is assigned after the location, so a location handler fired by the
                // selection cannot leave its default in place of the saved value.
                txtAuthenticationService.Text = s.AuthEndpoint;

                SetKeyStoneToComboVersion(s.AuthType);
                txtTenant.Text = s.Tenant;
                // TENANT_NAME selects index 1, and every other value falls back to index 0.
                cmbTenantType.SelectedIndex = s.TenantType == OpenStackSettings.TenantTypes.TENANT_NAME ? 1 : 0;

                chkUseInternalUrls.Checked = s.UseInternalUrls;

                // The V3 fields are restored whatever the stored auth type is.
                SetSettingsKeystoneV3(s);

                EditMode = true;
            }
            else
            {
                txtDisplayName.Text = string.Empty;
                txtUserName.Text = string.Empty;
                txtApiKey.Text = string.Empty;

                // The location selection is left unchanged, and only the endpoint is recomputed
                // for whichever location is current.
                cmbAccountLocation_SelectedIndexChanged(null, EventArgs.Empty);
                cmbTenantType.SelectedIndex = 0;

                chkUseInternalUrls.Checked = false;

                InitDefaultComboBoxKeystoneV3();
                // The V3 combos are reset before KeystoneV1 is chosen as the default for a new
                // account.
                SetKeyStoneToComboVersion(OpenStackSettings.AuthTypes.KeystoneV1);
                EditMode = false;
            }

            // Runs on both branches, with null arguments, so that controls which depend on the
            // keystone version match the values just loaded.
            cmbKeystoneVersion_SelectedIndexChanged(null, null);

        }

        /// <summary>
        /// Any auth type other than KeystoneV2 gets the v1.0 endpoint. For example, Europe with
        /// KeystoneV3 yields the London v1.0 address, and US with KeystoneV2 yields the US v2.0
        /// one.
        /// </summary>
        private void cmbAccountLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            var authtype = GetCurrentAuthType();

            switch (((AccountLocationItem)cmbAccountLocation.SelectedItem).Location)
            {
                case AccountType.Europe:
                    if (authtype == OpenStackSettings.AuthTypes.KeystoneV2)
                    {
                        txtAuthenticationService.Text = "https://lon.identity.api.rackspacecloud.com/v2.0";
                    }
                    else
                        txtAuthenticationService.Text = "https://lon.identity.api.rackspacecloud.com/v1.0";
                    break;

                case AccountType.US:
                    if (authtype == OpenStackSettings.AuthTypes.KeystoneV2)
                    {
                        txtAuthenticationService.Text = "https://identity.api.rackspacecloud.com/v2.0";
                    }
                    else
                        txtAuthenticationService.Text = "https://identity.api.rackspacecloud.com/v1.0";
                    break;

                default:
                    txtAuthenticationService.Text = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Unlike the location handler, this fills in an endpoint only for V1 and V2, and it clears
        /// the field for any other version.
        /// </summary>
        protected override void KeyStoneVersionChanged(OpenStackSettings.AuthTypes authType)
        {
            switch (((AccountLocationItem)cmbAccountLocation.SelectedItem).Location)
            {
                case AccountType.Europe:
                    if (authType == OpenStackSettings.AuthTypes.KeystoneV2)
                    {
                        txtAuthenticationService.Text = "https://lon.identity.api.rackspacecloud.com/v2.0";
                    }
                    else if (authType == OpenStackSettings.AuthTypes.KeystoneV1)
                    {
                        txtAuthenticationService.Text = "https://lon.identity.api.rackspacecloud.com/v1.0";
                    }
                    else
                    {
                        txtAuthenticationService.Text = string.Empty;
                    }
                    break;

                case AccountType.US:
                    if (authType == OpenStackSettings.AuthTypes.KeystoneV2)
                    {
                        txtAuthenticationService.Text = "https://identity.api.rackspacecloud.com/v2.0";
                    }
                    else if (authType == OpenStackSettings.AuthTypes.KeystoneV1)
                    {
                        txtAuthenticationService.Text = "https://identity.api.rackspacecloud.com/v1.0";
                    }
                    else
                    {
                        txtAuthenticationService.Text = string.Empty;
                    }
                    break;

                default:
                    txtAuthenticationService.Text = string.Empty;
                    break;
            }

            // The base handler runs after the endpoint text has already been replaced.
            base.KeyStoneVersionChanged(authType);
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates a container here, so components stays null and the
            // check avoids a NullReferenceException.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reapplies localized resources to the inherited controls and adds the location label and
        /// combo. It also makes the endpoint box read-only so that only the handlers change it.
        /// Each SetChildIndex(…, 0) moves a control to the front, so the last one set ends up
        /// frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(RackspaceEditForm));
            lblAccountLocation = new Label();
            cmbAccountLocation = new ComboBox();
            SuspendLayout();

            txtAuthenticationService.ReadOnly = true;
            resources.ApplyResources(txtTenant, "txtTenant");
            resources.ApplyResources(cmbTenantType, "cmbTenantType");
            resources.ApplyResources(chkUseInternalUrls, "chkUseInternalUrls");
            resources.ApplyResources(cmbKeystoneVersion, "cmbKeystoneVersion");
            resources.ApplyResources(cmbProjectType, "cmbProjectType");
            resources.ApplyResources(txtProject, "txtProject");
            resources.ApplyResources(chkUseScope, "chkUseScope");
            resources.ApplyResources(cmbDomainType, "cmbDomainType");
            resources.ApplyResources(txtDomain, "txtDomain");
            resources.ApplyResources(lblKeystoneVersion, "lblKeystoneVersion");
            resources.ApplyResources(llTempURLKey, "llTempURLKey");
            resources.ApplyResources(btnTest, "btnTest");
            resources.ApplyResources(btnCancel, "btnCancel");
            resources.ApplyResources(btnOK, "btnOK");
            resources.ApplyResources(bottomLine, "bottomLine");

            // lblAccountLocation
            resources.ApplyResources(lblAccountLocation, "lblAccountLocation");
            lblAccountLocation.Name = "lblAccountLocation";

            // cmbAccountLocation
            cmbAccountLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAccountLocation.FormattingEnabled = true;
            resources.ApplyResources(cmbAccountLocation, "cmbAccountLocation");
            cmbAccountLocation.Name = "cmbAccountLocation";
            cmbAccountLocation.SelectedIndexChanged += cmbAccountLocation_SelectedIndexChanged;

            // RackspaceEditForm
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lblAccountLocation);
            Controls.Add(cmbAccountLocation);
            Name = "RackspaceEditForm";
            Controls.SetChildIndex(llTempURLKey, 0);
            Controls.SetChildIndex(chkUseScope, 0);
            Controls.SetChildIndex(txtDomain, 0);
            Controls.SetChildIndex(lblKeystoneVersion, 0);
            Controls.SetChildIndex(cmbProjectType, 0);
            Controls.SetChildIndex(cmbKeystoneVersion, 0);
            Controls.SetChildIndex(cmbDomainType, 0);
            Controls.SetChildIndex(txtProject, 0);
            Controls.SetChildIndex(lblApiKey, 0);
            Controls.SetChildIndex(chkUseInternalUrls, 0);
            Controls.SetChildIndex(cmbTenantType, 0);
            Controls.SetChildIndex(txtTenant, 0);
            Controls.SetChildIndex(cmbAccountLocation, 0);
            Controls.SetChildIndex(lblAccountLocation, 0);
            Controls.SetChildIndex(btnTest, 0);
            Controls.SetChildIndex(lblDisplayName, 0);
            Controls.SetChildIndex(lblUserName, 0);
            Controls.SetChildIndex(txtDisplayName, 0);
            Controls.SetChildIndex(txtApiKey, 0);
            Controls.SetChildIndex(txtAuthenticationService, 0);
            Controls.SetChildIndex(txtUserName, 0);
            ResumeLayout(false);
            PerformLayout();
        }

        // This class overrides ToString() to return a string appropriate to
        // the type of account and which the ComboBox will use when it 
        // builds its display list.
        [Obfuscation(Feature = "cw symbol obfuscation for reflection")]
        private class AccountLocationItem
        {
            /// <summary>
            /// The text from location.L() is captured once at construction and returned by
            /// ToString.
            /// </summary>
            readonly private string m_name;
            public readonly AccountType Location;

            // Define constructor that takes type of account as
            // input and uses it to set name.
            public AccountLocationItem(AccountType location)
            {
                Location = location;
                m_name = location.L();
            }

            /// <summary>
            /// Shaped as a Predicate so SetSettings can pass it to List.Find. Two items match when
            /// their Location values are equal.
            /// </summary>
            public bool Match(AccountLocationItem accountLocationItem)
            {
                return Location == accountLocationItem.Location;
            }

            // Override ToString() method to return current value
            // of name, which will be displayed in the ComboBox.
            public override string ToString()
            {
                return m_name;
            }
        }
    }
}
