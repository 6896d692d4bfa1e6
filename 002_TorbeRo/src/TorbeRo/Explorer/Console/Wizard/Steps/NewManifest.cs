/*
 * A wizard step for choosing an S3 account, a bucket path, a comment, an optional secondary (log)
 * path and a password. It can pre-fill them from manifest lines read from a local file or from a
 * service folder's job status. Lines pass through UpdateUiControlsWithFilesList, which clears the
 * controls, hands the lines to ManifestSettings.TryRead and, on success, RestoreSelection refills
 * the controls and starts bucket loads. The selectors' Loaded callbacks then reset the cursor,
 * re-enable browsing and raise the step's events. SaveToSettings writes the controls back, and
 * SetSettings must be called before any load or save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.IO;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Wizard.Base;
using TorbeRo.S3Client.ImportExport;
using ClientConfig = TorbeRo.S3Client.ImportExport.ClientConfig;
using TorbeRo.Shared.Dialogs;
using TextData;

namespace TorbeRo.Explorer.Console.Wizard.Steps
{
    /// <summary>
    /// Validity depends on m_success, which is set by the import/export sign-up check that runs
    /// whenever an account is chosen.
    /// </summary>
    public class NewManifest : WizardStep
    {
        /// <summary>
        /// Used to query job status; replaced by the selected account's S3 model once an account is
        /// chosen.
        /// </summary>
        protected ClientConfig ExportContext;
        private EventHandler m_manifestLoaded;
        private EventHandler m_manifestDownloaded;
        private EventHandler m_pathSelected;
        private EventHandler m_manifestRefreshing;
        /// <summary>
        /// True from the start of a manifest load until OnManifestDownloaded runs. The downloaded
        /// event is raised only while it is true.
        /// </summary>
        public bool IsDownloading;
        /// <summary>
        /// Starting folder for the browse dialog; when empty, the user's Personal folder is used.
        /// </summary>
        public string InitialDirectory;
        /// <summary>
        /// When non-empty, form load fetches the manifest from this folder's job status.
        /// </summary>
        private readonly string m_serviceFolderOnDrive;
        /// <summary>
        /// Result of the last sign-up check. It stays unchanged if that check threw an exception.
        /// </summary>
        private bool m_success;
        private IContainer components;
        private Label label1;
        private Label label14;
        protected AccountComboBox accountComboBox;
        private Label label4;
        protected TextBox manifestFileTextBox;
        protected Button browseButton;
        protected Label bucketLabel;
        protected Label pathLabel;
        protected Label folderLabel;
        protected SelectBucketAndPath bucketPathSelector;
        protected TextBox commentTextBox;
        protected Label commentLabel;
        protected SelectBucketAndPath secondaryPathSelector;
        protected CheckBox useCustomPathCheckBox;
        protected Label customPathLabel;
        protected Label customBucketLabel;
        protected Label customKeyLabel;
        protected Label passwordLabel;
        protected TextBox passwordTextBox;
        protected CheckBox showPasswordCheckBox;
        private BucketLocation m_importedBucketLocation;
        private ManifestSettings m_model;

        /// <summary>
        /// Orders accounts by their ToString text, ordinal and case-insensitive, so "beta" sorts
        /// after "Alpha".
        /// </summary>
        private static readonly Comparison<CloudAccount> accountComparison = AccountComparison;

        /// <summary>
        /// Replaced, not appended, by each manifest load. After a failed service load it holds an
        /// empty list.
        /// </summary>
        public List<string> ManifestLines = new List<string>();

        public NewManifest()
        {
            InitializeComponent();
            // Account list is filled only when BrowserLauncher.IsDesignMode() is false; OnFormLoad skips
            // loading under the same condition.
            if (!BrowserLauncher.IsDesignMode())
            {
                var accounts = new AccountList();
                foreach (CloudAccount account in OptionsFactory.Factory.Instances)
                {
                    // Only S3-type accounts are offered in the combo box.
                    if (account.GetSettings().CloudType == CloudType.S3)
                    {
                        accounts.Add(account);
                    }
                }
                accounts.Sort(accountComparison);
                accountComboBox.Initialize(accounts);
            }
        }

        /// <summary>
        /// When a job id is already known, the file path box, its label and the browse button are
        /// hidden. The two Loaded hooks finish the asynchronous bucket loads started by
        /// RestoreSelection and OnAccountSelected.
        /// </summary>
        public NewManifest(bool jobIdReceived, string serviceFolderOnDrive, ClientConfig model)
            : this()
        {
            m_serviceFolderOnDrive = serviceFolderOnDrive;
            ExportContext = model;
            manifestFileTextBox.Visible = !jobIdReceived;
            pathLabel.Visible = !jobIdReceived;
            browseButton.Visible = !jobIdReceived;

            secondaryPathSelector.AddLoaded(OnSecondaryPathLoaded);
            bucketPathSelector.AddLoaded(OnManifestDownloaded);
        }

        /// <summary>
        /// The Add/Remove pairs below subscribe and unsubscribe handlers on the four private event
        /// delegates.
        /// </summary>
        public void AddManifestLoaded(EventHandler handler)
        {
            m_manifestLoaded += handler;
        }

        public void RemoveManifestLoaded(EventHandler handler)
        {
            m_manifestLoaded -= handler;
        }

        public void AddManifestDownloaded(EventHandler handler)
        {
            m_manifestDownloaded += handler;
        }

        public void RemoveManifestDownloaded(EventHandler handler)
        {
            m_manifestDownloaded -= handler;
        }

        public void AddPathSelected(EventHandler handler)
        {
            m_pathSelected += handler;
        }

        public void RemovePathSelected(EventHandler handler)
        {
            m_pathSelected -= handler;
        }

        public void AddManifestRefreshing(EventHandler handler)
        {
            m_manifestRefreshing += handler;
        }

        public void RemoveManifestRefreshing(EventHandler handler)
        {
            m_manifestRefreshing -= handler;
        }

        /// <summary>
        /// Raised with this step as sender. OnSecondaryPathLoaded raises the same delegate with the
        /// selector's sender instead.
        /// </summary>
        protected void OnPathSelected()
        {
            if (m_pathSelected != null)
                m_pathSelected(this, EventArgs.Empty);
        }

        public BucketLocation GetBucketLocation()
        {
            return m_importedBucketLocation;
        }

        public void SetBucketLocation(BucketLocation value)
        {
            m_importedBucketLocation = value;
        }

        public string GetComment()
        {
            return commentTextBox.Text;
        }

        public void SetComment(string value)
        {
            commentTextBox.Text = value;
        }

        public CloudAccount GetAccount()
        {
            return accountComboBox.SelectedProfile;
        }

        public void SetAccount(CloudAccount value)
        {
            accountComboBox.SelectedProfile = value;
        }

        public string GetBucketPath()
        {
            return bucketPathSelector.GetPath();
        }

        public void SetBucketPath(string value)
        {
            bucketPathSelector.SetPath(value);
        }

        public string GetSecondaryBucketPath()
        {
            return secondaryPathSelector.GetPath();
        }

        public void SetSecondaryBucketPath(string value)
        {
            secondaryPathSelector.SetPath(value);
        }

        public ManifestSettings GetSettings()
        {
            return m_model;
        }

        public void SetSettings(ManifestSettings value)
        {
            m_model = value;
        }

        /// <summary>
        /// The path is checked for null before Trim is called. Whitespace-only paths or comments
        /// fail, as does a failed or not yet run sign-up check.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return 
                    bucketPathSelector.GetPath() != null
                    && m_success
                    && !string.IsNullOrEmpty(bucketPathSelector.GetPath().Trim())
                    && !string.IsNullOrEmpty(commentTextBox.Text.Trim());
            }
        }

        /// <summary>
        /// Needs a selected account, because its UniqueName is stored as the access key id. The
        /// password is trimmed. The log path is saved only while the custom path box is checked;
        /// otherwise it is stored as empty.
        /// </summary>
        public virtual void SaveToSettings()
        {
            GetSettings().SetBucketPath(GetBucketPath());
            GetSettings().SetAccessKeyId(accountComboBox.SelectedProfile.GetSettings().UniqueName);
            GetSettings().SetComment(commentTextBox.Text);
            GetSettings().SetEdited(true);
            GetSettings().SetPassword(passwordTextBox.Text.Trim());
            if (useCustomPathCheckBox.Checked)
            {
                GetSettings().SetLogPath(GetSecondaryBucketPath());
            }
            else
            {
                GetSettings().SetLogPath(string.Empty);
            }
        }

        /// <summary>
        /// Runs only for CloudSession profiles. An ImportExportException is shown and leaves
        /// m_success as it was, but the selectors are still bound, buckets load and ExportContext
        /// is replaced before validity is refreshed.
        /// </summary>
        protected virtual void OnAccountSelected(object sender, EventArgs e)
        {
            var account = accountComboBox.SelectedProfile as CloudSession;

            if (account != null)
            {
                try
                {
                    if (!IsAvailable())
                    {
                        m_success = false;
                        ErrorNotSignedUpForImportExport.ShowDialog(this);
                    }
                    else
                    {
                        m_success = true;
                    }
                }
                catch (ImportExportException ex)
                {
                    ErrorForm.ShowError(this, ex.Message, ex);
                }
                bucketPathSelector.SetAccount(account);
                secondaryPathSelector.SetAccount(account);
                secondaryPathSelector.LoadBuckets();
                ExportContext = account.GetS3Model();
                UpdateValidity(sender, e);
            }
        }

        /// <summary>
        /// Logs any failure and rethrows it, so OnAccountSelected sees the original exception. A
        /// profile that is not a CloudSession counts as not signed up.
        /// </summary>
        private bool IsAvailable()
        {
            var account = accountComboBox.SelectedProfile as CloudSession;

            if (account == null)
                return false;

            var client = new ImportExportClient(account.GetS3Model());

            try
            {
                return client.IsSignedUp();
            }
            catch (Exception exc)
            {
                ErrorLogger.WriteError("ImportExport.Resource.IsAvailable() raised an exception", exc);
                throw;
            }
        }

        /// <summary>
        /// The bucket name is the text before the first '/', so "photos/archive/a" gives "photos".
        /// Setting the comment fires TextChanged, which refreshes validity ahead of the explicit
        /// call below.
        /// </summary>
        private void OnBucketPathChanged(object sender, EventArgs e)
        {
            if (GetAccount() != null && GetAccount().GetSettings() != null)
            {
                var item = new BucketItem2((CloudSession)GetAccount(), null, GetBucketPath().Split('/')[0]);

                SetComment(item.GetJobBucket().GetComment());
            }

            UpdateValidity(sender, e);
        }

        /// <summary>
        /// Sheet is null while the step is not attached to a wizard, so validity can't be reported
        /// yet.
        /// </summary>
        private void UpdateValidity(object sender, EventArgs e)
        {
            // Sheet is null while the step is not attached to a wizard, so validity can't be
            // reported yet.
            if (Sheet == null)
                return;
            Sheet.SetNextEnabled(IsValid);
            base.NotifyStepChanged();
        }

        /// <summary>
        /// FilterIndex is 1-based, so 2 preselects the second filter pair in the resource filter
        /// string.
        /// </summary>
        private void OnBntBrowseClick(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog
            {
                InitialDirectory = !string.IsNullOrEmpty(this.InitialDirectory) ? this.InitialDirectory : Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Filter = Resources.strManifestFileFilter,
                FilterIndex = 2,
                RestoreDirectory = true
            };

            if (dlg.ShowDialog(Sheet) == DialogResult.OK)
            {
                LoadManifestFile(dlg.FileName);
            }
        }

        /// <summary>
        /// Sheet is used directly here, so the step must already be attached to a wizard. The
        /// settings' bucket path overwrites the selector's text after each load.
        /// </summary>
        protected virtual void OnManifestDownloaded(object sender, EventArgs e)
        {
            bucketPathSelector.SetLoading(false);

            bucketPathSelector.SetPath(GetSettings().GetBucketPath());
            Sheet.Cursor = Cursors.Default;

            if (IsDownloading)
            {
                IsDownloading = false;
                browseButton.Enabled = true;

                if (m_manifestDownloaded != null)
                    m_manifestDownloaded(sender, e);
            }
        }

        /// <summary>
        /// A missing file returns silently without changing any state. Every line is kept, blank
        /// ones included, in file order.
        /// </summary>
        protected void LoadManifestFile(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            IsDownloading = true;
            browseButton.Enabled = false;
            manifestFileTextBox.Text = fileName;
            var filesList = new List<string>();
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                using (var streamReader = new StreamReader(fileStream))
                {
                    while (!streamReader.EndOfStream)
                    {
                        var fileNameWithPath = streamReader.ReadLine();
                        filesList.Add(fileNameWithPath);
                    }
                }
            }
            // An empty file shows a warning and stops before the current selection is cleared.
            if (filesList.Count == 0)
            {
                MessageBox.Show(
                    StringTable.adT(),
                    StringTable.adt(), MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            UpdateUiControlsWithFilesList(filesList);
        }

        /// <summary>
        /// Splitting on '\n' turns "a\nb\n" into "a", "b" and "", and any '\r' stays on the lines.
        /// If the request fails, the error is logged and shown, and the empty list still goes on,
        /// which clears the controls.
        /// </summary>
        private void LoadFileListFromLastService()
        {
            var filesList = new List<string>();
            Sheet.Cursor = Cursors.WaitCursor;
            try
            {
                IsDownloading = true;
                var importManager = new ImportExportClient(ExportContext);
                var info = importManager.GetJobStatus(m_serviceFolderOnDrive);
                filesList.AddRange(info.CurrentManifest.Split('\n'));
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteError(StringTable.Ux(), ex);

                ErrorForm.ShowError(this, Resources.strErrorIsOccurred, ex);
            }
            finally
            {
                Sheet.Cursor = Cursors.Default;
            }
            UpdateUiControlsWithFilesList(filesList);
        }

        /// <summary>
        /// The controls are cleared even when Sheet is null, but the settings are parsed only once
        /// the step is attached.
        /// </summary>
        private void UpdateUiControlsWithFilesList(List<string> filesList)
        {
            ManifestLines = filesList;
            ClearSelection();
            if (Sheet == null)
                return;
            Sheet.Cursor = Cursors.WaitCursor;
            if (m_manifestRefreshing != null)
            {
                m_manifestRefreshing(this, new EventArgs());
            }
            // TryRead parses the lines into the settings. Only on success are the controls refilled,
            // and the cursor is restored later by the selector load callbacks.
            if (GetSettings().TryRead(filesList))
            {
                RestoreSelection();
            }
            else
            {
                Sheet.Cursor = Cursors.Default;
                browseButton.Enabled = true;
            }
            NotifyStepChanged();
            if (m_manifestLoaded != null)
            {
                m_manifestLoaded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unbinding both selectors and clearing the comment means no fields from an earlier
        /// manifest survive a new load.
        /// </summary>
        protected virtual void ClearSelection()
        {
            accountComboBox.SelectedProfile = null;
            bucketPathSelector.SetAccount((CloudAccount)null);
            commentTextBox.Text = string.Empty;
            secondaryPathSelector.SetAccount((CloudAccount)null);
        }

        /// <summary>
        /// Every account whose UniqueName equals the stored access key id is selected and its
        /// buckets are loaded; the loop does not stop, so the last match wins. If none matches, no
        /// load callback will reset the cursor, so it is reset here.
        /// </summary>
        protected virtual void RestoreSelection()
        {
            var accountLoaded = false;
            foreach (CloudAccount account in OptionsFactory.Factory.Instances)
            {
                if (account.GetSettings().UniqueName.Equals(GetSettings().GetAccessKeyId()))
                {
                    accountComboBox.SelectedProfile = account;
                    bucketPathSelector.SetAccount(account);

                    secondaryPathSelector.SetAccount(account);
                    bucketPathSelector.LoadBuckets();
                    secondaryPathSelector.LoadBuckets();
                    secondaryPathSelector.SetPath(GetSettings().GetLogPath());
                    
                    accountLoaded = true;
                }
            }
            if (!accountLoaded)
            {
                Sheet.Cursor = Cursors.Default;
            }
            SetComment(GetSettings().GetComment());
            passwordTextBox.Text = GetSettings().GetPassword();
        }

        /// <summary>
        /// A saved log path that differs from StringTable.adU() is put back into the selector and
        /// the custom path box is ticked; otherwise the box is cleared.
        /// </summary>
        protected virtual void OnSecondaryPathLoaded(object sender, EventArgs e)
        {
            secondaryPathSelector.SetLoading(false);
            if (GetSettings().GetLogPath() != StringTable.adU())
            {
                secondaryPathSelector.SetPath(GetSettings().GetLogPath());
                useCustomPathCheckBox.Checked = true;
            }
            else
            {
                useCustomPathCheckBox.Checked = false;
            }
            Sheet.Cursor = Cursors.Default;
            browseButton.Enabled = true;

            if (m_pathSelected != null)
                m_pathSelected(sender, e);
        }

        /// <summary>
        /// Skipped in design mode, just as the constructor skips filling the account list.
        /// </summary>
        protected void OnFormLoad(object sender, EventArgs e)
        {
            if (BrowserLauncher.IsDesignMode())
                return;

            if (!string.IsNullOrEmpty(m_serviceFolderOnDrive))
                LoadFileListFromLastService();
        }

        private void OnSecondaryPathChanged(object sender, EventArgs e)
        {
            base.NotifyStepChanged();
        }

        /// <summary>
        /// The secondary selector can be used only while the custom path box is checked.
        /// </summary>
        private void onInternalStorageEnabledCheckedChanged(object sender, EventArgs e)
        {
            secondaryPathSelector.Enabled = useCustomPathCheckBox.Checked;
        }

        private void OnPasswordValidating(object sender, EventArgs e)
        {
            base.NotifyStepChanged();
        }

        /// <summary>
        /// Ticking the box shows the password as plain text, and clearing it masks the text again.
        /// </summary>
        private void OnCbxShowPasswordCheckedChanged(object sender, EventArgs e)
        {
            passwordTextBox.UseSystemPasswordChar = !showPasswordCheckBox.Checked;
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
        /// Creates the controls, applies resources by control name and wires the handlers: account
        /// change, bucket path change, comment and password edits, checkbox toggles, browse click
        /// and form Load.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(NewManifest));
            this.label1 = new Label();
            this.manifestFileTextBox = new TextBox();
            this.browseButton = new Button();
            this.label14 = new Label();
            this.accountComboBox = new AccountComboBox();
            this.label4 = new Label();
            this.bucketLabel = new Label();
            this.pathLabel = new Label();
            this.folderLabel = new Label();
            this.bucketPathSelector = new SelectBucketAndPath();
            this.commentLabel = new Label();
            this.commentTextBox = new TextBox();
            this.customPathLabel = new Label();
            this.customBucketLabel = new Label();
            this.secondaryPathSelector = new SelectBucketAndPath();
            this.useCustomPathCheckBox = new CheckBox();
            this.customKeyLabel = new Label();
            this.passwordLabel = new Label();
            this.passwordTextBox = new TextBox();
            this.showPasswordCheckBox = new CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = Color.Transparent;
            this.label1.Name = "label1";
            // 
            // manifestFileTextBox
            // 
            resources.ApplyResources(this.manifestFileTextBox, "m_fileWithFilesToExport");
            this.manifestFileTextBox.Name = "m_fileWithFilesToExport";
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "m_btnBrowseFileWithFilesList");
            this.browseButton.Name = "m_btnBrowseFileWithFilesList";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += OnBntBrowseClick;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // accountComboBox
            // 
            resources.ApplyResources(this.accountComboBox, "m_cbAccount");
            this.accountComboBox.Name = "m_cbAccount";
            this.accountComboBox.SelectedIndexChanged += OnAccountSelected;
            // 
            // label4
            // 
            this.label4.BackColor = Color.Transparent;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // bucketLabel
            // 
            this.bucketLabel.BackColor = Color.Transparent;
            resources.ApplyResources(this.bucketLabel, "label15");
            this.bucketLabel.Name = "label15";
            // 
            // pathLabel
            // 
            resources.ApplyResources(this.pathLabel, "lbStep1");
            this.pathLabel.Name = "lbStep1";
            // 
            // folderLabel
            // 
            resources.ApplyResources(this.folderLabel, "lbStep2");
            this.folderLabel.Name = "lbStep2";
            // 
            // bucketPathSelector
            // 
            this.bucketPathSelector.SetListOnly(false);
            this.bucketPathSelector.SetPath(Resources.strCommentDescription);
            resources.ApplyResources(this.bucketPathSelector, "m_selectBucketAndPath");
            this.bucketPathSelector.SetAccount((CloudAccount)null);
            this.bucketPathSelector.Name = "m_selectBucketAndPath";
            this.bucketPathSelector.AddPathChanged(new EventHandler(OnBucketPathChanged));
            // 
            // commentLabel
            // 
            this.commentLabel.BackColor = Color.Transparent;
            resources.ApplyResources(this.commentLabel, "lbDetails");
            this.commentLabel.Name = "lbDetails";
            // 
            // commentTextBox
            // 
            resources.ApplyResources(this.commentTextBox, "m_txtCommentToImport");
            this.commentTextBox.Name = "m_txtCommentToImport";
            this.commentTextBox.TextChanged += UpdateValidity;
            // 
            // customPathLabel
            // 
            resources.ApplyResources(this.customPathLabel, "label7");
            this.customPathLabel.BackColor = Color.Transparent;
            this.customPathLabel.Name = "label7";
            // 
            // customBucketLabel
            // 
            resources.ApplyResources(this.customBucketLabel, "label11");
            this.customBucketLabel.Name = "label11";
            // 
            // secondaryPathSelector
            // 
            this.secondaryPathSelector.SetListOnly(false);
            this.secondaryPathSelector.SetPath(Resources.strCommentDescription);
            resources.ApplyResources(this.secondaryPathSelector, "m_cbInternalStorage");
            this.secondaryPathSelector.SetAccount((CloudAccount)null);
            this.secondaryPathSelector.Name = "m_cbInternalStorage";
            this.secondaryPathSelector.AddPathChanged(new EventHandler(OnSecondaryPathChanged));
            // 
            // useCustomPathCheckBox
            // 
            resources.ApplyResources(this.useCustomPathCheckBox, "m_cbInternalStorageEnable");
            this.useCustomPathCheckBox.Name = "m_cbInternalStorageEnable";
            this.useCustomPathCheckBox.UseVisualStyleBackColor = true;
            this.useCustomPathCheckBox.CheckedChanged += onInternalStorageEnabledCheckedChanged;
            // 
            // customKeyLabel
            // 
            resources.ApplyResources(this.customKeyLabel, "lbStep3");
            this.customKeyLabel.Name = "lbStep3";
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "label10");
            this.passwordLabel.BackColor = Color.Transparent;
            this.passwordLabel.Name = "label10";
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "m_txtPassword");
            this.passwordTextBox.Name = "m_txtPassword";
            this.passwordTextBox.UseSystemPasswordChar = true;
            this.passwordTextBox.TextChanged += OnPasswordValidating;
            // 
            // showPasswordCheckBox
            // 
            resources.ApplyResources(this.showPasswordCheckBox, "m_cbxShowPassword");
            this.showPasswordCheckBox.Name = "m_cbxShowPassword";
            this.showPasswordCheckBox.UseVisualStyleBackColor = true;
            this.showPasswordCheckBox.CheckedChanged += OnCbxShowPasswordCheckedChanged;
            // 
            // NewManifest
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.showPasswordCheckBox);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.customKeyLabel);
            this.Controls.Add(this.useCustomPathCheckBox);
            this.Controls.Add(this.secondaryPathSelector);
            this.Controls.Add(this.commentLabel);
            this.Controls.Add(this.commentTextBox);
            this.Controls.Add(this.customPathLabel);
            this.Controls.Add(this.customBucketLabel);
            this.Controls.Add(this.folderLabel);
            this.Controls.Add(this.bucketPathSelector);
            this.Controls.Add(this.bucketLabel);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.accountComboBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.manifestFileTextBox);
            this.Controls.Add(this.label1);
            this.Name = "NewManifest";
            this.Load += OnFormLoad;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// An ordinal comparison ignores the current culture, so the order is the same on every
        /// machine.
        /// </summary>
        private static int AccountComparison(CloudAccount x, CloudAccount y)
        {
            return string.Compare(x.ToString(), y.ToString(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
