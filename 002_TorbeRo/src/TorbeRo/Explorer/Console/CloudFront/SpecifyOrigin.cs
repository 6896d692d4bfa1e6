/*
 * Lets the user choose a CloudFront distribution origin, either an S3 bucket from a combo box or a
 * custom DNS name with HTTP/HTTPS ports and a protocol policy, and builds a DistributionOrigin
 * from those choices. Init fills the bucket list from the root folder. Each bucket selection then
 * calls InitPrivateContent, which loads or creates origin access identities for the embedded
 * PrivateContent control. SwitchOrigin is the one place that shows, hides and enables controls for
 * the two modes, and DeliveryMethod overrides it for the Double type. Edits raise Changed so a
 * host can revalidate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Controls;
using BucketListItem = TorbeRo.Explorer.Console.Wizard.Distribution.Origin.BucketListItem;
using TorbeRo.S3Client.CloudFront;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Controls;
using TorbeRo.Shared.Dialogs;
using OriginProtocolPolicy = TorbeRo.S3Client.CloudFront.OriginProtocolPolicy;

namespace TorbeRo.Explorer.Console.CloudFront
{
    /// <summary>
    /// Interface for creating origion domain
    /// </summary>
    [Obfuscation]
    public class SpecifyOrigin : UserControl
    {
        /// <summary>
        /// Stored by Init and read again by cmbBucket_SelectedIndexChanged, so Init must run before
        /// the user picks a bucket.
        /// </summary>
        Bucket m_rootFolder;
        /// <summary>
        /// Starts at default(BorderStyle2), so assigning the default to DeliveryMethod on a fresh
        /// control changes nothing.
        /// </summary>
        BorderStyle2 m_type;
        /// <summary>
        /// Only gates whether SwitchOrigin toggles privateContent's visibility; setting it does not
        /// show or hide anything by itself.
        /// </summary>
        bool m_isShowPrivateContent;
        /// <summary>
        /// Raised through OnChanged when the custom DNS text changes, when a mode radio changes,
        /// when a bucket is selected, or when OriginName is assigned.
        /// </summary>
        public event EventHandler Changed;

        private IContainer components;
        private NoteControl noteOriginProtocolPolicy;
        private Panel panelProtocolPolicy;
        private RadioButton rbMatchViewer;
        private RadioButton rbHttpOnly;
        private Label lblOriginProtocolPolicy;
        private Label lblHttpsPort;
        private TextBox txtHttpsPort;
        private Label lblHttpPort;
        private TextBox txtHttpPort;
        private TextBox txtNonS3;
        private Label lblExample;
        private ComboBox cmbBucket;
        private Label lblBucket;
        private RadioButton rbNonS3;
        private RadioButton rbBucket;
        private PrivateContent privateContent;

        /// <summary>
        /// Write-only. The body runs only when the value differs from the stored one, so setting
        /// the same value twice does no layout work.
        /// </summary>
        public BorderStyle2 DeliveryMethod
        {
            set
            {
                if (m_type != value)
                {
                    m_type = value;
                    // rbNonS3 stays usable only for the default type and Double, and any other
                    // type forces bucket mode.
                    bool bTypeForWebOrCust = value == default(BorderStyle2) || value == BorderStyle2.Double;
                    rbNonS3.Enabled = bTypeForWebOrCust;
                    if (!bTypeForWebOrCust && rbNonS3.Checked)
                    {
                        rbBucket.Checked = true;
                    }

                    // FMS is for special distributions
                    bool bTypeFMS = value == BorderStyle2.Double;
                    rbBucket.Enabled = !bTypeFMS;
                    // Checking rbNonS3 unchecks rbBucket, and its CheckedChanged runs
                    // SwitchOrigin(false). That resets the label and re-enables the port controls,
                    // so the Double-specific overrides below must come after this step.
                    if (bTypeFMS && rbBucket.Checked)
                    {
                        rbNonS3.Checked = true;
                    }
                    if (bTypeFMS)
                    {
                        lblBucket.Text = Resources.strFmsInstanceDns;
                        lblExample.Text = Resources.strExampleFms;

                        lblHttpPort.Enabled = lblHttpsPort.Enabled = lblOriginProtocolPolicy.Enabled = false;
                        txtHttpPort.Enabled = txtHttpsPort.Enabled = false;
                        panelProtocolPolicy.Enabled = noteOriginProtocolPolicy.Enabled = false;
                        rbHttpOnly.Checked = true;
                        txtHttpPort.Text = txtHttpsPort.Text = string.Empty;

                        // Makes room for a wider label by moving the text box and example 40
                        // pixels right and shrinking the box by 40, keeping its right edge fixed.
                        // For example, a label ending at 130 with the box at Left 120 overlaps, so
                        // the box moves to 160.
                        if (lblBucket.Left + lblBucket.Width > txtNonS3.Left)
                        {
                            txtNonS3.Width -= 40;
                            txtNonS3.Left += 40;
                            lblExample.Left += 40;
                        }
                    }
                    else
                    {
                        SwitchOrigin(rbBucket.Checked);
                        lblExample.Text = Resources.strExampleDns;
                        // Reverses the 40-pixel shift only when the label would still clear the
                        // box afterwards. For example, a label ending at 100 with the box at 160
                        // passes because 100 < 120, and the box returns to 120.
                        if (lblBucket.Left + lblBucket.Width < txtNonS3.Left - 40)
                        {
                            txtNonS3.Width += 40;
                            txtNonS3.Left -= 40;
                            lblExample.Left -= 40;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the combo box is disabled, its free text is used with every ".s3.amazonaws.com"
        /// removed, so "media.s3.amazonaws.com" gives "media". The combo box is disabled after
        /// OriginName is assigned. Otherwise the selected item's text is used, or an empty string
        /// when nothing is selected.
        /// </summary>
        public string SelectedBucketName
        {
            get
            {
                if (!cmbBucket.Enabled)
                {
                    return cmbBucket.Text.Replace(".s3.amazonaws.com", string.Empty);
                }
                return cmbBucket.SelectedItem?.ToString() ?? string.Empty;
            }
        }


        /// <summary>
        /// Null in custom-origin mode, and also when the selection is not a BucketListItem.
        /// </summary>
        public AccountContext SelectedBucket
        {
            get
            {
                if (!rbBucket.Checked)
                {
                    return null;
                }
                BucketListItem obj = cmbBucket.SelectedItem as BucketListItem;
                if (obj != null) return obj.Bucket;
                return null;
            }
        }

        // controls "custom origin" mode - nonS3 bucket vs. S3 bucket
        public bool CustomOrigin
        {
            get { return rbNonS3.Checked; }
            set
            {
                if (value)
                {
                    rbNonS3.Checked = true;
                }
                else
                {
                    rbBucket.Checked = true;
                }
            }
        }

        public string OriginName
        {
            get
            {
                if (rbBucket.Checked)
                    return SelectedBucketName;

                return txtNonS3.Text;
            }
            // Puts the control into a read-only display. CustomOrigin must already be set, because
            // the current radio decides whether the value lands in the combo box or the text box.
            // The Simple drop-down style lets the combo box show text that is not in its list.
            set
            {
                rbBucket.Enabled = false;
                rbNonS3.Enabled = false;
                cmbBucket.DropDownStyle = ComboBoxStyle.Simple;
                cmbBucket.Enabled = false;
                txtNonS3.Enabled = false;

                if (rbBucket.Checked)
                    cmbBucket.Text = value;
                else
                    txtNonS3.Text = value;

                OnChanged();
            }
        }

        /// <summary>
        /// Empty in bucket mode, so it only carries a value for a custom origin.
        /// </summary>
        public string DNS => rbNonS3.Checked ? txtNonS3.Text : string.Empty;

        /// <summary>
        /// Blank or unparsable text falls back to 80. For example, " 8080 " gives 8080 and "abc"
        /// gives 80, and an overflowing number also lands in the catch and gives 80.
        /// </summary>
        public int CustomHttpPort
        {
            get
            {
                string numberStr = txtHttpPort.Text.Trim();

                if (string.IsNullOrEmpty(numberStr))
                    return 80;
                try
                {
                    return int.Parse(numberStr);
                }
                catch
                {
                    return 80;
                }
            }
            set
            {
                txtHttpPort.Text = value.ToString();
            }
        }

        /// <summary>
        /// Same rules as CustomHttpPort but with 443 as the fallback.
        /// </summary>
        public int CustomHttpsPort
        {
            get
            {
                string numberStr = txtHttpsPort.Text.Trim();

                if (string.IsNullOrEmpty(numberStr))
                    return 443;
                try
                {
                    return int.Parse(numberStr);
                }
                catch
                {
                    return 443;
                }
            }
            set
            {
                txtHttpsPort.Text = value.ToString();
            }
        }

        public string HttpPortText => txtHttpPort.Text;

        public string HttpsPortText => txtHttpsPort.Text;

        /// <summary>
        /// In bucket mode the getter returns the enum default whatever the radios show. The setter
        /// ignores values other than HttpOnly and MatchViewer, leaving the current radio checked.
        /// </summary>
        public OriginProtocolPolicy OriginProtocolPolicy
        {
            get
            {
                // for s3 origin
                if (rbBucket.Checked)
                {
                    return default(OriginProtocolPolicy);
                }

                // for custom origin
                if (rbHttpOnly.Checked)
                    return OriginProtocolPolicy.HttpOnly;

                return OriginProtocolPolicy.MatchViewer;
            }
            set
            {
                switch (value)
                {
                     case OriginProtocolPolicy.HttpOnly:
                    rbHttpOnly.Checked = true;
                    break;

                     case OriginProtocolPolicy.MatchViewer:
                    rbMatchViewer.Checked = true;
                    break;
                }
            }
        }

        public bool ShowPrivateContent
        {
            get { return m_isShowPrivateContent; }
            set
            {
                m_isShowPrivateContent = value;
            }
        }

        /// <summary>
        /// Each read builds a new object with a fresh Guid id, so two reads never share an id. Only
        /// one of the custom or S3 configs is set, chosen by CustomOrigin.
        /// </summary>
        public DistributionOrigin Origin
        {
            get
            {
                DistributionOrigin origData = new DistributionOrigin();
                origData.SetId(Guid.NewGuid().ToString());
                origData.SetDomainName(OriginName);

                if (CustomOrigin)
                {
                    var customOrigin = new CustomOriginSettings();
                    customOrigin.SetHttpPort(CustomHttpPort);
                    customOrigin.SetHttpsPort(CustomHttpsPort);
                    customOrigin.SetProtocolPolicy(OriginProtocolPolicy);
                    origData.SetCustomOriginConfig(customOrigin);
                }
                else
                {
                    var s3Origin = new S3OriginSettings();
                    s3Origin.SetOriginAccessIdentity(privateContent.GetSelectedKeyName());
                    origData.SetS3OriginConfig(s3Origin);
                }

                return origData;
            }
        }

        public SpecifyOrigin()
        {
            InitializeComponent();
            noteOriginProtocolPolicy.NoteText = Resources.strOriginPolicyProtocolNote;
        }

        /// <summary>
        /// Clears and refills the list with one BucketListItem per child of rootFolder, then syncs
        /// the layout through SwitchOrigin. Setting SelectedItem can raise SelectedIndexChanged and
        /// so run InitPrivateContent within this try. Any exception is logged and shown in an error
        /// dialog rather than rethrown.
        /// </summary>
        public void Init(Bucket rootFolder, BucketItem2 initialBucket)
        {
            m_rootFolder = rootFolder;

            cmbBucket.Items.Clear();

            try
            {
                var folders = rootFolder.GetItems();
                foreach (Bucket folder in folders)
                {
                    cmbBucket.Items.Add(new BucketListItem(folder));
                }
                if (initialBucket != null)
                {
                    cmbBucket.SelectedItem = ((StorageItem)initialBucket).Name;
                }

                SwitchOrigin(rbBucket.Checked);
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteError((object)Resources.strOperationCompleteWithErrors, ex);
                ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, ex);
            }
        }

        /// <summary>
        /// Bucket mode shows the combo box and disables every port and policy control. Custom mode
        /// shows the text box and example and enables those controls.
        /// </summary>
        private void SwitchOrigin(bool bucket)
        {
            lblBucket.Text = bucket ? Resources.strOriginBucket : Resources.strOriginNonS3;
            lblExample.Visible = txtNonS3.Visible = !bucket;
            cmbBucket.Visible = bucket;

            lblHttpPort.Enabled = lblHttpsPort.Enabled = lblOriginProtocolPolicy.Enabled = !bucket;
            txtHttpPort.Enabled = txtHttpsPort.Enabled = !bucket;
            panelProtocolPolicy.Enabled = noteOriginProtocolPolicy.Enabled = !bucket;

            if (m_isShowPrivateContent)
            {
                privateContent.Visible = bucket;
            }
        }

        /// <summary>
        /// Reads the account's origin access identities and creates one when none exist. The new
        /// one's comment names the bucket, or uses a generic text when folder is null, and it is
        /// added under its id. A NotSignedInCloudFrontException is only logged, so LoadDistribution
        /// can then receive null identities. Other exceptions leave this method before
        /// LoadDistribution runs.
        /// </summary>
        public void InitPrivateContent(Bucket rootFolder, BucketItem2 folder)
        {
            Dictionary<string, KeyPair> ois = null;

            var bucketName = folder == null
                ? Resources.strAutomaticallyGeneratedByTordafenExplorer
                : string.Format(Resources.strAutomaticallyGeneratedByTordafenExplorerForBucket,
                    ((StorageItem)folder).Name);

            try
            {
                var mgr = new CloudSession(((StorageItem)rootFolder).GetStorage());
                ois = mgr.GetOriginAccessIdentities();

                // no OAIs, create the new one
                if (ois == null || ois.Count == 0)
                {
                    KeyPairCreateResult oai = mgr.CreateOriginAccessIdentity(bucketName);

                    ErrorLogger.TraceInformation("New Origin Access Identity created: id: {0}, S3CanonicalId: {1}", oai.GetId(), oai.GetCanonicalUserId());

                    KeyPair newOai = new KeyPair();
                    newOai.SetComment(oai.GetComment());
                    newOai.SetId(oai.GetId());
                    newOai.SetCanonicalUserId(oai.GetCanonicalUserId());
                    if (ois == null)
                    {
                        ois = new Dictionary<string, KeyPair>();
                    }
                    ois.Add(newOai.GetId(), newOai);
                }

                foreach (var oai in ois.Values)
                {
                    ErrorLogger.TraceInformation("Obtained Origin Access Identity: id: {0}, S3CanonicalId: {1}", oai.GetId(), oai.GetCanonicalUserId());
                }
            }
            catch (NotSignedInCloudFrontException ex)
            {
                ErrorLogger.WriteError((object)Resources.strNotSignedUpForCloudFront, ex);
            }

            privateContent.LoadDistribution(new LoadResult(null, ois));
        }

        /// <summary>
        /// The null check keeps the call from failing when nothing has subscribed to Changed.
        /// </summary>
        private void OnChanged()
        {
            if (Changed == null) return;
            Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs both when rbBucket becomes checked and when it is cleared, so switching to rbNonS3
        /// also reaches SwitchOrigin.
        /// </summary>
        private void rbBucket_CheckedChanged(object sender, EventArgs e)
        {
            SwitchOrigin(rbBucket.Checked);
        }

        private void control_Changed(object sender, EventArgs e)
        {
            OnChanged();
        }

        /// <summary>
        /// In custom mode SelectedBucket is null, which makes InitPrivateContent use the generic
        /// identity comment.
        /// </summary>
        private void cmbBucket_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitPrivateContent(m_rootFolder, (BucketItem2)(object)SelectedBucket);
            OnChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Starts with rbBucket and rbHttpOnly checked, so the control opens in bucket mode with
        /// HTTP-only. The combo box is DropDownList until OriginName switches it to Simple. Only
        /// txtNonS3, rbNonS3, rbBucket and cmbBucket have event handlers wired.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SpecifyOrigin));
            panelProtocolPolicy = new Panel();
            rbMatchViewer = new RadioButton();
            rbHttpOnly = new RadioButton();
            lblOriginProtocolPolicy = new Label();
            lblHttpsPort = new Label();
            txtHttpsPort = new TextBox();
            lblHttpPort = new Label();
            txtHttpPort = new TextBox();
            txtNonS3 = new TextBox();
            lblExample = new Label();
            cmbBucket = new ComboBox();
            lblBucket = new Label();
            rbNonS3 = new RadioButton();
            rbBucket = new RadioButton();
            noteOriginProtocolPolicy = new NoteControl();
            privateContent = new PrivateContent();
            panelProtocolPolicy.SuspendLayout();
            SuspendLayout();
            // 
            // panelProtocolPolicy
            // 
            panelProtocolPolicy.Controls.Add(rbMatchViewer);
            panelProtocolPolicy.Controls.Add(rbHttpOnly);
            resources.ApplyResources(panelProtocolPolicy, "panelProtocolPolicy");
            panelProtocolPolicy.Name = "panelProtocolPolicy";
            // 
            // rbMatchViewer
            // 
            resources.ApplyResources(rbMatchViewer, "rbMatchViewer");
            rbMatchViewer.Name = "rbMatchViewer";
            rbMatchViewer.UseVisualStyleBackColor = true;
            // 
            // rbHttpOnly
            // 
            resources.ApplyResources(rbHttpOnly, "rbHttpOnly");
            rbHttpOnly.Checked = true;
            rbHttpOnly.Name = "rbHttpOnly";
            rbHttpOnly.TabStop = true;
            rbHttpOnly.UseVisualStyleBackColor = true;
            // 
            // lblOriginProtocolPolicy
            // 
            resources.ApplyResources(lblOriginProtocolPolicy, "lblOriginProtocolPolicy");
            lblOriginProtocolPolicy.Name = "lblOriginProtocolPolicy";
            // 
            // lblHttpsPort
            // 
            resources.ApplyResources(lblHttpsPort, "lblHttpsPort");
            lblHttpsPort.Name = "lblHttpsPort";
            // 
            // txtHttpsPort
            // 
            resources.ApplyResources(txtHttpsPort, "txtHttpsPort");
            txtHttpsPort.Name = "txtHttpsPort";
            // 
            // lblHttpPort
            // 
            resources.ApplyResources(lblHttpPort, "lblHttpPort");
            lblHttpPort.Name = "lblHttpPort";
            // 
            // txtHttpPort
            // 
            resources.ApplyResources(txtHttpPort, "txtHttpPort");
            txtHttpPort.Name = "txtHttpPort";
            // 
            // txtNonS3
            // 
            resources.ApplyResources(txtNonS3, "txtNonS3");
            txtNonS3.Name = "txtNonS3";
            txtNonS3.TextChanged += control_Changed;
            // 
            // lblExample
            // 
            resources.ApplyResources(lblExample, "lblExample");
            lblExample.ForeColor = SystemColors.GrayText;
            lblExample.Name = "lblExample";
            // 
            // cmbBucket
            // 
            resources.ApplyResources(cmbBucket, "cmbBucket");
            cmbBucket.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbBucket.FormattingEnabled = true;
            cmbBucket.Name = "cmbBucket";
            cmbBucket.SelectedIndexChanged += cmbBucket_SelectedIndexChanged;
            // 
            // lblBucket
            // 
            resources.ApplyResources(lblBucket, "lblBucket");
            lblBucket.Name = "lblBucket";
            // 
            // rbNonS3
            // 
            resources.ApplyResources(rbNonS3, "rbNonS3");
            rbNonS3.Name = "rbNonS3";
            rbNonS3.UseVisualStyleBackColor = true;
            rbNonS3.CheckedChanged += control_Changed;
            // 
            // rbBucket
            // 
            resources.ApplyResources(rbBucket, "rbBucket");
            rbBucket.Checked = true;
            rbBucket.Name = "rbBucket";
            rbBucket.TabStop = true;
            rbBucket.UseVisualStyleBackColor = true;
            rbBucket.CheckedChanged += rbBucket_CheckedChanged;
            // 
            // noteOriginProtocolPolicy
            // 
            resources.ApplyResources(noteOriginProtocolPolicy, "noteOriginProtocolPolicy");
            noteOriginProtocolPolicy.BackColor = Color.Transparent;
            noteOriginProtocolPolicy.Name = "noteOriginProtocolPolicy";
            noteOriginProtocolPolicy.TabStop = false;
            // 
            // privateContent
            // 
            resources.ApplyResources(privateContent, "privateContent");
            privateContent.SetSignerVisibility(false);
            privateContent.SetTrustedSignersVisible(true);
            privateContent.Name = "privateContent";
            privateContent.SetSelectedKeyName(Resources.strDistributionIdDescription);
            privateContent.SetRequireSigner(false);
            privateContent.TrustedSigners = null;
            privateContent.SetReadOnly(false);
            // 
            // SpecifyOrigin
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(privateContent);
            Controls.Add(noteOriginProtocolPolicy);
            Controls.Add(panelProtocolPolicy);
            Controls.Add(lblOriginProtocolPolicy);
            Controls.Add(lblHttpsPort);
            Controls.Add(txtHttpsPort);
            Controls.Add(lblHttpPort);
            Controls.Add(txtHttpPort);
            Controls.Add(txtNonS3);
            Controls.Add(lblExample);
            Controls.Add(cmbBucket);
            Controls.Add(lblBucket);
            Controls.Add(rbNonS3);
            Controls.Add(rbBucket);
            Name = "SpecifyOrigin";
            resources.ApplyResources(this, "$this");
            panelProtocolPolicy.ResumeLayout(false);
            panelProtocolPolicy.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
