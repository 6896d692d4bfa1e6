/*
 * A user control for editing a distribution's signer key pair and trusted signers.
 * LoadDistribution fills it from a LoadResult: it lists the key-pair names, selects the
 * distribution's current signer, copies the trusted signers, and decides whether the signer fields
 * are read-only. Enabled state flows through SetControlsEnabled, which the enable check box drives
 * and which the read-only flag and UpdateButtonStates refine. User edits raise ContentChanged, but
 * only after LoadDistribution has set d_uiInitialized, so values set during loading do not count
 * as changes. The getters read the final choices back for the hosting options page.
 */
namespace TorbeRo.Explorer.Console.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using TorbeRo.Client;
    using TorbeRo.Explorer.Console.Dialogs;
    using TorbeRo.Explorer.Console.Properties;
    using TorbeRo.S3Client.CloudFront;
    using TorbeRo.Shared.Controls;
    using TextData;

    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Visual Studio Designer was used to setup layout.")]
    public class PrivateContent : UserControl
    {
        #region Private members
        /// <summary>
        /// Distribution being edited
        /// </summary>
        private Distribution2 d_curDistribution;

        /// <summary>
        /// Dictionary with available key pairs
        /// </summary>
        protected Dictionary<string, KeyPair> keyPairs = null;

        protected bool isLoading;

        private IContainer components;
        protected CheckBox EnableCheckBox;
        private GroupBox oaiTable;
        private Label lblDistribution;
        protected ComboBox SignerComboBox;
        protected TextBox KeyIdTextBox;
        private Label lblAddress;
        private Label lblId;
        protected TextBox KeyValueTextBox;
        private GroupBox trustedSignersTable;
        protected ListBox TrustedSignersListBox;
        protected CheckBox RequireSignerCheckBox;
        private Button btnAddTrustedSigner;
        private NoteControl noteControl1;
        private Button btnRemoveSigner;

        /// <summary>
        /// Flag indicating whether UI has been initialized
        /// </summary>
        private bool d_uiInitialized;

        /// <summary>
        /// Flag indicating whether signer fields are read only
        /// </summary>
        private bool d_refreshUi = false;

        #endregion Private members

        #region Public events
        /// <summary>
        /// Event fired when 'content changed'
        /// </summary>
        public event EventHandler ContentChanged;
        #endregion Public events

        /// <summary>
        /// Ctor
        /// </summary>
        public PrivateContent()
        {
            InitializeComponent();

            // This brings the inner controls in line with the initial state of the check box.
            UpdateControls();
        }

        #region Public properties

        /// <summary>
        /// Gets or sets wheter private content is enabled
        /// </summary>
        [DefaultValue(false)]
        public bool IsEnabled
        {
            get
            {
                return EnableCheckBox.Checked;
            }
            set
            {
                EnableCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Gets selected key name if enabled
        /// </summary>
        public string GetSelectedKeyName()
        {
            // When private content is off, callers get an empty name rather than the stale combo
            // text.
            if (!EnableCheckBox.Checked)
            {
                return string.Empty;
            }

            return SignerComboBox.Text;
        }

        /// <summary>
        /// Sets selected key name
        /// </summary>
        public void SetSelectedKeyName(string value)
        {
            SignerComboBox.Text = value;
        }

        /// <summary>
        /// Gets whether UI is initialized
        /// </summary>
        public bool IsSuppressingEvents()
        {
            // This returns true once loading has finished, and true means events are raised.
            return d_uiInitialized;
        }

        /// <summary>
        /// Sets whether UI is initialized
        /// </summary>
        private void SetSuppressingEvents(bool value)
        {
            d_uiInitialized = value;
        }

        /// <summary>
        /// Gets active distribution
        /// </summary>
        public Distribution2 GetDistributionConfig()
        {
            return d_curDistribution;
        }

        /// <summary>
        /// Gets a list of trusted signers
        /// </summary>        
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<string> TrustedSigners
        {
            get
            {
                // When the signer group is hidden, the enable box is hidden too, so the list is
                // returned without consulting it.
                if (!oaiTable.Visible)
                {
                    List<string> result = null;
                    if (TrustedSignersListBox.Items != null)
                    {
                        result = new List<string>();
                        foreach (object ositem in TrustedSignersListBox.Items)
                        {
                            result.Add(ositem.ToString());
                        }
                    }
                    return result;
                }

                if (EnableCheckBox.Checked)
                {
                    List<string> result = null;
                    if (TrustedSignersListBox.Items != null)
                    {
                        result = new List<string>();
                        foreach (object ositem in TrustedSignersListBox.Items)
                        {
                            result.Add(ositem.ToString());
                        }
                    }
                    return result;
                }

                // null means enabled but unchecked, which differs from an empty list.
                return null;
            }
            set
            {
                // BeginUpdate and EndUpdate batch the redraw; a null value just leaves the list
                // cleared.
                TrustedSignersListBox.BeginUpdate();
                TrustedSignersListBox.Items.Clear();
                if (value != null)
                {
                    TrustedSignersListBox.Items.AddRange(value.ToArray());
                }

                TrustedSignersListBox.EndUpdate();
            }
        }

        /// <summary>
        /// Returns whether signing is required
        /// </summary>
        public bool IsSigningRequired()
        {
            // A hidden check box counts as enabled. Hidden with require checked gives true, while
            // visible but unchecked gives false whatever RequireSignerCheckBox says.
            return (EnableCheckBox.Checked || !EnableCheckBox.Visible) && RequireSignerCheckBox.Checked;
        }

        /// <summary>
        /// Sets whether signing is required
        /// </summary>
        /// <param name="state">State</param>
        public void SetRequireSigner(bool state)
        {
            RequireSignerCheckBox.Checked = state;
        }

        /// <summary>
        /// Gets whether signer fields are read only
        /// </summary>
        public bool IsReadOnly()
        {
            return d_refreshUi;
        }

        /// <summary>
        /// Sets whether signer fields are read only
        /// </summary>
        public void SetReadOnly(bool value)
        {
            d_refreshUi = value;
        }

        #region Display settings

        /// <summary>
        /// Gets whether trusted signers are hidden
        /// </summary>
        public bool IsTrustedSignersHidden() { return !trustedSignersTable.Visible; }

        /// <summary>
        /// Sets whether trusted signers are hidden
        /// </summary>
        public void SetTrustedSignersVisible(bool value)
        {            
            // The parameter is inverted: true hides the trusted signers group and false shows it.
            trustedSignersTable.Visible = !value;
        }

        /// <summary>
        /// Gets whether signer group is hidden
        /// </summary>
        public bool IsSignerGroupHidden()
        { return !oaiTable.Visible; }

        /// <summary>
        /// Sets whether signer group is hidden
        /// </summary>
        public void SetSignerVisibility(bool value)
        {
            // Passing true hides the check box and the signer group, and enables the
            // trusted-signer controls directly, since no visible check box is left to enable them.
            EnableCheckBox.Visible = !value;
            oaiTable.Visible = !value;            
            if (value == true)
            {                
                trustedSignersTable.Enabled = true;
                TrustedSignersListBox.Enabled = true;
                RequireSignerCheckBox.Enabled = true;
                btnAddTrustedSigner.Enabled = true;
                btnRemoveSigner.Enabled = true;                
                noteControl1.Enabled = true;
            }
        }

        public void EnableControls()
        {
            EnableCheckBox.Enabled = true;
            SetControlsEnabled(EnableCheckBox.Checked);
        }

        public void DisableControls()
        {
            // Disabling the inner controls first and the check box last leaves everything off
            // regardless of the box's checked state.
            SetControlsEnabled(false);
            EnableCheckBox.Enabled = false;            
        }

        public void DisableSignerCheck()
        {
            // Only the check box is locked; the inner controls keep whatever state they had.
            EnableCheckBox.Enabled = false;
        }

        #endregion

        #endregion Public properties

        #region Helper Methods

        /// <summary>
        /// Helper method that indicates whether we can add more signers
        /// </summary>
        protected void UpdateButtonStates()
        {
            // Only up to 5 trusted signers can be added
            btnAddTrustedSigner.Enabled = TrustedSignersListBox.Items.Count < 5;

            // Remove is possible only with at least one item selected.
            if (TrustedSignersListBox.Items.Count > 0 && TrustedSignersListBox.SelectedItems.Count > 0)
            {
                btnRemoveSigner.Enabled = true;
            }
            else
            {
                btnRemoveSigner.Enabled = false;
            }
        }

        /// <summary>
        /// Helper method enables Ui
        /// </summary>
        public void SetControlsEnabled(bool state)
        {
            // The trusted-signer controls follow the state directly.
            TrustedSignersListBox.Enabled = state;
            RequireSignerCheckBox.Enabled = state;
            btnAddTrustedSigner.Enabled = state;
            btnRemoveSigner.Enabled = state;            
            noteControl1.Enabled = state;
            trustedSignersTable.Enabled = state;

            // The signer fields also require not being read-only. For example, with state true and
            // read-only true the combo is disabled while the trusted-signer list is enabled.
            lblDistribution.Enabled = (state & !IsReadOnly());
            SignerComboBox.Enabled = (state & !IsReadOnly());            
            lblAddress.Enabled = (state & !IsReadOnly());
            KeyIdTextBox.Enabled = (state & !IsReadOnly());
            lblId.Enabled = (state & !IsReadOnly());
            KeyValueTextBox.Enabled = (state & !IsReadOnly());
            oaiTable.Enabled = (state & !IsReadOnly()); 
            
            if (state == true)
            {
                // This overrides the unconditional enabling above, so with five signers the add
                // button ends up disabled and with no selection so does remove.
                UpdateButtonStates();

                if (SignerComboBox.Items.Count > 0 && SignerComboBox.SelectedItem == null)
                {
                    // Setting SelectedItem fires SelectedIndexChanged, which after loading raises
                    // ContentChanged and fills the key fields.
                    SignerComboBox.SelectedItem = SignerComboBox.Items[0];
                }
            }
        }

        /// <summary>
        /// Helper method that customizes and controls content of the form
        /// </summary>
        protected void UpdateControls()
        {
            // This syncs the inner controls with the check box.
            SetControlsEnabled(EnableCheckBox.Checked);
        }

        #endregion Helper methods

        #region Event handers

        private void OnTrustedSignersEnabled(object sender, EventArgs e)
        {
            // Check-box changes made by LoadDistribution before it sets the flag are not reported
            // as edits.
            if (IsSuppressingEvents())
            {
                RaiseContentChangedEvent();
            }

            SetControlsEnabled(EnableCheckBox.Checked);
        }

        /// <summary>
        /// Event handler for 'Add TS' button
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event parameters</param>
        private void OnAddTrustedSignerClick(object sender, EventArgs e)
        {
            // The using block disposes the dialog whether or not it was confirmed.
            using (DistributionAddTrustedSigner dialog = new DistributionAddTrustedSigner())
            {
                if (DialogResult.OK == dialog.ShowDialog(this))
                {
                    // Duplicates are not checked here; the limit of five is enforced only by
                    // UpdateButtonStates disabling the add button.
                    TrustedSignersListBox.Items.Add(dialog.TrustedSigner);
                    UpdateButtonStates();
                    RaiseContentChangedEvent();
                }
            }
        }

        /// <summary>
        /// Event handler for 'Remove TS' button
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event parameters</param>
        private void OnRemoveTrustedSignerClick(object sender, EventArgs e)
        {
            // Selected items are copied first because removing items while enumerating
            // SelectedItems would change that collection during the loop.
            List<object> itemsToRemove = new List<object>();
            foreach (object item in TrustedSignersListBox.SelectedItems)
            {
                itemsToRemove.Add(item);
            }

            if (itemsToRemove.Count > 0)
            {
                // ContentChanged is raised before the items are removed, so a listener reading
                // TrustedSigners at that moment still sees them.
                RaiseContentChangedEvent();
            }

            foreach (object item in itemsToRemove)
            {
                TrustedSignersListBox.Items.Remove(item);
            }

            UpdateButtonStates();
        }

        /// <summary>
        /// Event handler for switching selection in trusted signer lis
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event parameters</param>
        private void OnTrustedSignerSelectionChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        /// <summary>
        /// Initializes distributions ui
        /// </summary>
        /// <param name="result">Backround job return result</param>
        public void LoadDistribution(LoadResult result)
        {
            // Resetting fires CheckedChanged only if the box was checked, and that handler then
            // disables the inner controls.
            EnableCheckBox.Checked = false;
            SignerComboBox.Items.Clear();
            TrustedSignersListBox.Items.Clear();

            KeyIdTextBox.Text = String.Empty;
            KeyValueTextBox.Text = String.Empty;

            // With a null result everything stays cleared and unchecked, and the distribution and
            // key pairs from any previous load are kept.
            if (result != null)
            {
                d_curDistribution = result.GetDistributionConfig();
                keyPairs = result.GetKeyPairs();
                if (keyPairs != null)
                {
                    // Items are added in dictionary order. When a name equals the distribution's
                    // signer name, it is selected and its id and value fill the text boxes.
                    foreach (String s in keyPairs.Keys)
                    {
                        SignerComboBox.Items.Add(s);
                        if (d_curDistribution != null && d_curDistribution.GetCacheBehaviour().GetSigner() != null && d_curDistribution.GetCacheBehaviour().GetSigner().GetName() == s)
                        {
                            SignerComboBox.SelectedItem = s;
                            KeyIdTextBox.Text = keyPairs[s].GetKeyId();
                            KeyValueTextBox.Text = keyPairs[s].GetKeyValue();
                        }
                    }
                }

                // The control is enabled when the distribution supports trusted signers or OAI.
                // With OAI only, read-only is set first, because SetControlsEnabled reads it and
                // would otherwise enable the signer fields.
                if (d_curDistribution != null && (d_curDistribution.SupportsTrustedSigners() || d_curDistribution.SupportsOAI()))
                {
                    SetReadOnly(!d_curDistribution.SupportsTrustedSigners());

                    this.SetControlsEnabled(true);
                    // Checking the box triggers OnTrustedSignersEnabled, which runs
                    // SetControlsEnabled again with the same read-only flag.
                    EnableCheckBox.Checked = true;
                    if (d_curDistribution.GetCacheBehaviour().GetTrustedSigners() != null)
                    {
                        foreach (string s in d_curDistribution.GetCacheBehaviour().GetTrustedSigners())
                        {
                            TrustedSignersListBox.Items.Add(s);
                        }
                    }
                    RequireSignerCheckBox.Checked = d_curDistribution.GetCacheBehaviour().GetRequireSigner();
                    // The buttons are refreshed here because SetControlsEnabled above ran against
                    // an empty list.
                    UpdateButtonStates();
                }

                // This read-only flag is set after enabling, so it takes effect on the next
                // SetControlsEnabled call, not on the state already shown.
                if (d_curDistribution != null && d_curDistribution.GetCacheBehaviour().GetSigner() == null)
                {
                    SetReadOnly(true);
                }
            }

            // From here on, the handlers raise ContentChanged for user edits.
            SetSuppressingEvents(true);
        }

        /// <summary>
        /// Selected signer changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void OnOaisSelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsSuppressingEvents())
            {
                RaiseContentChangedEvent();

                if (keyPairs != null)
                {
                    KeyPair selectedKeyPair;
                    // An unknown name leaves selectedKeyPair null, which clears the key fields
                    // below.
                    keyPairs.TryGetValue(SignerComboBox.Text, out selectedKeyPair);

                    if (selectedKeyPair != null)
                    {
                        KeyIdTextBox.Text = keyPairs[SignerComboBox.Text].GetKeyId();
                        KeyValueTextBox.Text = keyPairs[SignerComboBox.Text].GetKeyValue();
                    }
                    else
                    {
                        KeyIdTextBox.Text = string.Empty;
                        KeyValueTextBox.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// 'Require signer' option changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void OnRequireSignerCheckedChanged(object sender, EventArgs e)
        {
            if (IsSuppressingEvents())
            {
                RaiseContentChangedEvent();
            }
        }

        /// <summary>
        /// Event private to be raised when any setting changed
        /// </summary>
        private void RaiseContentChangedEvent()
        {
            // Without subscribers the event is null, so it is raised only when someone listens.
            if (ContentChanged != null)
            {
                ContentChanged(this, EventArgs.Empty);
            }
        }

        #endregion Event handlers

        #region IDisposable
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Disposing flag</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion IDisposable

        /// <summary>
        /// SignerComboBox uses DropDownList, so its text is always one of the listed names or
        /// empty. The key fields are read-only, and the list's MultiExtended selection lets one
        /// removal take several signers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrivateContent));
            this.EnableCheckBox = new CheckBox();
            this.oaiTable = new GroupBox();
            this.lblDistribution = new Label();
            this.SignerComboBox = new ComboBox();
            this.KeyIdTextBox = new TextBox();
            this.lblAddress = new Label();
            this.lblId = new Label();
            this.KeyValueTextBox = new TextBox();
            this.trustedSignersTable = new GroupBox();
            this.TrustedSignersListBox = new ListBox();
            this.RequireSignerCheckBox = new CheckBox();
            this.btnAddTrustedSigner = new Button();
            this.noteControl1 = new NoteControl();
            this.btnRemoveSigner = new Button();
            this.oaiTable.SuspendLayout();
            this.trustedSignersTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // EnableCheckBox
            // 
            resources.ApplyResources(this.EnableCheckBox, StringTable.CachedString1822());
            this.EnableCheckBox.Name = StringTable.CachedString1822();
            this.EnableCheckBox.UseVisualStyleBackColor = true;
            this.EnableCheckBox.CheckedChanged += new EventHandler(this.OnTrustedSignersEnabled);
            // 
            // oaiTable
            // 
            resources.ApplyResources(this.oaiTable, StringTable.CachedString1823());
            this.oaiTable.Controls.Add(this.lblDistribution);
            this.oaiTable.Controls.Add(this.SignerComboBox);
            this.oaiTable.Controls.Add(this.KeyIdTextBox);
            this.oaiTable.Controls.Add(this.lblAddress);
            this.oaiTable.Controls.Add(this.lblId);
            this.oaiTable.Controls.Add(this.KeyValueTextBox);
            this.oaiTable.Name = StringTable.CachedString1823();
            this.oaiTable.TabStop = false;
            // 
            // lblDistribution
            // 
            resources.ApplyResources(this.lblDistribution, StringTable.CachedString1824());
            this.lblDistribution.Name = StringTable.CachedString1824();
            // 
            // SignerComboBox
            // 
            resources.ApplyResources(this.SignerComboBox, StringTable.CachedString1825());
            this.SignerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SignerComboBox.FormattingEnabled = true;
            this.SignerComboBox.Name = StringTable.CachedString1825();
            this.SignerComboBox.SelectedIndexChanged += new EventHandler(this.OnOaisSelectedIndexChanged);
            // 
            // KeyIdTextBox
            // 
            resources.ApplyResources(this.KeyIdTextBox, StringTable.CachedString1826());
            this.KeyIdTextBox.Name = StringTable.CachedString1826();
            this.KeyIdTextBox.ReadOnly = true;
            // 
            // lblAddress
            // 
            resources.ApplyResources(this.lblAddress, StringTable.CachedString1827());
            this.lblAddress.Name = StringTable.CachedString1827();
            // 
            // lblId
            // 
            resources.ApplyResources(this.lblId, StringTable.CachedString1828());
            this.lblId.Name = StringTable.CachedString1828();
            // 
            // KeyValueTextBox
            // 
            resources.ApplyResources(this.KeyValueTextBox, StringTable.CachedString1829());
            this.KeyValueTextBox.Name = StringTable.CachedString1829();
            this.KeyValueTextBox.ReadOnly = true;
            // 
            // trustedSignersTable
            // 
            resources.ApplyResources(this.trustedSignersTable, StringTable.CachedString1830());
            this.trustedSignersTable.Controls.Add(this.TrustedSignersListBox);
            this.trustedSignersTable.Controls.Add(this.RequireSignerCheckBox);
            this.trustedSignersTable.Controls.Add(this.btnAddTrustedSigner);
            this.trustedSignersTable.Controls.Add(this.noteControl1);
            this.trustedSignersTable.Controls.Add(this.btnRemoveSigner);
            this.trustedSignersTable.Name = StringTable.CachedString1830();
            this.trustedSignersTable.TabStop = false;
            // 
            // TrustedSignersListBox
            // 
            resources.ApplyResources(this.TrustedSignersListBox, StringTable.CachedString1831());
            this.TrustedSignersListBox.FormattingEnabled = true;
            this.TrustedSignersListBox.Name = StringTable.CachedString1831();
            this.TrustedSignersListBox.SelectionMode = SelectionMode.MultiExtended;
            this.TrustedSignersListBox.TabStop = false;
            this.TrustedSignersListBox.SelectedIndexChanged += new EventHandler(this.OnTrustedSignerSelectionChanged);
            // 
            // RequireSignerCheckBox
            // 
            resources.ApplyResources(this.RequireSignerCheckBox, StringTable.CachedString1832());
            this.RequireSignerCheckBox.Name = StringTable.CachedString1832();
            this.RequireSignerCheckBox.UseVisualStyleBackColor = true;
            this.RequireSignerCheckBox.CheckedChanged += new EventHandler(this.OnRequireSignerCheckedChanged);
            // 
            // btnAddTrustedSigner
            // 
            resources.ApplyResources(this.btnAddTrustedSigner, StringTable.CachedString1833());
            this.btnAddTrustedSigner.Name = StringTable.CachedString1833();
            this.btnAddTrustedSigner.UseVisualStyleBackColor = true;
            this.btnAddTrustedSigner.Click += new EventHandler(this.OnAddTrustedSignerClick);
            // 
            // noteControl1
            // 
            resources.ApplyResources(this.noteControl1, StringTable.CachedString1834());
            this.noteControl1.BackColor = Color.Transparent;
            this.noteControl1.Name = StringTable.CachedString1834();
            // 
            // btnRemoveSigner
            // 
            resources.ApplyResources(this.btnRemoveSigner, StringTable.CachedString1835());
            this.btnRemoveSigner.Name = StringTable.CachedString1835();
            this.btnRemoveSigner.UseVisualStyleBackColor = true;
            this.btnRemoveSigner.Click += new EventHandler(this.OnRemoveTrustedSignerClick);
            // 
            // PrivateContent
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.EnableCheckBox);
            this.Controls.Add(this.oaiTable);
            this.Controls.Add(this.trustedSignersTable);
            this.Name = StringTable.CachedString1836();
            this.oaiTable.ResumeLayout(false);
            this.oaiTable.PerformLayout();
            this.trustedSignersTable.ResumeLayout(false);
            this.trustedSignersTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
