/*
 * Edit form for S3-style storage accounts: it moves values between its text boxes and check boxes
 * and an S3SettingsBase subclass chosen by the current cloud type. The cloud type decides two
 * things. SetCloudType turns SSL on and pre-fills the service point with a default for that type,
 * and GetSettings picks which concrete settings class to create. SetSettings either loads an
 * existing account and sets EditMode, or clears the fields and reapplies the type's defaults for a
 * new account. Edits to the name, access key and secret key boxes re-run TextChanged, which
 * enables or disables the test and OK buttons.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm {
    public class StorageAccountForm : BaseEditForm {
        /// <summary>
        /// No control shows this value. SetSettings copies it from the loaded account and
        /// GetSettings writes it back, so editing an account keeps its request style. A new form
        /// starts with the enum's default value.
        /// </summary>
        private Base.HttpUtil.RequestStyle _requestStyle;

        private IContainer components = null;
        /// <summary>
        /// These controls are protected so that derived forms, such as HGSTEditForm, can move,
        /// resize or relabel them after InitializeComponent.
        /// </summary>
        protected Label ServicePointLabel;
        protected TextBox ServicePointTextBox;
        protected TextBox AccessKeyTextBox;
        protected Label AccessKeyLabel;
        protected TextBox SecretKeyTextBox;
        protected Label SecretKeyLabel;
        protected CheckBox UseSslCheckBox;
        protected CheckBox MultipartCheckBox;
        protected Label NameLabel;
        protected TextBox NameTextBox;

        public override CloudType GetCloudType() {
            return _cloudType;
        }

        /// <summary>
        /// The service point text is overwritten, so an address the user typed is lost when this
        /// runs. Types without a case here, such as S3, Hitachi or HGST, leave the box unchanged.
        /// CenturyLink clears it, and DDN and S3Compatible read the same string-table entry.
        /// </summary>
        public override void SetCloudType(CloudType value) {
            _cloudType = value;

            // SSL is turned on for every type, including those that get no service point default.
            UseSslCheckBox.Checked = true;

            switch (_cloudType) {
                case CloudType.Scality:
                    ServicePointTextBox.Text = StringTable.CachedString179();
                    break;

                case CloudType.Dunkel:
                    ServicePointTextBox.Text = StringTable.CachedString180();
                    break;

                case CloudType.Tiscali:
                    ServicePointTextBox.Text = StringTable.CachedString181();
                    break;

                case CloudType.HostEurope:
                    ServicePointTextBox.Text = StringTable.CachedString182();
                    break;

                case CloudType.Seeweb:
                    ServicePointTextBox.Text = StringTable.CachedString183();
                    break;

                case CloudType.Connectria:
                    ServicePointTextBox.Text = StringTable.CachedString184();
                    break;

                case CloudType.Mezeo:
                    ServicePointTextBox.Text = StringTable.CachedString185();
                    break;

                case CloudType.Walrus:
                    ServicePointTextBox.Text = StringTable.CachedString186();
                    break;

                case CloudType.Greenqloud:
                    ServicePointTextBox.Text = StringTable.CachedString187();
                    break;

                case CloudType.DreamObjects:
                    ServicePointTextBox.Text = StringTable.CachedString188();
                    break;

                case CloudType.Cloudian:
                    ServicePointTextBox.Text = StringTable.CachedString189();
                    break;

                case CloudType.Constant:
                    ServicePointTextBox.Text = StringTable.CachedString190();
                    break;

                case CloudType.EasyStorage:
                    ServicePointTextBox.Text = StringTable.CachedString191();
                    break;

                case CloudType.Aruba:
                    ServicePointTextBox.Text = StringTable.CachedString192();
                    break;

                case CloudType.HavenCo:
                    ServicePointTextBox.Text = StringTable.CachedString193();
                    break;

                case CloudType.ThinkOn:
                    ServicePointTextBox.Text = StringTable.CachedString194();
                    break;

                case CloudType.IDCFrontier:
                    ServicePointTextBox.Text = StringTable.CachedString195();
                    break;

                case CloudType.DinCloud:
                    ServicePointTextBox.Text = StringTable.CachedString196();
                    break;

                case CloudType.Exoscale:
                    ServicePointTextBox.Text = StringTable.CachedString197();
                    break;

                case CloudType.NiftyCloud:
                    ServicePointTextBox.Text = StringTable.CachedString198();
                    break;

                case CloudType.DDN:
                    ServicePointTextBox.Text = StringTable.CachedString45();
                    break;

                case CloudType.Mandic:
                    ServicePointTextBox.Text = StringTable.CachedString199();
                    break;

                case CloudType.Numergy:
                    ServicePointTextBox.Text = StringTable.CachedString200();
                    break;

                case CloudType.NetApp:
                    ServicePointTextBox.Text = StringTable.CachedString201();
                    break;

                case CloudType.VMwareVCloudAir:
                    ServicePointTextBox.Text = StringTable.CachedString202();
                    break;

                case CloudType.Verizon:
                    ServicePointTextBox.Text = StringTable.CachedString203();
                    break;

                case CloudType.Akaza:
                    ServicePointTextBox.Text = StringTable.CachedString204();
                    break;

                case CloudType.CenturyLink:
                    ServicePointTextBox.Text = string.Empty;
                    break;

                case CloudType.Cisco:
                    ServicePointTextBox.Text = StringTable.CachedString205();
                    break;

                case CloudType.Leonovus:
                    ServicePointTextBox.Text = StringTable.CachedString206();
                    break;

                case CloudType.SwiftStackKeyStone:
                    ServicePointTextBox.Text = StringTable.CachedString207();
                    break;

                case CloudType.Zettagrid:
                    ServicePointTextBox.Text = StringTable.CachedString208();
                    break;

                case CloudType.S3Compatible:
                    ServicePointTextBox.Text = StringTable.CachedString45();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// TextChanged runs once after the controls exist, so the buttons start in the right state
        /// for empty fields. With no name and no keys, both OK and Test begin disabled.
        /// </summary>
        public StorageAccountForm() {
            InitializeComponent();
            TextChanged();
        }

        /// <summary>
        /// First creates the settings class for the current cloud type, then copies the trimmed
        /// texts, both check boxes and the stored request style into it. For example, " key " in
        /// the access key box is saved as "key". The list of types differs from SetCloudType: S3,
        /// S3China, Hitachi, QNAP, Caringo, HGST and CloudIt get a settings class here but no
        /// service point default there.
        /// </summary>
        public override ISettings GetSettings() {
            S3SettingsBase settings;

            switch (GetCloudType()) {
                case CloudType.S3:
                    settings = new S3Settings();
                    break;
                case CloudType.S3China:
                    settings = new S3ChineseSettings();
                    break;
                case CloudType.Scality:
                    settings = new ScalitySettings();
                    break;
                case CloudType.Dunkel:
                    settings = new DunkelSettings();
                    break;
                case CloudType.Tiscali:
                    settings = new TiscaliSettings();
                    break;
                case CloudType.HostEurope:
                    settings = new HostEuropeSettings();
                    break;
                case CloudType.Seeweb:
                    settings = new SeewebSettings();
                    break;
                case CloudType.Connectria:
                    settings = new ConnectriaSettings();
                    break;
                case CloudType.Mezeo:
                    settings = new MezeoSettings();
                    break;
                case CloudType.Walrus:
                    settings = new WalrusSettings();
                    break;
                case CloudType.Greenqloud:
                    settings = new GreenQloudSettings();
                    break;
                case CloudType.Cloudian:
                    settings = new CloudianSettings();
                    break;
                case CloudType.Hitachi:
                    settings = new HitachiSettings();
                    break;
                case CloudType.Constant:
                    settings = new ConstantSettings();
                    break;
                case CloudType.DreamObjects:
                    settings = new DreamObjectsSettings();
                    break;
                case CloudType.EasyStorage:
                    settings = new EasyStorageSettings();
                    break;
                case CloudType.Aruba:
                    settings = new ArubaSettings();
                    break;
                case CloudType.HavenCo:
                    settings = new HavenCoSettings();
                    break;
                case CloudType.ThinkOn:
                    settings = new ThinkOnSettings();
                    break;
                case CloudType.IDCFrontier:
                    settings = new IDCFrontierSettings();
                    break;
                case CloudType.QNAP:
                    settings = new QNAPSettings();
                    break;
                case CloudType.DDN:
                    settings = new DDNSettings();
                    break;
                case CloudType.Caringo:
                    settings = new CaringoSettings();
                    break;
                case CloudType.DinCloud:
                    settings = new DinCloudSettings();
                    break;
                case CloudType.Exoscale:
                    settings = new ExoscaleSettings();
                    break;
                case CloudType.NiftyCloud:
                    settings = new NiftyCloudSettings();
                    break;
                case CloudType.Numergy:
                    settings = new NumergySettings();
                    break;
                case CloudType.NetApp:
                    settings = new NetAppSettings();
                    break;
                case CloudType.VMwareVCloudAir:
                    settings = new VMwareVCloudAirSettings();
                    break;
                case CloudType.Verizon:
                    settings = new VerizonSettings();
                    break;
                case CloudType.Akaza:
                    settings = new AkazaSettings();
                    break;
                case CloudType.CenturyLink:
                    settings = new CenturyLinkSettings();
                    break;
                case CloudType.Cisco:
                    settings = new CiscoSettings();
                    break;
                case CloudType.Leonovus:
                    settings = new LeoNovusS3Settings();
                    break;
                case CloudType.SwiftStackKeyStone:
                    settings = new SwiftStackS3Settings();
                    break;
                case CloudType.Zettagrid:
                    settings = new ZettagridSettings();
                    break;
                case CloudType.HGST:
                    settings = new HGSTSettings();
                    break;
                case CloudType.Mandic:
                    settings = new MandicSettings();
                    break;
                case CloudType.S3Compatible:
                    settings = new S3CompatibleSettings();
                    break;
                case CloudType.CloudIt:
                    settings = new CloudItSettings();
                    break;
                default:
                    // Any cloud type not listed above ends in an Exception with a string-table
                    // message, so a listed type must be set before saving.
                    throw new Exception(StringTable.CachedString209());
            }

            settings.AWSKey = AccessKeyTextBox.Text.Trim();
            settings.AWSSecret = SecretKeyTextBox.Text.Trim();

            settings.Name = NameTextBox.Text.Trim();

            settings.UseSSL = UseSslCheckBox.Checked;
            // Saved as one trimmed string. Validation of the address happens only through the OK
            // button state in TextChanged.
            settings.ServicePoint = ServicePointTextBox.Text.Trim();
            settings.IsMultipartSupported = MultipartCheckBox.Checked;

            settings.RequestStyle = _requestStyle;

            return settings;
        }

        /// <summary>
        /// A non-null value must be an S3SettingsBase, or the cast throws. Its fields fill the
        /// controls, and EditMode is set to true. Null means a new account: the text fields are
        /// cleared, multipart is checked, and SSL and the service point come from SetCloudType, not
        /// from values cleared here.
        /// </summary>
        public override void SetSettings(ISettings settings) {
            if (settings != null) {
                var accountSetting = (S3SettingsBase)settings;
                NameTextBox.Text = accountSetting.Name;
                AccessKeyTextBox.Text = accountSetting.AWSKey;
                SecretKeyTextBox.Text = accountSetting.AWSSecret;
                UseSslCheckBox.Checked = accountSetting.UseSSL;
                ServicePointTextBox.Text = accountSetting.ServicePoint;
                MultipartCheckBox.Checked = accountSetting.IsMultipartSupported;
                _requestStyle = accountSetting.RequestStyle;
                // Each Text assignment above that changes a wired box raises its TextChanged
                // event, so the buttons are re-checked as the values load.
                EditMode = true;
            } else {
                NameTextBox.Text = string.Empty;
                AccessKeyTextBox.Text = string.Empty;
                SecretKeyTextBox.Text = string.Empty;
                MultipartCheckBox.Checked = true;
                // Reapplies the defaults of the type already stored in _cloudType, so the cloud
                // type should be set before a null SetSettings.
                SetCloudType(_cloudType);
                EditMode = false;
            }

        }

        /// <summary>
        /// Test needs both keys non-empty. OK needs a non-empty name and a service point that
        /// IsValidCustomURL accepts. For example, name "x", empty keys and an accepted address
        /// enable OK but not Test. The checks read the raw text, so a box holding only spaces
        /// counts as filled, even though GetSettings trims it to an empty string.
        /// </summary>
        private void TextChanged() {
            btnTest.Enabled = (!string.IsNullOrEmpty(AccessKeyTextBox.Text) &&
                !string.IsNullOrEmpty(SecretKeyTextBox.Text));
            bool validURL = !string.IsNullOrEmpty(NameTextBox.Text) && IsValidCustomURL(ServicePointTextBox.Text);
            OkButtonEnabled = validURL;
        }

        /// <summary>
        /// Event-handler form of the check. InitializeComponent attaches it to the name, access key
        /// and secret key boxes only.
        /// </summary>
        private void TextChanged(object sender, EventArgs e) {
            TextChanged();
        }

        /// <summary>
        /// Disposes the component container only when disposing is true and the container exists,
        /// then always passes on to the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the shared account controls and applies their layout and text from the form's
        /// resources, using string-table entries as the resource keys. Each SetChildIndex(…, 0)
        /// call moves that control to the front, so the last one called, MultipartCheckBox, ends up
        /// on top of the z-order. Derived forms change these controls only after this method
        /// returns, as HGSTEditForm does in its own constructor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StorageAccountForm));
            this.NameLabel = new System.Windows.Forms.Label();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.AccessKeyTextBox = new System.Windows.Forms.TextBox();
            this.AccessKeyLabel = new System.Windows.Forms.Label();
            this.SecretKeyTextBox = new System.Windows.Forms.TextBox();
            this.SecretKeyLabel = new System.Windows.Forms.Label();
            this.UseSslCheckBox = new System.Windows.Forms.CheckBox();
            this.ServicePointTextBox = new System.Windows.Forms.TextBox();
            this.ServicePointLabel = new System.Windows.Forms.Label();
            this.MultipartCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // panelFooter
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
            // NameLabel
            // 
            resources.ApplyResources(this.NameLabel, StringTable.CachedString210());
            this.NameLabel.Name = StringTable.CachedString210();
            // 
            // NameTextBox
            // 
            resources.ApplyResources(this.NameTextBox, StringTable.CachedString177());
            this.NameTextBox.Name = StringTable.CachedString177();
            this.NameTextBox.TextChanged += new System.EventHandler(this.TextChanged);
            // 
            // AccessKeyTextBox
            // 
            resources.ApplyResources(this.AccessKeyTextBox, StringTable.CachedString211());
            this.AccessKeyTextBox.Name = StringTable.CachedString211();
            this.AccessKeyTextBox.TextChanged += new System.EventHandler(this.TextChanged);
            // 
            // AccessKeyLabel
            // 
            resources.ApplyResources(this.AccessKeyLabel, StringTable.CachedString212());
            this.AccessKeyLabel.Name = StringTable.CachedString212();
            // 
            // SecretKeyTextBox
            // 
            resources.ApplyResources(this.SecretKeyTextBox, StringTable.CachedString213());
            this.SecretKeyTextBox.Name = StringTable.CachedString213();
            this.SecretKeyTextBox.TextChanged += new System.EventHandler(this.TextChanged);
            // 
            // SecretKeyLabel
            // 
            resources.ApplyResources(this.SecretKeyLabel, StringTable.CachedString214());
            this.SecretKeyLabel.Name = StringTable.CachedString214();
            // 
            // UseSslCheckBox
            // 
            resources.ApplyResources(this.UseSslCheckBox, StringTable.CachedString215());
            this.UseSslCheckBox.Name = StringTable.CachedString215();
            this.UseSslCheckBox.UseVisualStyleBackColor = true;
            // 
            // ServicePointTextBox
            // 
            resources.ApplyResources(this.ServicePointTextBox, StringTable.CachedString216());
            this.ServicePointTextBox.Name = StringTable.CachedString216();
            // 
            // ServicePointLabel
            // 
            resources.ApplyResources(this.ServicePointLabel, StringTable.CachedString217());
            this.ServicePointLabel.Name = StringTable.CachedString217();
            // 
            // MultipartCheckBox
            // 
            resources.ApplyResources(this.MultipartCheckBox, StringTable.CachedString218());
            this.MultipartCheckBox.Name = StringTable.CachedString218();
            this.MultipartCheckBox.UseVisualStyleBackColor = true;
            // 
            // StorageAccountForm
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MultipartCheckBox);
            this.Controls.Add(this.ServicePointTextBox);
            this.Controls.Add(this.ServicePointLabel);
            this.Controls.Add(this.UseSslCheckBox);
            this.Controls.Add(this.SecretKeyTextBox);
            this.Controls.Add(this.SecretKeyLabel);
            this.Controls.Add(this.AccessKeyTextBox);
            this.Controls.Add(this.AccessKeyLabel);
            this.Controls.Add(this.NameTextBox);
            this.Controls.Add(this.NameLabel);
            this.Name = StringTable.CachedString219();
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.NameLabel, 0);
            this.Controls.SetChildIndex(this.NameTextBox, 0);
            this.Controls.SetChildIndex(this.AccessKeyLabel, 0);
            this.Controls.SetChildIndex(this.AccessKeyTextBox, 0);
            this.Controls.SetChildIndex(this.SecretKeyLabel, 0);
            this.Controls.SetChildIndex(this.SecretKeyTextBox, 0);
            this.Controls.SetChildIndex(this.UseSslCheckBox, 0);
            this.Controls.SetChildIndex(this.pictureLogo, 0);
            this.Controls.SetChildIndex(this.ServicePointLabel, 0);
            this.Controls.SetChildIndex(this.ServicePointTextBox, 0);
            this.Controls.SetChildIndex(this.MultipartCheckBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
