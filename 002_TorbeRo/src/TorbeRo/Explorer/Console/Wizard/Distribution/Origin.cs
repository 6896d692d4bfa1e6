/*
 * A wizard step where the user picks the origin of a distribution: either a bucket from a
 * drop-down or a custom DNS name with its own HTTP and HTTPS ports and protocol. InitOriginBuckets
 * fills the drop-down, and setting OriginPolicy enables, disables and relabels controls so that
 * only the choices valid for that policy remain. The public getters read the controls back as
 * values: origin name, bucket, ports, protocol policy, CNAMEs and a text summary. Edits to the
 * custom-origin radio, the bucket selection and the DNS box call OnStepChanged, and IsValid only
 * requires a non-empty origin name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Wizard.Base;
using TorbeRo.S3Client.CloudFront;
using TorbeRo.Shared.Dialogs;
using OriginPolicy = TorbeRo.S3Client.CloudFront.OriginProtocolPolicy;

namespace TorbeRo.Explorer.Console.Wizard.Distribution
{
    public class Origin : WizardStep
    {
        /// <summary>
        /// InitializeComponent has to run first because it creates noteOriginProtocol, which is
        /// null until then.
        /// </summary>
        public Origin()
        {
            InitializeComponent();

            noteOriginProtocol.NoteText = Resources.strOriginPolicyProtocolNote;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;
        protected TextBox txtCname;
        protected Label lblCNAMES;
        private RadioButton rbOriginBucket;
        private RadioButton rbNonS3Origin;
        private Label lblDistributionDnsName;
        private ComboBox cmbOriginBucket;
        private Label lblOriginNotS3Dns;
        private TextBox txtOriginNotS3Dns;
        private TextBox txtOriginNonS3Port;
        private Label lblHTTPPort;
        private Label lblSslHttps;
        private TextBox txtOriginS3SslPort;
        private Label lblHttps;

        /// <summary>
        /// Clears the list, then adds one BucketListItem per item of rootFolder. On any exception
        /// the error is logged and shown, and the items added before the failure stay in the list.
        /// </summary>
        public void InitOriginBuckets(Bucket rootFolder, StorageItem selectedFolder)
        {
            cmbOriginBucket.Items.Clear();
            try
            {
                foreach (var folder in rootFolder.GetItems())
                {
                    cmbOriginBucket.Items.Add(new BucketListItem(folder));
                }

                // Selection is by the folder's Name string; BucketListItem.Equals compares by name
                // so that a string can match an item.
                if (selectedFolder != null)
                    cmbOriginBucket.SelectedItem = selectedFolder.Name;
            }
            catch(Exception ex)
            {
                ErrorLogger.Log(Resources.strOperationCompleteWithErrors, ex);
                ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, ex);
            }
        }

        /// <summary>
        /// Starts as HttpOnly, so a first assignment of HttpOnly changes nothing and the controls
        /// keep their designer state.
        /// </summary>
        private OriginPolicy m_originProtocolPolicy = OriginPolicy.HttpOnly;
        public OriginPolicy OriginPolicy
        {
            set
            {
                // Assigning the current value is a no-op, so the relayout below, including the
                // 40-pixel shifts, runs only on a real change.
                if (m_originProtocolPolicy != value)
                {
                    m_originProtocolPolicy = value;

                    // A custom origin is allowed only with MatchViewer or HttpsOnly; with HttpOnly
                    // its radio is disabled and the selection falls back to the bucket.
                    var enabled = m_originProtocolPolicy == OriginPolicy.MatchViewer
                                  || m_originProtocolPolicy == OriginPolicy.HttpsOnly;

                    rbNonS3Origin.Enabled = enabled;

                    if (!enabled && rbNonS3Origin.Checked)
                    {
                        rbOriginBucket.Checked = true;
                    }

                    // HttpsOnly works the other way round: the bucket option is disabled and the
                    // selection is moved to the custom origin.
                    var isHttps = m_originProtocolPolicy == OriginPolicy.HttpsOnly;
                    rbOriginBucket.Enabled = !isHttps;
                    if (isHttps && rbOriginBucket.Checked)
                    {
                        rbNonS3Origin.Checked = true;
                    }

                    // In HTTPS mode both port boxes are cleared and disabled and the HTTPS radio
                    // is checked, so Port and SslPort read 0 and PolicyProtocal returns HttpsOnly.
                    if (isHttps)
                    {
                        lblDistributionDnsName.Text = Resources.strFmsInstanceDns;
                        lblOriginNotS3Dns.Text = Resources.strExampleFms;
                        lblHttps.Enabled = lblSslHttps.Enabled = lblHTTPPort.Enabled = false;
                        txtOriginNonS3Port.Enabled = false;
                        txtOriginS3SslPort.Enabled = false;
                        panelPortPanel.Enabled = noteOriginProtocol.Enabled = false;

                        rbNonS3HTTPS.Checked = true;
                        txtOriginS3SslPort.Text = txtOriginNonS3Port.Text = string.Empty;

                        // When the longer label's right edge runs into the DNS box, the box and
                        // its hint move 40 to the right and the box narrows by 40. For example, a
                        // label ending at 150 with the box at 140 moves the box to 180. The else
                        // branch undoes this once at least 40 pixels are free.
                        if (lblDistributionDnsName.Left + lblDistributionDnsName.Width > txtOriginNotS3Dns.Left)
                        {
                            // fms: -40 left margine, 40 label changed is less
                            txtOriginNotS3Dns.Width -= 40;
                            txtOriginNotS3Dns.Left += 40;
                            lblOriginNotS3Dns.Left += 40;
                        }
                    }
                    else
                    {
                        // Restores the labels and the enabled state of the port controls for the
                        // current radio choice. The port texts cleared in HTTPS mode stay empty.
                        RefreshControlsState(rbOriginBucket.Checked);
                        lblOriginNotS3Dns.Text = Resources.strExampleDns;

                        if (lblDistributionDnsName.Left + lblDistributionDnsName.Width < txtOriginNotS3Dns.Left - 40)
                        {
                            txtOriginNotS3Dns.Width += 40;
                            txtOriginNotS3Dns.Left -= 40;
                            lblOriginNotS3Dns.Left -= 40;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bucket mode shows the drop-down and disables all port and protocol controls, while
        /// custom mode shows the DNS box and enables them. It also runs on every CheckedChanged of
        /// the bucket radio.
        /// </summary>
        private void RefreshControlsState(bool isS3Origin)
        {
            lblDistributionDnsName.Text = isS3Origin ? Resources.strOriginBucket : Resources.strOriginNonS3;

            lblOriginNotS3Dns.Visible = txtOriginNotS3Dns.Visible = !isS3Origin;
            cmbOriginBucket.Visible = isS3Origin;

            lblHttps.Enabled = lblSslHttps.Enabled = lblHTTPPort.Enabled = !isS3Origin;

            txtOriginNonS3Port.Enabled = txtOriginS3SslPort.Enabled = !isS3Origin;
            panelPortPanel.Enabled = !isS3Origin;
            noteOriginProtocol.Enabled = !isS3Origin;
        }

        /// <summary>
        /// Returns the selected item's display name, or an empty string when nothing is selected.
        /// </summary>
        public string BucketText
        {
            get
            {
                return cmbOriginBucket.SelectedItem == null ? String.Empty : cmbOriginBucket.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Returns null when the custom origin is chosen, when nothing is selected, or when the
        /// selected item is not a BucketItem2.
        /// </summary>
        public BucketItem2 Bucket
        {
            get
            {
                if (!rbOriginBucket.Checked)
                    return null;

                var folder = cmbOriginBucket.SelectedItem as BucketListItem;

                return folder == null ? null : folder.Bucket;
            }
        }

        /// <summary>
        /// True for any custom origin, whichever of the HTTP and HTTPS radios is checked.
        /// </summary>
        public bool UseHttp
        {
            get { return rbNonS3Origin.Checked; }
        }

        /// <summary>
        /// Returns the bucket name or the typed DNS text, untrimmed.
        /// </summary>
        public string OriginDns
        {
            get
            {
                return rbOriginBucket.Checked ? BucketText : txtOriginNotS3Dns.Text;
            }
        }

        public string OriginHttp
        {
            get
            {
                return !rbNonS3Origin.Checked ? string.Empty : txtOriginNotS3Dns.Text;
            }
        }

        /// <summary>
        /// Trims the text and returns 0 when it is blank or not a valid int. For example, "abc" or
        /// an overflowing "99999999999" gives 0, while " 443 " gives 443. No port range is checked.
        /// </summary>
        public int SslPort
        { 
            get
            {
                var portStr = txtOriginS3SslPort.Text.Trim();
                if (string.IsNullOrEmpty(portStr))
                    return 0;

                try
                {
                    return int.Parse(portStr);
                }
                catch
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Same parsing rule as SslPort, applied to the non-S3 port box.
        /// </summary>
        public int Port
        {
            get
            {
                var portStr = txtOriginNonS3Port.Text.Trim();
                if (string.IsNullOrEmpty(portStr))
                    return 0;

                try
                {
                    return int.Parse(portStr);
                }
                catch
                {
                    return 0;
                }
            }
        }

        public string PortText
        {
            get
            {
                return txtOriginS3SslPort.Text;
            }
        }
        public string PortTextNonS3Origin
        {
            get
            {
                return txtOriginNonS3Port.Text;
            }
        }

        /// <summary>
        /// A bucket origin always yields MatchViewer; a custom origin follows the HTTP/HTTPS radio
        /// pair.
        /// </summary>
        public OriginProtocolPolicy PolicyProtocal
        {
            get
            {
                if (rbOriginBucket.Checked)
                    return OriginProtocolPolicy.MatchViewer;

                return rbNonS3HTTPS.Checked 
                    ? OriginProtocolPolicy.HttpsOnly 
                    : OriginProtocolPolicy.HttpOnly;
            }
        }
        /// <summary>
        /// Splits on Environment.NewLine and drops empty lines. Lines holding only spaces are kept,
        /// and no line is trimmed.
        /// </summary>
        public string[] Cnames
        {
            get
            {
                return txtCname.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>
        /// In bucket mode a selection is needed; in custom mode any non-empty text passes, spaces
        /// included.
        /// </summary>
        public override bool IsValid
        {
            get { return !string.IsNullOrEmpty(OriginDns); }
        }

        /// <summary>
        /// strOriginSummary takes the origin as {0}, and in bucket mode the name is first wrapped
        /// in strOriginSummaryBucket. The CNAME heading follows, then either each name on its own
        /// tab-indented line or the "do not use" line.
        /// </summary>
        public string Summary
        {
            get
            {
                string summary = Resources.strOriginSummary;
                if (rbOriginBucket.Checked)
                {
                    summary = string.Format(summary, string.Format(Resources.strOriginSummaryBucket, BucketText));
                }
                else
                {
                    summary = string.Format(summary, OriginDns);
                }

                summary += Environment.NewLine + Resources.strCnameSummary;

                if(Cnames.Length == 0)
                    summary += Environment.NewLine + '\t' + Resources.strCnameDoNotUse; 
                else foreach(var cname in Cnames)
                    summary += Environment.NewLine + '\t' + cname; 

                return summary; 
            }
        }

        /// <summary>
        /// Wraps a StorageItem for the drop-down; ToString supplies the text shown.
        /// </summary>
        public class BucketListItem
        {
            private readonly StorageItem _folder;

            public BucketListItem(StorageItem folder)
            {
                _folder = folder;
            }

            public override string ToString()
            {
                return _folder.Name;
            }

            public BucketItem2 Bucket
            {
                get
                {
                    // This is null when the folder is not a bucket, and Origin.Bucket then returns
                    // null as well.
                    return _folder as BucketItem2;
                }
            }

            /// <summary>
            /// Equal to any non-null object whose ToString matches the folder name, which includes
            /// a plain name string.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;

                return string.Equals(ToString(), obj.ToString());
            }

            /// <summary>
            /// Hashes the name so that it agrees with Equals.
            /// </summary>
            public override int GetHashCode()
            {
                return ToString().GetHashCode();
            }
        }

        /// <summary>
        /// Wired to the custom-origin radio, the bucket drop-down and the DNS box. The radios
        /// toggle together, so the custom radio's event covers both of them.
        /// </summary>
        void HandlerValueChanged(object sender, EventArgs e)
        {
            OnStepChanged();
        }

        void HandlerRbButtonClick(object sender, EventArgs e)
        {
            RefreshControlsState(rbOriginBucket.Checked);
        }

        /// <summary>
        /// Once txtCname has more than 9 lines, Enter is swallowed, which caps typed entry at 10
        /// lines. Pasted text is not limited.
        /// </summary>
        void HandlerKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (txtCname.Lines.Length > 9)
                    e.SuppressKeyPress = true;
            }
        }
        /// <summary>
        /// Both rbOriginBucket and rbNonS3HTTPS start checked; positions and texts come from the
        /// resource file.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Origin));
            this.txtCname = new System.Windows.Forms.TextBox();
            this.lblCNAMES = new System.Windows.Forms.Label();
            this.rbOriginBucket = new System.Windows.Forms.RadioButton();
            this.rbNonS3Origin = new System.Windows.Forms.RadioButton();
            this.lblDistributionDnsName = new System.Windows.Forms.Label();
            this.cmbOriginBucket = new System.Windows.Forms.ComboBox();
            this.lblOriginNotS3Dns = new System.Windows.Forms.Label();
            this.txtOriginNotS3Dns = new System.Windows.Forms.TextBox();
            this.txtOriginNonS3Port = new System.Windows.Forms.TextBox();
            this.lblHTTPPort = new System.Windows.Forms.Label();
            this.lblSslHttps = new System.Windows.Forms.Label();
            this.txtOriginS3SslPort = new System.Windows.Forms.TextBox();
            this.lblHttps = new System.Windows.Forms.Label();
            this.panelPortPanel = new System.Windows.Forms.Panel();
            this.rbNonS3Http = new System.Windows.Forms.RadioButton();
            this.rbNonS3HTTPS = new System.Windows.Forms.RadioButton();
            this.noteOriginProtocol = new TorbeRo.Shared.Controls.NoteControl();
            this.noteOriginName = new TorbeRo.Shared.Controls.NoteControl();
            this.panelPortPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtCname
            // 
            this.txtCname.AcceptsReturn = true;
            resources.ApplyResources(this.txtCname, "txtCname");
            this.txtCname.Name = "txtCname";
            this.txtCname.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandlerKeyDown);
            // 
            // lblCNAMES
            // 
            resources.ApplyResources(this.lblCNAMES, "lblCNAMES");
            this.lblCNAMES.Name = "lblCNAMES";
            // 
            // rbOriginBucket
            // 
            resources.ApplyResources(this.rbOriginBucket, "rbOriginBucket");
            this.rbOriginBucket.Checked = true;
            this.rbOriginBucket.Name = "rbOriginBucket";
            this.rbOriginBucket.TabStop = true;
            this.rbOriginBucket.UseVisualStyleBackColor = true;
            this.rbOriginBucket.CheckedChanged += new System.EventHandler(this.HandlerRbButtonClick);
            // 
            // rbNonS3Origin
            // 
            resources.ApplyResources(this.rbNonS3Origin, "rbNonS3Origin");
            this.rbNonS3Origin.Name = "rbNonS3Origin";
            this.rbNonS3Origin.UseVisualStyleBackColor = true;
            this.rbNonS3Origin.CheckedChanged += new System.EventHandler(this.HandlerValueChanged);
            // 
            // lblDistributionDnsName
            // 
            resources.ApplyResources(this.lblDistributionDnsName, "lblDistributionDnsName");
            this.lblDistributionDnsName.Name = "lblDistributionDnsName";
            // 
            // cmbOriginBucket
            // 
            resources.ApplyResources(this.cmbOriginBucket, "cmbOriginBucket");
            this.cmbOriginBucket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOriginBucket.FormattingEnabled = true;
            this.cmbOriginBucket.Name = "cmbOriginBucket";
            this.cmbOriginBucket.SelectedIndexChanged += new System.EventHandler(this.HandlerValueChanged);
            // 
            // lblOriginNotS3Dns
            // 
            resources.ApplyResources(this.lblOriginNotS3Dns, "lblOriginNotS3Dns");
            this.lblOriginNotS3Dns.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblOriginNotS3Dns.Name = "lblOriginNotS3Dns";
            // 
            // txtOriginNotS3Dns
            // 
            resources.ApplyResources(this.txtOriginNotS3Dns, "txtOriginNotS3Dns");
            this.txtOriginNotS3Dns.Name = "txtOriginNotS3Dns";
            this.txtOriginNotS3Dns.TextChanged += new System.EventHandler(this.HandlerValueChanged);
            // 
            // txtOriginNonS3Port
            // 
            resources.ApplyResources(this.txtOriginNonS3Port, "txtOriginNonS3Port");
            this.txtOriginNonS3Port.Name = "txtOriginNonS3Port";
            // 
            // lblHTTPPort
            // 
            resources.ApplyResources(this.lblHTTPPort, "lblHTTPPort");
            this.lblHTTPPort.Name = "lblHTTPPort";
            // 
            // lblSslHttps
            // 
            resources.ApplyResources(this.lblSslHttps, "lblSslHttps");
            this.lblSslHttps.Name = "lblSslHttps";
            // 
            // txtOriginS3SslPort
            // 
            resources.ApplyResources(this.txtOriginS3SslPort, "txtOriginS3SslPort");
            this.txtOriginS3SslPort.Name = "txtOriginS3SslPort";
            // 
            // lblHttps
            // 
            resources.ApplyResources(this.lblHttps, "lblHttps");
            this.lblHttps.Name = "lblHttps";
            // 
            // panelPortPanel
            // 
            this.panelPortPanel.Controls.Add(this.rbNonS3Http);
            this.panelPortPanel.Controls.Add(this.rbNonS3HTTPS);
            resources.ApplyResources(this.panelPortPanel, "panelPortPanel");
            this.panelPortPanel.Name = "panelPortPanel";
            // 
            // rbNonS3Http
            // 
            resources.ApplyResources(this.rbNonS3Http, "rbNonS3Http");
            this.rbNonS3Http.Name = "rbNonS3Http";
            this.rbNonS3Http.UseVisualStyleBackColor = true;
            // 
            // rbNonS3HTTPS
            // 
            resources.ApplyResources(this.rbNonS3HTTPS, "rbNonS3HTTPS");
            this.rbNonS3HTTPS.Checked = true;
            this.rbNonS3HTTPS.Name = "rbNonS3HTTPS";
            this.rbNonS3HTTPS.TabStop = true;
            this.rbNonS3HTTPS.UseVisualStyleBackColor = true;
            // 
            // noteOriginProtocol
            // 
            resources.ApplyResources(this.noteOriginProtocol, "noteOriginProtocol");
            this.noteOriginProtocol.BackColor = System.Drawing.Color.Transparent;
            this.noteOriginProtocol.Name = "noteOriginProtocol";
            // 
            // noteOriginName
            // 
            resources.ApplyResources(this.noteOriginName, "noteOriginName");
            this.noteOriginName.BackColor = System.Drawing.Color.Transparent;
            this.noteOriginName.Name = "noteOriginName";
            // 
            // Origin
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.noteOriginName);
            this.Controls.Add(this.noteOriginProtocol);
            this.Controls.Add(this.panelPortPanel);
            this.Controls.Add(this.lblHttps);
            this.Controls.Add(this.lblSslHttps);
            this.Controls.Add(this.txtOriginS3SslPort);
            this.Controls.Add(this.lblHTTPPort);
            this.Controls.Add(this.txtOriginNonS3Port);
            this.Controls.Add(this.txtOriginNotS3Dns);
            this.Controls.Add(this.lblOriginNotS3Dns);
            this.Controls.Add(this.cmbOriginBucket);
            this.Controls.Add(this.lblDistributionDnsName);
            this.Controls.Add(this.rbNonS3Origin);
            this.Controls.Add(this.rbOriginBucket);
            this.Controls.Add(this.txtCname);
            this.Controls.Add(this.lblCNAMES);
            this.Name = "Origin";
            this.panelPortPanel.ResumeLayout(false);
            this.panelPortPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private RadioButton rbNonS3Http;
        private RadioButton rbNonS3HTTPS;
        private Panel panelPortPanel;
        private Shared.Controls.NoteControl noteOriginProtocol;
        private Shared.Controls.NoteControl noteOriginName;
    }
}
