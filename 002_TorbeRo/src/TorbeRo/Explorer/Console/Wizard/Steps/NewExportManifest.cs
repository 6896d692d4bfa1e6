/*
 * A wizard step that adds a log-level drop-down to the base manifest step and stores the chosen
 * text through ExportSettings. It also requires a non-blank secondary path and password before the
 * step counts as valid. Loading and saving chain to the base first and then handle the drop-down,
 * so the base fields are always restored or written before the log level. The form's Load event
 * goes through OnModelChanged to the base OnFormLoad.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TextData;
using TorbeRo.S3Client.ImportExport;

namespace TorbeRo.Explorer.Console.Wizard.Steps
{
    public class NewExportManifest : NewManifest
    {
        private IContainer components;
        private ComboBox m_cbBootableImagesList;
        private Label label14;
        private Label label2;
        private Label label16;
        private Label label17;
        private Label label5;
        private Label label6;

        /// <summary>
        /// The getter returns the text of the selected drop-down item and needs an item to be
        /// selected. ClearSelection leaves none selected, and the constructor selects the first
        /// one.
        /// </summary>
        public string LogLevel
        {
            get
            {
                return m_cbBootableImagesList.SelectedItem.ToString();
            }
            set
            {
                m_cbBootableImagesList.SelectedItem = value;
            }
        }

        /// <summary>
        /// Selecting index 0 gives IsValid a non-null SelectedItem from the start. It also raises
        /// onLogLevelChanged before the step is shown.
        /// </summary>
        public NewExportManifest(bool jobIdReceived, string serviceFolderOnDrive, ClientConfig model) :
            base(jobIdReceived, serviceFolderOnDrive, model)
        {
            InitializeComponent();
            
            m_cbBootableImagesList.SelectedIndex = 0;
            folderLabel.BringToFront();
        }

        /// <summary>
        /// Adds checks to the base rules (bucket path, comment, sign-up success) for the log level,
        /// the secondary path and a password that is not just whitespace.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return
                    base.IsValid
                    && m_cbBootableImagesList.SelectedItem != null
                    && !string.IsNullOrEmpty(secondaryPathSelector.GetPath())
                    && passwordTextBox.Text.Trim().Length > 0
                    && !string.IsNullOrEmpty(m_cbBootableImagesList.SelectedItem.ToString());
            }
        }

        protected override void RestoreSelection()
        {
            base.RestoreSelection();
            // The cast needs GetSettings() to hold an ExportSettings; any other ManifestSettings
            // type throws InvalidCastException.
            this.LogLevel = ((ExportSettings)GetSettings()).GetLogLevel();
        }

        public override void SaveToSettings()
        {
            base.SaveToSettings();
            ((ExportSettings) GetSettings()).SetLogLevel(LogLevel);
        }

        protected override void ClearSelection()
        {
            base.ClearSelection();
            m_cbBootableImagesList.SelectedItem = null;
        }

        /// <summary>
        /// The secondary selector gets whatever profile is selected, even one that is not a
        /// CloudSession, which the base handler would skip. The base handler then runs the sign-up
        /// check.
        /// </summary>
        protected override void OnAccountSelected(object sender, EventArgs e)
        {
            if (secondaryPathSelector != null)
            {
                secondaryPathSelector.SetAccount(accountComboBox.SelectedProfile);
            }
            base.OnAccountSelected(sender, e);
        }

        /// <summary>
        /// A new log level changes this step's state, so the wizard is notified.
        /// </summary>
        private void onLogLevelChanged(object sender, EventArgs e)
        {
            base.NotifyStepChanged();
        }

        private void OnModelChanged(object sender, EventArgs e)
        {
            OnFormLoad(sender, e);
        }

        /// <summary>
        /// The base sets the custom-path checkbox from the saved log path; this override then
        /// always leaves it checked.
        /// </summary>
        protected override void OnSecondaryPathLoaded(object sender, EventArgs e)
        {
            base.OnSecondaryPathLoaded(sender, e);
            useCustomPathCheckBox.Checked = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reapplies this class's resources to the inherited controls by their resource names. It
        /// fills the drop-down with four resource strings and wires the Load and selection
        /// handlers. SetChildIndex with 0 on each control in turn reorders the z-order so that the
        /// last control listed ends up on top.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(NewExportManifest));
            this.m_cbBootableImagesList = new ComboBox();
            this.label14 = new Label();
            this.label2 = new Label();
            this.label16 = new Label();
            this.label17 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.SuspendLayout();
            // 
            // accountComboBox
            // 
            resources.ApplyResources(this.accountComboBox, "m_cbAccount");
            // 
            // manifestFileTextBox
            // 
            resources.ApplyResources(this.manifestFileTextBox, "m_fileWithFilesToExport");
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "m_btnBrowseFileWithFilesList");
            // 
            // bucketLabel
            // 
            resources.ApplyResources(this.bucketLabel, "label15");
            // 
            // pathLabel
            // 
            resources.ApplyResources(this.pathLabel, "lbStep1");
            // 
            // folderLabel
            // 
            resources.ApplyResources(this.folderLabel, "lbStep2");
            // 
            // bucketPathSelector
            // 
            resources.ApplyResources(this.bucketPathSelector, "m_selectBucketAndPath");
            // 
            // commentTextBox
            // 
            resources.ApplyResources(this.commentTextBox, "m_txtCommentToImport");
            // 
            // commentLabel
            // 
            resources.ApplyResources(this.commentLabel, "lbDetails");
            // 
            // secondaryPathSelector
            // 
            resources.ApplyResources(this.secondaryPathSelector, "m_cbInternalStorage");
            // 
            // useCustomPathCheckBox
            // 
            this.useCustomPathCheckBox.Checked = true;
            this.useCustomPathCheckBox.CheckState = CheckState.Checked;
            resources.ApplyResources(this.useCustomPathCheckBox, "m_cbInternalStorageEnable");
            // 
            // customPathLabel
            // 
            resources.ApplyResources(this.customPathLabel, "label7");
            // 
            // customBucketLabel
            // 
            resources.ApplyResources(this.customBucketLabel, "label11");
            // 
            // customKeyLabel
            // 
            resources.ApplyResources(this.customKeyLabel, "lbStep3");
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "label10");
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "m_txtPassword");
            // 
            // showPasswordCheckBox
            // 
            resources.ApplyResources(this.showPasswordCheckBox, "m_cbxShowPassword");
            // 
            // m_cbBootableImagesList
            // 
            this.m_cbBootableImagesList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cbBootableImagesList.FormattingEnabled = true;
            this.m_cbBootableImagesList.Items.AddRange(new object[]
            {
                resources.GetString(StringTable.adz()),
                resources.GetString(StringTable.aEA()),
                resources.GetString(StringTable.aEa()),
                resources.GetString(StringTable.aEB())
            });
            resources.ApplyResources(this.m_cbBootableImagesList, "m_cbBootableImagesList");
            this.m_cbBootableImagesList.Name = "m_cbBootableImagesList";
            this.m_cbBootableImagesList.SelectedIndexChanged += onLogLevelChanged;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.BackColor = Color.Transparent;
            this.label14.Name = "label14";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // NewExportManifest
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.m_cbBootableImagesList);
            this.Controls.Add(this.label2);
            this.Name = "NewExportManifest";
            this.Load += OnModelChanged;
            this.Controls.SetChildIndex(this.showPasswordCheckBox, 0);
            this.Controls.SetChildIndex(this.passwordLabel, 0);
            this.Controls.SetChildIndex(this.passwordTextBox, 0);
            this.Controls.SetChildIndex(this.customBucketLabel, 0);
            this.Controls.SetChildIndex(this.customPathLabel, 0);
            this.Controls.SetChildIndex(this.useCustomPathCheckBox, 0);
            this.Controls.SetChildIndex(this.commentLabel, 0);
            this.Controls.SetChildIndex(this.folderLabel, 0);
            this.Controls.SetChildIndex(this.bucketPathSelector, 0);
            this.Controls.SetChildIndex(this.bucketLabel, 0);
            this.Controls.SetChildIndex(this.pathLabel, 0);
            this.Controls.SetChildIndex(this.accountComboBox, 0);
            this.Controls.SetChildIndex(this.manifestFileTextBox, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.browseButton, 0);
            this.Controls.SetChildIndex(this.m_cbBootableImagesList, 0);
            this.Controls.SetChildIndex(this.commentTextBox, 0);
            this.Controls.SetChildIndex(this.secondaryPathSelector, 0);
            this.Controls.SetChildIndex(this.label16, 0);
            this.Controls.SetChildIndex(this.customKeyLabel, 0);
            this.Controls.SetChildIndex(this.label17, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
