/*
 * Edits the permission flags of a list of storage items, one principal at a time. SetItems hands
 * the items to the embedded AclUsers list. The background worker then builds an AclPrincipalMap
 * and checks whether every item is a folder. WorkerCompleted passes that map (or the caught
 * exception) back to AclUsers and enables the recursive option only when the worker succeeded.
 * Choosing a principal rebuilds a five-row table from its PrincipalPermissions, and clicks in the
 * check column write the toggled flag back into that object. CurrentWorker packages the items and
 * AclUsers.GetAcl() into a plain or recursive ModifyACL command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Client.Command;
using System.IO;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Client.IO;
using System.ComponentModel;
using TorbeRo.Client;
using System.Data;
using System.Drawing;
using TextData;
using CommandType = TorbeRo.Client.Command.CommandType;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class ACLOptions : UserControl, IBackgroundPage
    {
        /// <summary>
        /// Set by SetItems and read by WorkerDoWork, CurrentWorker and Save, so SetItems has to run
        /// before any of them.
        /// </summary>
        List<StorageItem> _entries;

        /// <summary>
        /// Built on first use by ACLTable and then reused, so each SelectUser call refills one
        /// table instead of creating a new one.
        /// </summary>
        private DataTable _ACLTable;

        /// <summary>
        /// Backing delegates for the custom add/remove accessors of StatusChanged and DataChanged
        /// below.
        /// </summary>
        EventHandler _statusChanged;
        EventHandler _dataChanged;

        private IContainer components;
        private Label _lblDescription;
        private DataGridView _dgvACL;
        private DataGridViewTextBoxColumn _colPermissionType;
        private DataGridViewTextBoxColumn _colPermission;
        private DataGridViewCheckBoxColumn _colRead;
        private CheckBox _chkRecursively;
        private AclUsers _aclUsers;

        public event EventHandler StatusChanged
        {
            add { _statusChanged += value; }
            remove { _statusChanged -= value; }
        }

        public event EventHandler DataChanged
        {
            add { _dataChanged += value; }
            remove { _dataChanged -= value; }
        }

        /// <summary>
        /// Becomes true when a run of the worker finishes without being cancelled, and is cleared
        /// by Reload.
        /// </summary>
        bool _isInit;
        public bool IsInit
        {
            get { return _isInit; }
        }

        bool _isChanged;
        public bool IsChanged
        {
            get { return _isChanged; }
        }

        /// <summary>
        /// Only a true value raises StatusChanged, and it does so even if the page was already
        /// changed; clearing the flag stays silent.
        /// </summary>
        public void SetChanged(bool value)
        {
            _isChanged = value;
            if (_isChanged && _statusChanged != null)
                _statusChanged(this, EventArgs.Empty);
        }

        public bool TryGetMessage(out string confirmMessage)
        {
            confirmMessage = string.Empty;
            return true;
        }

        public ACLOptions()
            : base()
        {
            InitializeComponent();

            // Runs after InitializeComponent so these integers replace the check values assigned
            // there, matching the int column of ACLTable: 0 unchecked, 1 checked, 2 indeterminate.
            _colRead.FalseValue = 0;
            _colRead.TrueValue = 1;
            _colRead.IndeterminateValue = 2;

            // Edits made in the principal list mark this page changed, and a new selection
            // rebuilds the permission grid.
            _aclUsers.IsEntryChangedHandler += new EventHandler(_aclUsers_IsEntryChangedHandler);
            _aclUsers.SelectionChanged += new EventHandler(_aclUsers_SelectionChanged);
        }

        void _aclUsers_SelectionChanged(object sender, EventArgs e)
        {
            // Rebuilds the grid for the newly selected principal and highlights its first row.
            SelectUser(0);
        }
        void _aclUsers_IsEntryChangedHandler(object sender, EventArgs e)
        {
            SetChanged(true);
        }

        public void SetItems(List<StorageItem> entries)
        {
            _entries = entries;
            _aclUsers.SetEntries(entries);
        }

        public void Save()
        {
            // Reads the first entry's parent, so at least one entry must have been set.
            if (IsChanged)
                _entries[0].ParentItem.FlushCache();
        }

        public void PreInit()
        { }

        public bool IsBusy()
        {
            return true;
        }

        public CommandRequest CurrentWorker()
        {
            // Example: with the checkbox ticked the request type is ModifyACLRecursive, otherwise
            // ModifyACL; the ACL itself always comes from AclUsers.
            return new CommandRequest(_entries, _chkRecursively.Checked ? CommandType.ModifyACLRecursive : CommandType.ModifyACL, _aclUsers.GetAcl());
        }

        public void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                AclPrincipalMap applyer = new AclPrincipalMap(_entries, GetArn(), GetAuthSecretKey(), GetAuthAccessKeyID());
                // Starts true and turns false at the first entry that is not an AccountContext of
                // type Folder. For example, two folders and one file give false, and an empty list
                // leaves it true.
                bool isBucket = true;
                foreach (StorageItem entry in _entries)
                {
                    AccountContext folder = entry as AccountContext;
                    if (folder == null || folder.ItemType != ObjectType.Folder)
                    { isBucket = false; break; }
                }

                // WorkerCompleted relies on this exact shape: index 0 holds the bool and index 1
                // holds the map.
                e.Result = new object[] { isBucket, applyer };
            }
            catch (Exception ex)
            {
                // The exception is returned as the result rather than rethrown, so WorkerCompleted
                // sees a non-array, keeps the recursive checkbox disabled and still passes the
                // exception to SetApplyer.
                e.Result = ex;
            }

            BackgroundWorker worker = (BackgroundWorker)sender;
            // Cancellation is only checked after the work has finished.
            if (worker.CancellationPending)
                e.Cancel = true;
        }

        private static string GetArn()
        {
            return null;
        }

        private static string GetAuthSecretKey()
        {
            return null;
        }

        private static string GetAuthAccessKeyID()
        {
            return null;
        }

        public void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run leaves _isInit false and hands nothing to AclUsers.
            if (e.Cancelled)
                return;

            _aclUsers.SetApplyer(e.Result);

            _chkRecursively.Enabled = (e.Result is object[]);

            _isInit = true;

            // When every item is a folder, the page is marked changed as soon as loading ends,
            // which raises StatusChanged.
            if (e.Result is object[] && (bool)((object[])e.Result)[0])
                SetChanged(true);
        }


        public bool Apply()
        {
            return true;
        }

        /// <summary>
        /// Does nothing unless the page is changed; otherwise it clears the change flag, the init
        /// flag and the AclUsers modified and dirty flags together.
        /// </summary>
        public void Reload()
        {
            if (IsChanged)
            {
                SetChanged(false);
                _isInit = false;
                _aclUsers.SetModified(false);
                _aclUsers.SetDirty(false);
            }
        }

        #region
        /// <summary>
        /// Uses the principal selected in AclUsers, or falls back to the one last shown (kept in
        /// the grid's Tag). Rows are added in a fixed order that dgvACL_CellClick relies on, and
        /// selectedRow must be between 0 and 4.
        /// </summary>
        private void SelectUser(int selectedRow)
        {
            PrincipalPermissions currentAcl = _aclUsers.SelectedEntry;
            if (currentAcl == null)
                currentAcl = (PrincipalPermissions)_dgvACL.Tag;

            ACLTable.Rows.Clear();
            ACLTable.Rows.Add(new object[] { Resources.strPermission, Resources.strFullControl, currentAcl.JustRead });
            ACLTable.Rows.Add(new object[] { Resources.strObjectPermissions, Resources.strRead, currentAcl.ListObjects });
            ACLTable.Rows.Add(new object[] { Resources.strObjectPermissions, Resources.strWrite, currentAcl.Write });
            ACLTable.Rows.Add(new object[] { Resources.strPermissions, Resources.strReadACP, currentAcl.ReadAcl });
            ACLTable.Rows.Add(new object[] { Resources.strPermissions, Resources.strWriteACP, currentAcl.WriteAcl });

            _dgvACL.DataSource = ACLTable;
            // The Tag keeps the permissions object that cell clicks write into.
            _dgvACL.Tag = currentAcl;
            _dgvACL.Rows[selectedRow].Selected = true;
        }

        /// <summary>
        /// The column names equal the DataPropertyName values of the three grid columns. The third
        /// column is typed int so it can hold the 0/1/2 values the check column is set to.
        /// </summary>
        private DataTable ACLTable
        {
            get
            {
                if (_ACLTable == null)
                {
                    _ACLTable = new DataTable();
                    _ACLTable.Columns.Add(Resources.strPermissionType);
                    _ACLTable.Columns.Add(Resources.strACLEditor_Permission);
                    _ACLTable.Columns.Add(Resources.strCanBeChangedIndividually, typeof(int));
                }
                return _ACLTable;
            }
        }
        private void dgvACL_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the check column reacts; clicks on the two text columns are ignored.
            if (e.ColumnIndex == 2)
            {
                // Toggles to 0 only when the cell is 1; both 0 and 2 become 1. For example, an
                // indeterminate flag becomes checked on the first click.
                int newValue = (int)ACLTable.Rows[e.RowIndex][2] == 1 ? 0 : 1;

                PrincipalPermissions currentAcl = (PrincipalPermissions)_dgvACL.Tag;

                // Each case matches the row order used by SelectUser: row 0 JustRead, 1
                // ListObjects, 2 Write, 3 ReadAcl, 4 WriteAcl.
                switch (e.RowIndex)
                {
                    case 0:
                        currentAcl.JustRead = newValue;
                        break;
                    case 1:
                        currentAcl.ListObjects = newValue;
                        break;
                    case 2:
                        currentAcl.Write = newValue;
                        break;
                    case 3:
                        currentAcl.ReadAcl = newValue;
                        break;
                    case 4:
                        currentAcl.WriteAcl = newValue;
                        break;
                }

                // Rebuilds the table from the updated object and keeps the clicked row selected.
                SelectUser(e.RowIndex);
                _aclUsers.SetDirty(false);
                SetChanged(true);
            }
        }

        private void _chkRecursively_CheckedChanged(object sender, EventArgs e)
        {
            SetChanged(true);
        }

        private void ACLOptions_Load(object sender, EventArgs e)
        {
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout. The check values set here are overwritten by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ACLOptions));
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            _lblDescription = new Label();
            _dgvACL = new DataGridView();
            _colPermissionType = new DataGridViewTextBoxColumn();
            _colPermission = new DataGridViewTextBoxColumn();
            _colRead = new DataGridViewCheckBoxColumn();
            _chkRecursively = new CheckBox();
            _aclUsers = new AclUsers();
            ((ISupportInitialize)_dgvACL).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(_lblDescription, AppStrings.StringTable.Zv());
            _lblDescription.Name = AppStrings.StringTable.Zv();
            _dgvACL.AllowUserToAddRows = false;
            _dgvACL.AllowUserToDeleteRows = false;
            _dgvACL.AllowUserToResizeColumns = false;
            _dgvACL.AllowUserToResizeRows = false;
            resources.ApplyResources(_dgvACL, AppStrings.StringTable.gA());
            _dgvACL.BackgroundColor = SystemColors.Window;
            _dgvACL.BorderStyle = BorderStyle.Fixed3D;
            _dgvACL.CellBorderStyle = DataGridViewCellBorderStyle.None;
            _dgvACL.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _dgvACL.ColumnHeadersVisible = false;
            _dgvACL.Columns.AddRange(new DataGridViewColumn[] { _colPermissionType, _colPermission, _colRead });
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font(AppStrings.StringTable.CachedString6(), 8.25F);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.Padding = new Padding(3, 0, 0, 0);
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            _dgvACL.DefaultCellStyle = cellStyle;
            _dgvACL.MultiSelect = false;
            _dgvACL.Name = AppStrings.StringTable.gA();
            _dgvACL.RowHeadersVisible = false;
            _dgvACL.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _dgvACL.CellClick += new DataGridViewCellEventHandler(dgvACL_CellClick);
            _colPermissionType.DataPropertyName = Resources.strPermissionType;
            _colPermissionType.DividerWidth = 15;
            resources.ApplyResources(_colPermissionType, AppStrings.StringTable.UM());
            _colPermissionType.Name = AppStrings.StringTable.UM();
            _colPermission.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _colPermission.DataPropertyName = Resources.strACLEditor_Permission;
            resources.ApplyResources(_colPermission, AppStrings.StringTable.Um());
            _colPermission.Name = AppStrings.StringTable.Um();
            _colPermission.ReadOnly = true;
            _colRead.DataPropertyName = Resources.strCanBeChangedIndividually;
            _colRead.FalseValue = AppStrings.StringTable.Un();
            _colRead.FillWeight = 25F;
            resources.ApplyResources(_colRead, AppStrings.StringTable.ut());
            _colRead.IndeterminateValue = AppStrings.StringTable.Ev();
            _colRead.Name = AppStrings.StringTable.ut();
            _colRead.ThreeState = true;
            _colRead.TrueValue = AppStrings.StringTable.UO();
            resources.ApplyResources(_chkRecursively, AppStrings.StringTable.ZW());
            _chkRecursively.Name = AppStrings.StringTable.ZW();
            _chkRecursively.UseVisualStyleBackColor = true;
            _chkRecursively.CheckedChanged += new EventHandler(_chkRecursively_CheckedChanged);
            resources.ApplyResources(_aclUsers, AppStrings.StringTable.Zw());
            _aclUsers.SetModified(false);
            _aclUsers.Name = AppStrings.StringTable.Zw();
            _aclUsers.Load += new EventHandler(ACLOptions_Load);
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(_aclUsers);
            this.Controls.Add(_chkRecursively);
            this.Controls.Add(_dgvACL);
            this.Controls.Add(_lblDescription);
            resources.ApplyResources(this, AppStrings.StringTable.CachedString34());
            this.Name = AppStrings.StringTable.ZX();
            ((ISupportInitialize)_dgvACL).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
