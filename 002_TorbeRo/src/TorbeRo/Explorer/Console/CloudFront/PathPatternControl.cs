/*
 * Edits one CloudFront cache behavior: target origin, query-string forwarding, minimum TTL,
 * trusted signers, viewer protocol policy and an optional path pattern. Init fetches the account's
 * origin access identities, creates one when none exist, and hands them to the private-content
 * sub-control. OriginsTable must be assigned before a behavior is set or read, because both read
 * the target combo's DataTable. Setting a behavior copies its fields into the controls. Reading
 * one builds a new object from the current control state. Changed fires on path-pattern edits so a
 * host can recheck IsValid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TorbeRo.S3Client.CloudFront;
using TorbeRo.S3Client.CloudFront.XmlSyntax;

namespace TorbeRo.Explorer.Console.CloudFront
{
    /// <summary>
    /// Control for creating cache behaviors
    /// </summary>
    [Obfuscation]
    public class PathPatternControl : UserControl
    {
        /// <summary>
        /// Raised only from path-pattern text changes, not from the other fields.
        /// </summary>
        public event EventHandler Changed;

        public PathPatternControl()
        {
            InitializeComponent();
            // Index 0 maps to ALLOW_ALL when the behavior is filled.
            cmbAcceptRequests.SelectedIndex = 0;
        }

        /// <summary>
        /// A null folder gives a generic identity name. Otherwise the folder's name is formatted
        /// into it.
        /// </summary>
        public void Init(Bucket rootFolder, BucketItem2 folder)
        {
            Dictionary<string, KeyPair> originAccountIdentities = null;

            string defaultOAIName = folder == null ? Properties.Resources.strAutomaticallyGeneratedByTordafenExplorer
                                        : string.Format(Properties.Resources.strAutomaticallyGeneratedByTordafenExplorerForBucket, folder.Name);
            try
            {
                // The CloudFront session is built from the root bucket's storage.
                var cloudFront = new CloudSession(rootFolder.GetStorage());
                originAccountIdentities = cloudFront.GetOriginAccessIdentities();

                // After this block a successful fetch always leaves at least one identity, created
                // here if the account had none.
                if (originAccountIdentities == null || originAccountIdentities.Count == 0)
                {
                    var newIndentity = cloudFront.CreateOriginAccessIdentity(defaultOAIName);
                    ErrorLogger.TraceInformation("New Origin Access Identity created: id: {0}, S3CanonicalId: {1}",
                        newIndentity.GetId(), newIndentity.GetCanonicalUserId());
                    KeyPair oaiInfo = new KeyPair();
                    oaiInfo.SetComment(newIndentity.GetComment());
                    oaiInfo.SetId(newIndentity.GetId());
                    oaiInfo.SetCanonicalUserId(newIndentity.GetCanonicalUserId());
                    if (originAccountIdentities == null)
                    {
                        originAccountIdentities = new Dictionary<string, KeyPair>();
                    }
                    // Identities are keyed by id.
                    originAccountIdentities.Add(oaiInfo.GetId(), oaiInfo);
                }

                // Logging only; nothing here changes the dictionary.
                foreach (var identityInfo in originAccountIdentities.Values)
                {
                    ErrorLogger.TraceInformation("Obtained Origin Access Identity: id: {0}, S3CanonicalId: {1}",
                        identityInfo.GetId(), identityInfo.GetCanonicalUserId());
                }
            }
            catch (NotSignedInCloudFrontException ex)
            {
                // Only the not-signed-up case is caught. The dictionary may then be null, and
                // loading below still runs with it. Any other exception skips the load entirely.
                ErrorLogger.ErrorException(Properties.Resources.strNotSignedUpForCloudFront, ex);
            }

            // The identities are passed in with a null first LoadResult argument.
            privateContent.LoadDistribution(new LoadResult(null, originAccountIdentities));
        }

        public string TargetOriginName { get { return cmbTargetOrigin.Text; } }

        public DataTable OriginsTable
        {
            set
            {
                // Each row must have an "Origin" column holding a DistributionOrigin; it is read
                // when matching and filling by origin id. "OriginName" is only the display text.
                cmbTargetOrigin.DataSource = value;
                cmbTargetOrigin.DisplayMember = "OriginName";
            }
        }

        public string TTLOptionDescription { get { return ttlOptions.GetDisplayText(); } }

        #region Validation and Data
        public CloudFrontCacheBehavior DefaultCacheBehavior
        {
            get
            {
                // Each read builds a new behavior from the controls, so changes to the returned
                // object do not reach the control.
                CloudFrontCacheBehavior behavior = new CloudFrontCacheBehavior();
                FillDefaultCacheBehavior(ref behavior);
                return behavior;
            }
            set
            { SetDefaultCacheBehavior(value); }
        }

        public PathCacheBehavior CacheBehavior
        {
            get
            {
                // A ref parameter needs a variable of exactly its declared type, so the
                // PathCacheBehavior is held as the base type. The cast back succeeds because
                // FillDefaultCacheBehavior never replaces the object.
                CloudFrontCacheBehavior behavior = new PathCacheBehavior();
                FillDefaultCacheBehavior(ref behavior);
                ((PathCacheBehavior)behavior).SetPathPattern(txtPathPattern.Text);
                return (PathCacheBehavior)behavior;
            }
            set
            {
                SetDefaultCacheBehavior(value);
                // A null pattern shows as an empty box.
                txtPathPattern.Text = value.GetPathPattern() ?? string.Empty;
            }
        }

        public bool IsValid
        {
            get
            {
                // A hidden pattern needs no value. A visible one must be non-empty.
                if (txtPathPattern.Visible == false)
                {
                    return true;
                }
                return !string.IsNullOrEmpty(txtPathPattern.Text);
            }
        }

        public bool HidePathPattern
        {
            get
            { return txtPathPattern.Visible == false; }
            set
            {
                // Label and box are hidden or shown together.
                lblPathPattern.Visible = !value;
                txtPathPattern.Visible = !value;
            }
        }

        private void SetDefaultCacheBehavior(CloudFrontCacheBehavior cacheBehavior)
        {
            // Null leaves every control unchanged.
            if (cacheBehavior == null)
            {
                return;
            }

            // Without query-string settings the checkbox keeps its current state.
            if (cacheBehavior.GetQueryStringSettings() != null)
            {
                chkEnableQueryString.Checked = cacheBehavior.GetQueryStringSettings().GetForward();
            }

            ttlOptions.SetTotalSeconds(cacheBehavior.GetMinTTL());

            // Finds the row whose origin id equals the behavior's target. With no match the
            // current selection stays.
            foreach (DataRowView dataRow in ((DataTable)cmbTargetOrigin.DataSource).DefaultView)
            {
                if (((DistributionOrigin)dataRow["Origin"]).GetId() == cacheBehavior.GetTargetOriginId())
                {
                    cmbTargetOrigin.SelectedItem = dataRow;
                    break;
                }
            }

            // "self" sets the require-signer flag. Every other signer is appended to the
            // private-content list, which is not cleared first.
            if (cacheBehavior.GetTrustedSigners() != null)
            {
                foreach (string singer in cacheBehavior.GetTrustedSigners().GetSigners())
                {
                    if (singer == "self")
                        privateContent.SetRequireSigner(true);
                    else
                        privateContent.TrustedSigners.Add(singer);
                }                
            }

            // ALLOW_ALL maps to 0 and HTTPS_ONLY to 1; any other policy maps to 2. This mirrors
            // the mapping used when filling.
            cmbAcceptRequests.SelectedIndex = (cacheBehavior.GetViewerProtocolPolicy() == ViewerProtocolPolicy.ALLOW_ALL
                                                ? 0
                                                : (cacheBehavior.GetViewerProtocolPolicy() == ViewerProtocolPolicy.HTTPS_ONLY ? 1 : 2));
        }

        /// <summary>
        /// Always overwrites query-string settings, TTL, target origin and protocol policy. Trusted
        /// signers are set only when some are listed or signing is required.
        /// </summary>
        private void FillDefaultCacheBehavior(ref CloudFrontCacheBehavior cacheBehavior)
        {
            cacheBehavior.SetQueryStringSettings(new QueryStringSettings());
            cacheBehavior.GetQueryStringSettings().SetForward(chkEnableQueryString.Checked);
            cacheBehavior.SetMinTTL(ttlOptions.GetTotalSeconds());
            // Takes the origin id from the "Origin" column of the selected row.
            cacheBehavior.SetTargetOriginId(((DistributionOrigin)((DataRowView)cmbTargetOrigin.SelectedItem)["Origin"]).GetId());
            // For example, signing required with list ["A"] gives ["self","A"]. No signers and no
            // signing leaves trusted signers unset.
            if ((privateContent.TrustedSigners != null && privateContent.TrustedSigners.Count > 0) || privateContent.IsSigningRequired())
            {
                cacheBehavior.SetTrustedSigners(new TrustedSignersConfig());
                cacheBehavior.GetTrustedSigners().SetSigners(new List<string>());
                if (privateContent.IsSigningRequired())
                {
                    cacheBehavior.GetTrustedSigners().GetSigners().Add("self");
                }
                if (privateContent.TrustedSigners != null)
                {
                    cacheBehavior.GetTrustedSigners().GetSigners().AddRange(privateContent.TrustedSigners);
                }
            }
            // Index 0 maps to ALLOW_ALL, 1 to HTTPS_ONLY and anything else to REDIRECT_TO_HTTPS.
            cacheBehavior.SetViewerProtocolPolicy(cmbAcceptRequests.SelectedIndex == 0
                ? ViewerProtocolPolicy.ALLOW_ALL
                : cmbAcceptRequests.SelectedIndex == 1
                    ? ViewerProtocolPolicy.HTTPS_ONLY
                    : ViewerProtocolPolicy.REDIRECT_TO_HTTPS);
        }
        #endregion Validation and Data

        #region TraceEvents
        private void OnChanged()
        {
            // Without subscribers nothing is raised.
            if (Changed == null)
            {
                return;
            }
            Changed(this, EventArgs.Empty);
        }

        #endregion TraceEvents

        #region Event handlers
        private void txtPathPattern_TextChanged(object sender, EventArgs e)
        {
            OnChanged();
        }
        #endregion Event handlers

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PathPatternControl));
            this.lblTargetOrigin = new System.Windows.Forms.Label();
            this.cmbTargetOrigin = new System.Windows.Forms.ComboBox();
            this.lblPathPattern = new System.Windows.Forms.Label();
            this.txtPathPattern = new System.Windows.Forms.TextBox();
            this.ttlOptions = new TorbeRo.Explorer.Console.Controls.Options.TTLOptions();
            this.privateContent = new TorbeRo.Explorer.Console.Controls.PrivateContent();
            this.chkEnableQueryString = new System.Windows.Forms.CheckBox();
            this.lblAcceptRequests = new System.Windows.Forms.Label();
            this.cmbAcceptRequests = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblTargetOrigin
            // 
            resources.ApplyResources(this.lblTargetOrigin, "lblTargetOrigin");
            this.lblTargetOrigin.Name = "lblTargetOrigin";
            // 
            // cmbTargetOrigin
            // 
            resources.ApplyResources(this.cmbTargetOrigin, "cmbTargetOrigin");
            this.cmbTargetOrigin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTargetOrigin.FormattingEnabled = true;
            this.cmbTargetOrigin.Name = "cmbTargetOrigin";
            // 
            // lblPathPattern
            // 
            resources.ApplyResources(this.lblPathPattern, "lblPathPattern");
            this.lblPathPattern.Name = "lblPathPattern";
            // 
            // txtPathPattern
            // 
            resources.ApplyResources(this.txtPathPattern, "txtPathPattern");
            this.txtPathPattern.Name = "txtPathPattern";
            this.txtPathPattern.TextChanged += new System.EventHandler(this.txtPathPattern_TextChanged);
            // 
            // ttlOptions
            // 
            resources.ApplyResources(this.ttlOptions, "ttlOptions");
            this.ttlOptions.SetTotalSeconds(0L);
            this.ttlOptions.Name = "ttlOptions";
            // 
            // privateContent
            // 
            resources.ApplyResources(this.privateContent, "privateContent");
            this.privateContent.SetSignerVisibility(true);
            this.privateContent.SetTrustedSignersVisible(false);
            this.privateContent.Name = "privateContent";
            this.privateContent.SetSelectedKeyName(Properties.Resources.strEnabledDescription);
            this.privateContent.SetRequireSigner(false);
            this.privateContent.TrustedSigners = ((System.Collections.Generic.List<string>)(resources.GetObject("privateContent.TrustedSigners")));
            this.privateContent.SetReadOnly(false);
            // 
            // chkEnableQueryString
            // 
            resources.ApplyResources(this.chkEnableQueryString, "chkEnableQueryString");
            this.chkEnableQueryString.Name = "chkEnableQueryString";
            this.chkEnableQueryString.UseVisualStyleBackColor = true;
            // 
            // lblAcceptRequests
            // 
            resources.ApplyResources(this.lblAcceptRequests, "lblAcceptRequests");
            this.lblAcceptRequests.Name = "lblAcceptRequests";
            // 
            // cmbAcceptRequests
            // 
            this.cmbAcceptRequests.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAcceptRequests.FormattingEnabled = true;
            this.cmbAcceptRequests.Items.AddRange(new object[] {
            resources.GetString("cmbAcceptRequests.Items"),
            resources.GetString("cmbAcceptRequests.Items1"),
            resources.GetString("cmbAcceptRequests.Items2")});
            resources.ApplyResources(this.cmbAcceptRequests, "cmbAcceptRequests");
            this.cmbAcceptRequests.Name = "cmbAcceptRequests";
            // 
            // PathPatternControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.cmbAcceptRequests);
            this.Controls.Add(this.lblAcceptRequests);
            this.Controls.Add(this.chkEnableQueryString);
            this.Controls.Add(this.ttlOptions);
            this.Controls.Add(this.txtPathPattern);
            this.Controls.Add(this.lblPathPattern);
            this.Controls.Add(this.lblTargetOrigin);
            this.Controls.Add(this.cmbTargetOrigin);
            this.Controls.Add(this.privateContent);
            this.Name = "PathPatternControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Windows Form Designer generated code

        #endregion Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblAcceptRequests;
        private System.Windows.Forms.ComboBox cmbAcceptRequests;
        /// <summary>
        /// Holds the signer state that filling reads back: the require-signer flag and the
        /// trusted-signer list.
        /// </summary>
        private TorbeRo.Explorer.Console.Controls.PrivateContent privateContent;
        protected System.Windows.Forms.CheckBox chkEnableQueryString;
        /// <summary>
        /// Its total seconds become the behavior's minimum TTL.
        /// </summary>
        private TorbeRo.Explorer.Console.Controls.Options.TTLOptions ttlOptions;
        private System.Windows.Forms.TextBox txtPathPattern;
        private System.Windows.Forms.Label lblPathPattern;
        private System.Windows.Forms.Label lblTargetOrigin;
        private System.Windows.Forms.ComboBox cmbTargetOrigin;
    }
}
