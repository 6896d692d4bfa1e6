/*
 * Edits one OpenStack connection: SetSettings writes an OpenStackSettings object into the
 * controls, or provider defaults when it gets null, and GetSettings builds a new settings object
 * back from them. The Keystone version combo drives the form. Its change path shows the v2 tenant
 * controls or the v3 scope, domain and project controls, rewrites the version suffix of the
 * authentication endpoint, and recomputes whether OK and the related buttons are enabled. The flag
 * m_authServiceRawMode turns off that endpoint rewrite while SetSettings fills the controls, so
 * loaded or default endpoints keep their text. Version combo indexes map 0, 1 and 2 to Keystone
 * v1.0, v2.0 and v3.0.
 */
using System;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.UI.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    [System.Reflection.Obfuscation()]
    public class OpenStackEditForm : BaseEditForm
    {
        protected enum SwitchState { Off, On };
        /// <summary>
        /// Only used in CheckValidateKeystone, where Off (0) is compared with
        /// cmbProjectType.SelectedIndex. GetSettingsKeystoneV3 maps index 0 of that combo to
        /// KeyTypes.ID.
        /// </summary>
        protected enum ToggleState { Off, On };

        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblAuthenticationService;
        protected System.Windows.Forms.Label lblDisplayName;
        protected System.Windows.Forms.Label lblApiKey;
        protected System.Windows.Forms.Label lblKeystoneVersion;
        /// <summary>
        /// While true, AppendEndpointWithKeystonePath returns at once and leaves the endpoint text
        /// alone. SetSettings raises it before writing the controls and clears it in a finally
        /// after its last refresh, so only changes the user makes to the version rewrite the
        /// endpoint.
        /// </summary>
        bool m_authServiceRawMode = false;
        protected System.Windows.Forms.TextBox txtUserName;
        protected System.Windows.Forms.TextBox txtAuthenticationService;
        protected System.Windows.Forms.TextBox txtApiKey;
        protected System.Windows.Forms.TextBox txtDisplayName;
        protected System.Windows.Forms.TextBox txtTenant;
        protected System.Windows.Forms.ComboBox cmbTenantType;
        protected System.Windows.Forms.CheckBox chkUseInternalUrls;
        protected System.Windows.Forms.ComboBox cmbKeystoneVersion;
        protected System.Windows.Forms.ComboBox cmbProjectType;
        protected System.Windows.Forms.TextBox txtProject;
        protected System.Windows.Forms.CheckBox chkUseScope;
        protected System.Windows.Forms.ComboBox cmbDomainType;
        protected System.Windows.Forms.TextBox txtDomain;
        protected System.Windows.Forms.LinkLabel llTempURLKey;

        /// <summary>
        /// InitializeComponent must run first, because CheckButtonOkEnabled reads the text boxes
        /// and the version combo. With all fields empty the OK button starts disabled.
        /// </summary>
        public OpenStackEditForm()
        {
            InitializeComponent();
            CheckButtonOkEnabled();
        }

        /// <summary>
        /// Builds a new object on every call, so callers get a snapshot of the current control
        /// values. Tenant type is written only for Keystone v2.0 and the domain and project fields
        /// only for v3.0. For v1.0 both keep whatever the new object starts with.
        /// </summary>
        public override ISettings GetSettings()
        {
            OpenStackSettings result = new OpenStackSettings();

            // Cloud types with no branch here keep the plain OpenStackSettings created above.
            if (CloudType == CloudType.OpenStack_Clodo)
            {
                result = new ClodoSettings();
            }
            else if (CloudType == CloudType.OpenStack_HP_Cloud)
            {
                result = new HPCloudSettings();
            }
            else if (CloudType == CloudType.OpenStack_HP_Helion)
            {
                result = new HPHelionSettings();
            }
            else if (CloudType == CloudType.OpenStack_Haylix)
            {
                result = new HaylixSettings();
            }
            else if (CloudType == CloudType.OpenStack_SoftLayer)
            {
                result = new SoftLayerSettings();
            }
            else if (CloudType == CloudType.OpenStack_Cloudwatt)
            {
                result = new CloudWattSettings();
            }
            else if (CloudType == CloudType.OpenStack_Auro)
            {
                result = new AuroSettings();
            }
            else if (CloudType == CloudType.OpenStack_Zetta)
            {
                result = new ZettaSettings();
            }
            else if (CloudType == CloudType.OpenStack_SwiftStack)
            {
                result = new SwiftStackSettings();
            }
            else if (CloudType == CloudType.OpenStack_Selectel)
            {
                result = new SelectelSettings();
            }
            else if (CloudType == CloudType.OpenStack_OVH)
            {
                result = new OVHSettings();
            }
            else if (CloudType ==  CloudType.OpenStack_Datapipecloud)
            {
                result = new CloudASettings();
            }
            
            // Trimmed so stray spaces typed around these values are not saved.
            result.Name = txtDisplayName.Text.Trim();
            result.ApiKey = txtApiKey.Text.Trim();
            result.AuthEndpoint = txtAuthenticationService.Text.Trim();
            result.Tenant = txtTenant.Text.Trim();
            result.UserName = txtUserName.Text.Trim();
            result.AuthType = GetCurrentAuthType();
            result.UseInternalUrls = chkUseInternalUrls.Checked;

            if (result.AuthType == OpenStackSettings.AuthTypes.Keystone_v_2_0)
            {
                // Tenant combo index 0 means NAME and any other index means ID. SetSettings
                // applies the inverse mapping when it loads settings.
                result.TenantType = 
                        cmbTenantType.SelectedIndex == 0 ? 
                            OpenStackSettings.TenantTypes.NAME : 
                            OpenStackSettings.TenantTypes.ID;
            }   
            else if (result.AuthType == OpenStackSettings.AuthTypes.Keystone_v_3_0)
            {
                GetSettingsKeystoneV3(result);
            }

            return result;
        }

        /// <summary>
        /// A null argument sets up a new connection: fields are cleared, the provider default
        /// endpoint and version are filled in, and EditMode is set to false. A non-null argument is
        /// cast to OpenStackSettings, so any other ISettings implementation throws
        /// InvalidCastException.
        /// </summary>
        public override void SetSettings(ISettings settings)
        {
            if (settings != null)
            {
                OpenStackSettings openStackSettings = (OpenStackSettings)settings;
                // Raised before any control is written. Changing the version combo or the project
                // type combo raises its handler, which would otherwise rewrite the endpoint just
                // loaded on the lines below.
                m_authServiceRawMode = true;
                txtDisplayName.Text = openStackSettings.Name;
                txtApiKey.Text = openStackSettings.ApiKey;
                txtAuthenticationService.Text = openStackSettings.AuthEndpoint;

                SetKeyStoneToComboVersion(openStackSettings.AuthType);

                txtUserName.Text = openStackSettings.UserName;
                txtTenant.Text = openStackSettings.Tenant;
                chkUseInternalUrls.Checked = openStackSettings.UseInternalUrls;
                cmbTenantType.SelectedIndex = openStackSettings.TenantType == OpenStackSettings.TenantTypes.ID ? 1 : 0;

                // V3 fields are loaded for every auth type. Controls for the other versions stay
                // hidden, but they hold the stored values if the user switches version.
                SetSettingsKeystoneV3(openStackSettings);

                // Set before the closing refresh below, so that refresh enables the temporary URL
                // key link and the add-new button.
                EditMode = true;
            }
            else
            {
                m_authServiceRawMode = true;
                chkUseInternalUrls.Checked = false;
                txtDisplayName.Text = string.Empty;
                txtUserName.Text = string.Empty;
                txtApiKey.Text = string.Empty;
                txtTenant.Text = string.Empty;
                cmbTenantType.SelectedIndex = 0;

                InitDefaultComboBoxKeystoneV3();

                // Chooses each provider's default endpoint and Keystone version. Where the
                // endpoint is left empty, including the default branch, OK stays disabled until
                // the user types one.
                switch (CloudType)
                {
                    case CloudType.OpenStack_Clodo:
                        {
                            txtAuthenticationService.Text = "https://api.clodo.ru/";
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_1_0);
                        }
                        break;

                    case CloudType.OpenStack_HP_Cloud:
                        {
                            txtAuthenticationService.Text = "https://region-a.geo-1.identity.hpcloudsvc.com:35357/v2.0";
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_2_0);
                        }
                        break;

                    case CloudType.OpenStack_HP_Helion:
                        {

                            txtAuthenticationService.Text = string.Empty;
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_2_0);
                        }
                        break;

                    case CloudType.OpenStack_Haylix:
                        {
                            txtAuthenticationService.Text = "https://api.s.mel.secureinf.net/auth/v0";
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_1_0);
                        }
                        break;
                    case CloudType.OpenStack_Cloudwatt:
                        {
                            txtAuthenticationService.Text = "https://identity.fr1.cloudwatt.com/v2.0";
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_2_0);
                        }
                        break;

                    case CloudType.OpenStack_Auro:
                        {
                            txtAuthenticationService.Text = "https://api.auro.io:5000/v2.0";
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_2_0);
                        }
                        break;

                    case CloudType.OpenStack_Zetta:
                        {
                            txtAuthenticationService.Text = "https://identity.api.zetta.io/v3";
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_3_0);
                        }
                        break;

                    case CloudType.OpenStack_SwiftStack:
                        {
                            txtAuthenticationService.Text = "https://cloud.swiftstack.com/auth/v2.0/";
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_2_0);
                        }
                        break;

                    case CloudType.OpenStack_Selectel:
                        {
                            txtAuthenticationService.Text = "https://auth.selcdn.ru";
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_1_0);
                        }
                        break;

                    case CloudType.OpenStack_OVH:
                        {
                            txtAuthenticationService.Text = "https://auth.cloud.ovh.net/v2.0";
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_2_0);
                        }
                        break;

                    case CloudType.OpenStack_Datapipecloud:
                        {
                            txtAuthenticationService.Text = "https://keystone.ca-ns-1.clouda.ca:8443/v2.0";
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_2_0);
                        }
                        break;

                    // Cloud types without their own case get Keystone v2.0 and an empty endpoint.
                    default:
                        {
                            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(OpenStackSettings.AuthTypes.Keystone_v_2_0);
                            txtAuthenticationService.Text = string.Empty;
                        }
                        break;
                }

                EditMode = false;
            }

            // Calls the version handler directly, because assigning SelectedIndex its current
            // value raises no SelectedIndexChanged. This makes control visibility and the OK state
            // match the loaded values. Raw mode keeps the endpoint as loaded. The finally clears
            // the flag even if the refresh throws, so later user changes to the version still
            // rewrite the endpoint.
            m_authServiceRawMode = true;
            try
            {
                cmbKeystoneVersion_SelectedIndexChanged(null, null);
            }
            finally
            {
                m_authServiceRawMode = false;
            }
        }

        private void CheckButtonOkEnabled()
        {
            // OK needs user name, API key and endpoint to be non-blank after trimming, and the v3
            // scope rule to pass. Display name is not required for OK.
            OkButtonEnabled = !string.IsNullOrEmpty(txtUserName.Text.Trim()) && 
                              !string.IsNullOrEmpty(txtApiKey.Text.Trim()) &&
                              !string.IsNullOrEmpty(txtAuthenticationService.Text.Trim()) &&
                              CheckValidateKeystone();

            // The temporary URL key dialog only opens for a connection loaded through SetSettings.
            llTempURLKey.Enabled = EditMode;

            // Display name is tested untrimmed here, so a name of only spaces still enables
            // add-new.
            bool buttonAddNewEnabled = !string.IsNullOrEmpty(txtDisplayName.Text) && EditMode;
            ButtonAddNewEnabled = buttonAddNewEnabled;
        }
        
        protected void AppendEndpointWithKeystonePath()
        {
            if (m_authServiceRawMode)
                return;

            string strAuthEndpoint = txtAuthenticationService.Text.Trim();
            if (strAuthEndpoint.Length == 0)
                return;

            // Trailing slashes are removed before the EndsWith tests, so "/v2.0/" still matches.
            // The text is written back without them even when nothing else changes.
            strAuthEndpoint = strAuthEndpoint.TrimEnd('/');

            OpenStackSettings.AuthTypes iType = GetCurrentAuthType();

            if (iType == OpenStackSettings.AuthTypes.Keystone_v_2_0)
            {
                if (strAuthEndpoint.EndsWith("/v1.0"))
                {
                    strAuthEndpoint = strAuthEndpoint.Substring(0, strAuthEndpoint.Length - "/v1.0".Length);
                    strAuthEndpoint += "/v2.0";
                }
                else if (strAuthEndpoint.EndsWith("/v3"))
                {
                    strAuthEndpoint = strAuthEndpoint.Substring(0, strAuthEndpoint.Length - "/v3".Length);
                    strAuthEndpoint += "/v2.0";
                }
                else
                {
                    // A suffix is appended only when the endpoint parses as an absolute URI whose
                    // path and query are just "/". Endpoints with another path or a query, and
                    // text that is not an absolute URI, get no suffix.
                    Uri uri;
                    if (Uri.TryCreate(strAuthEndpoint, UriKind.Absolute, out uri) &&
                        uri.PathAndQuery == "/")
                    {
                        strAuthEndpoint += "/v2.0";
                    }
                }
            }
            else if (iType == OpenStackSettings.AuthTypes.Keystone_v_3_0)
            {
                if (strAuthEndpoint.EndsWith("/v1.0"))
                {
                    strAuthEndpoint = strAuthEndpoint.Substring(0, strAuthEndpoint.Length - "/v1.0".Length);
                    strAuthEndpoint += "/v3";
                }
                else if (strAuthEndpoint.EndsWith("/v2.0"))
                {
                    strAuthEndpoint = strAuthEndpoint.Substring(0, strAuthEndpoint.Length - "/v2.0".Length);
                    strAuthEndpoint += "/v3";
                }
                else
                {
                    Uri uri;
                    if (Uri.TryCreate(strAuthEndpoint, UriKind.Absolute, out uri) &&
                        uri.PathAndQuery == "/")
                    {
                        strAuthEndpoint += "/v3";
                    }
                }
            }
            else
            {
                if (strAuthEndpoint.EndsWith("/v2.0/tokens"))
                {
                    strAuthEndpoint = strAuthEndpoint.Substring(0, strAuthEndpoint.Length - "/v2.0/tokens".Length);
                    strAuthEndpoint += "/v1.0";
                }
                else if (strAuthEndpoint.EndsWith("/v3"))
                {
                    strAuthEndpoint = strAuthEndpoint.Substring(0, strAuthEndpoint.Length - "/v3".Length);
                    strAuthEndpoint += "/v1.0";
                }
                else if (strAuthEndpoint.EndsWith("/v2.0"))
                {
                    strAuthEndpoint = strAuthEndpoint.Substring(0, strAuthEndpoint.Length - "/v2.0".Length);
                    strAuthEndpoint += "/v1.0";
                }
                else
                {
                    Uri uri;
                    if (Uri.TryCreate(strAuthEndpoint, UriKind.Absolute, out uri) &&
                        uri.PathAndQuery == "/")
                    {
                        strAuthEndpoint += "/v1.0";
                    }
                }
            }

            txtAuthenticationService.Text = strAuthEndpoint;
        }

        /// <summary>
        /// Shared TextChanged handler for the user name, endpoint, API key, display name, project
        /// and domain boxes.
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            CheckButtonOkEnabled();
        }

        /// <summary>
        /// Fails only for v3.0 with scope checked, project type index 0 (ID), a non-empty project
        /// and an empty domain. Example: scope on, project "p", domain "" gives false. The same
        /// values with domain "d" give true. For v1.0 and v2.0 this always returns true.
        /// </summary>
        bool CheckValidateKeystone()
        {
            bool isValid = true;

            if (GetCurrentAuthType() == OpenStackSettings.AuthTypes.Keystone_v_3_0 &&
                cmbProjectType.SelectedIndex == (int)ToggleState.Off &&
                !string.IsNullOrEmpty(txtProject.Text) &&
                string.IsNullOrEmpty(txtDomain.Text)
                && chkUseScope.Checked)
            {
                isValid = false;
            }

            return isValid;
        }

        void SetVisibleKeystoneV2(bool visible)
        {
            cmbTenantType.Visible = visible;
            txtTenant.Visible = visible;
        }

        /// <summary>
        /// The scope checkbox and the domain controls follow the argument. The project controls are
        /// shown only when the argument is true and scope is checked.
        /// </summary>
        void SetVisibleKeystoneV3(bool visible)
        {
            chkUseScope.Visible = visible;
            cmbDomainType.Visible = visible;
            txtDomain.Visible = visible;

            if (!chkUseScope.Checked && visible)
                visible = false;
            
            SetVisibleProjectAttribute(visible);
        }

        void SetVisibleProjectAttribute(bool visible)
        {
            cmbProjectType.Visible = visible;
            txtProject.Visible = visible;
        }

        /// <summary>
        /// Returns v2.0 → 1, v3.0 → 2 and anything else → 0. This is the inverse of GetAuthType and
        /// must match the order of the three items in cmbKeystoneVersion. A larger index would
        /// throw when assigned.
        /// </summary>
        int GetIndexAuthType(OpenStackSettings.AuthTypes authType)
        {
            int retValue = 0;

            if (authType == OpenStackSettings.AuthTypes.Keystone_v_2_0)
            {
                retValue = 1;
            }
            else if (authType == OpenStackSettings.AuthTypes.Keystone_v_3_0)
            {
                retValue = 2;
            }

            return retValue;
        }

        /// <summary>
        /// Project controls follow the scope checkbox directly, and the OK state is recomputed
        /// because the v3 rule depends on scope.
        /// </summary>
        private void chkUseScope_CheckedChanged(object sender, EventArgs e)
        {
            SetVisibleProjectAttribute(chkUseScope.Checked);

            CheckButtonOkEnabled();
        }
        
        /// <summary>
        /// Index 1 gives v2.0 and index 2 gives v3.0. Any other value, including -1 when nothing is
        /// selected, gives v1.0.
        /// </summary>
        OpenStackSettings.AuthTypes GetAuthType(int selectIndex)
        {
            OpenStackSettings.AuthTypes authType = OpenStackSettings.AuthTypes.Keystone_v_1_0;

            if (selectIndex == 1)
            {
                authType = OpenStackSettings.AuthTypes.Keystone_v_2_0;
            }
            else if (selectIndex == 2)
            {
                authType = OpenStackSettings.AuthTypes.Keystone_v_3_0;
            }

            return authType;
        }

        protected void SetKeyStoneToComboVersion(OpenStackSettings.AuthTypes authType)
        {
            cmbKeystoneVersion.SelectedIndex = GetIndexAuthType(authType);
        }

        protected OpenStackSettings.AuthTypes GetCurrentAuthType()
        {
            return GetAuthType(cmbKeystoneVersion.SelectedIndex);
        }
        
        /// <summary>
        /// SetSettings also calls this with null arguments, which it does not use.
        /// </summary>
        protected void cmbKeystoneVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            KeyStoneVersionChanged(GetAuthType(cmbKeystoneVersion.SelectedIndex));
        }

        /// <summary>
        /// Reruns the whole version refresh, which recomputes the OK state. In raw mode that
        /// refresh leaves the endpoint unchanged.
        /// </summary>
        protected void cmbProjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            KeyStoneVersionChanged(GetAuthType(cmbKeystoneVersion.SelectedIndex));
            CheckButtonOkEnabled();
        }

        /// <summary>
        /// Applies visibility first, then the endpoint rewrite, then the OK check. V1.0 hides both
        /// the v2 and v3 groups, while the internal URL checkbox is shown for every version.
        /// </summary>
        protected virtual void KeyStoneVersionChanged(OpenStackSettings.AuthTypes authType)
        {
            bool v3 = false;
            bool v2 = false;

            if (authType == OpenStackSettings.AuthTypes.Keystone_v_3_0)
            {
                v3 = true;
                v2 = false;
            }
            else if (authType == OpenStackSettings.AuthTypes.Keystone_v_2_0)
            {
                v3 = false;
                v2 = true;
            }
            else
            {
                v3 = false;
                v2 = false;
            }

            SetVisibleKeystoneV3(v3);
            SetVisibleKeystoneV2(v2);
            chkUseInternalUrls.Visible = true;

            AppendEndpointWithKeystonePath();
            CheckButtonOkEnabled();
        }

        protected void SetSettingsKeystoneV3(OpenStackSettings settings)
        {
            // KeyTypes.NAME maps to index 1 and any other value to index 0. GetSettingsKeystoneV3
            // reads the combos back the same way.
            cmbDomainType.SelectedIndex = settings.DomainType == OpenStackSettings.KeyTypes.NAME ? 1 : 0;
            cmbProjectType.SelectedIndex = settings.ProjectType == OpenStackSettings.KeyTypes.NAME ? 1 : 0;
            txtDomain.Text = settings.Domain;
            txtProject.Text = settings.Project;
            // Changing the checkbox raises chkUseScope_CheckedChanged, which sets project
            // visibility from the checkbox alone. The closing refresh in SetSettings then applies
            // the version-based visibility again.
            chkUseScope.Checked = settings.UseScope;
        }

        /// <summary>
        /// Index 0 maps to ID and any other index to NAME. Domain and project text are stored
        /// untrimmed.
        /// </summary>
        protected void GetSettingsKeystoneV3(OpenStackSettings settings)
        {
            settings.ProjectType = cmbProjectType.SelectedIndex == 0 ? 
                OpenStackSettings.KeyTypes.ID : OpenStackSettings.KeyTypes.NAME;

            settings.DomainType = cmbDomainType.SelectedIndex == 0 ? 
                OpenStackSettings.KeyTypes.ID : OpenStackSettings.KeyTypes.NAME;

            settings.Domain = txtDomain.Text;
            settings.Project = txtProject.Text;
            settings.UseScope = chkUseScope.Checked;
            settings.UseInternalUrls = chkUseInternalUrls.Checked;
        }

        protected void InitDefaultComboBoxKeystoneV3()
        {
            // Index 0 selects ID for both domain and project.
            cmbDomainType.SelectedIndex = 0;
            cmbProjectType.SelectedIndex = 0;
        }

        private void llTempURLKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Uses the values currently in the controls, including unsaved edits, not the settings
            // originally passed to SetSettings.
            var settings = (OpenStackSettings) GetSettings();
            // The cast throws InvalidCastException if the factory returns a connection of another
            // type.
            var conn = (ContainerRegionProvider) ConnectionFactory.Create(settings);

            // The using block disposes the dialog after its modal ShowDialog returns.
            using (var form = new EditTemporaryURLKey())
            {
                form.InitConnector(conn);
                form.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when present, then lets the base form
            // dispose its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It fills the item lists of the four combos, which must exist before any
        /// SelectedIndex is assigned or the assignment throws ArgumentOutOfRangeException. It also
        /// wires the TextChanged, SelectedIndexChanged, CheckedChanged and LinkClicked handlers, so
        /// programmatic changes made later raise them too. Text, positions and combo items come
        /// from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenStackEditForm));
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtAuthenticationService = new System.Windows.Forms.TextBox();
            this.lblAuthenticationService = new System.Windows.Forms.Label();
            this.txtApiKey = new System.Windows.Forms.TextBox();
            this.lblApiKey = new System.Windows.Forms.Label();
            this.txtDisplayName = new System.Windows.Forms.TextBox();
            this.lblDisplayName = new System.Windows.Forms.Label();
            this.txtTenant = new System.Windows.Forms.TextBox();
            this.cmbTenantType = new System.Windows.Forms.ComboBox();
            this.chkUseInternalUrls = new System.Windows.Forms.CheckBox();
            this.lblKeystoneVersion = new System.Windows.Forms.Label();
            this.cmbKeystoneVersion = new System.Windows.Forms.ComboBox();
            this.cmbProjectType = new System.Windows.Forms.ComboBox();
            this.txtProject = new System.Windows.Forms.TextBox();
            this.chkUseScope = new System.Windows.Forms.CheckBox();
            this.cmbDomainType = new System.Windows.Forms.ComboBox();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.llTempURLKey = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lineTop
            // 
            resources.ApplyResources(this.lineTop, "lineTop");
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, "bottomLine");
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // txtAuthenticationService
            // 
            resources.ApplyResources(this.txtAuthenticationService, "txtAuthenticationService");
            this.txtAuthenticationService.Name = "txtAuthenticationService";
            this.txtAuthenticationService.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // lblAuthenticationService
            // 
            resources.ApplyResources(this.lblAuthenticationService, "lblAuthenticationService");
            this.lblAuthenticationService.Name = "lblAuthenticationService";
            // 
            // txtApiKey
            // 
            resources.ApplyResources(this.txtApiKey, "txtApiKey");
            this.txtApiKey.Name = "txtApiKey";
            this.txtApiKey.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // lblApiKey
            // 
            resources.ApplyResources(this.lblApiKey, "lblApiKey");
            this.lblApiKey.Name = "lblApiKey";
            // 
            // txtDisplayName
            // 
            resources.ApplyResources(this.txtDisplayName, "txtDisplayName");
            this.txtDisplayName.Name = "txtDisplayName";
            this.txtDisplayName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // lblDisplayName
            // 
            resources.ApplyResources(this.lblDisplayName, "lblDisplayName");
            this.lblDisplayName.Name = "lblDisplayName";
            // 
            // txtTenant
            // 
            resources.ApplyResources(this.txtTenant, "txtTenant");
            this.txtTenant.Name = "txtTenant";
            // 
            // cmbTenantType
            // 
            this.cmbTenantType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTenantType.FormattingEnabled = true;
            this.cmbTenantType.Items.AddRange(new object[] {
            resources.GetString("cmbTenantType.Items"),
            resources.GetString("cmbTenantType.Items1")});
            resources.ApplyResources(this.cmbTenantType, "cmbTenantType");
            this.cmbTenantType.Name = "cmbTenantType";
            // 
            // chkUseInternalUrls
            // 
            resources.ApplyResources(this.chkUseInternalUrls, "chkUseInternalUrls");
            this.chkUseInternalUrls.Name = "chkUseInternalUrls";
            this.chkUseInternalUrls.UseVisualStyleBackColor = true;
            // 
            // lblKeystoneVersion
            // 
            resources.ApplyResources(this.lblKeystoneVersion, "lblKeystoneVersion");
            this.lblKeystoneVersion.Name = "lblKeystoneVersion";
            // 
            // cmbKeystoneVersion
            // 
            this.cmbKeystoneVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKeystoneVersion.FormattingEnabled = true;
            this.cmbKeystoneVersion.Items.AddRange(new object[] {
            resources.GetString("cmbKeystoneVersion.Items"),
            resources.GetString("cmbKeystoneVersion.Items1"),
            resources.GetString("cmbKeystoneVersion.Items2")});
            resources.ApplyResources(this.cmbKeystoneVersion, "cmbKeystoneVersion");
            this.cmbKeystoneVersion.Name = "cmbKeystoneVersion";
            this.cmbKeystoneVersion.SelectedIndexChanged += new System.EventHandler(this.cmbKeystoneVersion_SelectedIndexChanged);
            // 
            // cmbProjectType
            // 
            this.cmbProjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProjectType.FormattingEnabled = true;
            this.cmbProjectType.Items.AddRange(new object[] {
            resources.GetString("cmbProjectType.Items"),
            resources.GetString("cmbProjectType.Items1")});
            resources.ApplyResources(this.cmbProjectType, "cmbProjectType");
            this.cmbProjectType.Name = "cmbProjectType";
            this.cmbProjectType.SelectedIndexChanged += new System.EventHandler(this.cmbProjectType_SelectedIndexChanged);
            // 
            // txtProject
            // 
            resources.ApplyResources(this.txtProject, "txtProject");
            this.txtProject.Name = "txtProject";
            this.txtProject.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // chkUseScope
            // 
            resources.ApplyResources(this.chkUseScope, "chkUseScope");
            this.chkUseScope.Name = "chkUseScope";
            this.chkUseScope.UseVisualStyleBackColor = true;
            this.chkUseScope.CheckedChanged += new System.EventHandler(this.chkUseScope_CheckedChanged);
            // 
            // cmbDomainType
            // 
            this.cmbDomainType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDomainType.FormattingEnabled = true;
            this.cmbDomainType.Items.AddRange(new object[] {
            resources.GetString("cmbDomainType.Items"),
            resources.GetString("cmbDomainType.Items1")});
            resources.ApplyResources(this.cmbDomainType, "cmbDomainType");
            this.cmbDomainType.Name = "cmbDomainType";
            // 
            // txtDomain
            // 
            resources.ApplyResources(this.txtDomain, "txtDomain");
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // llTempURLKey
            // 
            resources.ApplyResources(this.llTempURLKey, "llTempURLKey");
            this.llTempURLKey.Name = "llTempURLKey";
            this.llTempURLKey.TabStop = true;
            this.llTempURLKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llTempURLKey_LinkClicked);
            // 
            // OpenStackEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.llTempURLKey);
            this.Controls.Add(this.txtTenant);
            this.Controls.Add(this.cmbTenantType);
            this.Controls.Add(this.txtProject);
            this.Controls.Add(this.cmbDomainType);
            this.Controls.Add(this.cmbKeystoneVersion);
            this.Controls.Add(this.cmbProjectType);
            this.Controls.Add(this.lblKeystoneVersion);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.chkUseScope);
            this.Controls.Add(this.chkUseInternalUrls);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtAuthenticationService);
            this.Controls.Add(this.lblAuthenticationService);
            this.Controls.Add(this.txtApiKey);
            this.Controls.Add(this.lblApiKey);
            this.Controls.Add(this.txtDisplayName);
            this.Controls.Add(this.lblDisplayName);
            this.Name = "OpenStackEditForm";
            this.Controls.SetChildIndex(this.lblDisplayName, 0);
            this.Controls.SetChildIndex(this.txtDisplayName, 0);
            this.Controls.SetChildIndex(this.lblApiKey, 0);
            this.Controls.SetChildIndex(this.txtApiKey, 0);
            this.Controls.SetChildIndex(this.lblAuthenticationService, 0);
            this.Controls.SetChildIndex(this.txtAuthenticationService, 0);
            this.Controls.SetChildIndex(this.lblUserName, 0);
            this.Controls.SetChildIndex(this.txtUserName, 0);
            this.Controls.SetChildIndex(this.chkUseInternalUrls, 0);
            this.Controls.SetChildIndex(this.chkUseScope, 0);
            this.Controls.SetChildIndex(this.txtDomain, 0);
            this.Controls.SetChildIndex(this.lblKeystoneVersion, 0);
            this.Controls.SetChildIndex(this.cmbProjectType, 0);
            this.Controls.SetChildIndex(this.cmbKeystoneVersion, 0);
            this.Controls.SetChildIndex(this.cmbDomainType, 0);
            this.Controls.SetChildIndex(this.txtProject, 0);
            this.Controls.SetChildIndex(this.cmbTenantType, 0);
            this.Controls.SetChildIndex(this.txtTenant, 0);
            this.Controls.SetChildIndex(this.btnTest, 0);
            this.Controls.SetChildIndex(this.lineTop, 0);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.Controls.SetChildIndex(this.llTempURLKey, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
