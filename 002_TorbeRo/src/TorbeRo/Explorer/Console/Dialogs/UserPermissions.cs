/*
 * Edits which buckets one SG sub-user may use, and with which rights. Load fetches the user's
 * buckets on a BackgroundWorker, decodes each numeric permission into four flags, and binds the
 * resulting DataTable to the grid, whose columns match by name. Rows can be ticked, added from
 * SelectBuckets or removed, and removed names collect in _deletedBuckets. OK sends the removals
 * with permission 0, then re-encodes every row and sends only the new or changed ones. User and
 * Url must be set before the dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;

using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Client;
using TorbeRo.S3Client.WebService;
using TorbeRo.Shared.Dialogs;
using File=System.IO.File;

namespace TorbeRo.Explorer.Console.Dialogs
{
  public class UserPermissions : BaseDialog
  {
    private BackgroundWorker _worker;
    /// <summary>
    /// Names of rows removed from the grid while the dialog is open; the save step sends each one
    /// with permission 0.
    /// </summary>
    private StringCollection _deletedBuckets = new StringCollection();
    private SGUser _user;
    private StorageUrl _url;
    
    public SGUser User
    {
      get { return _user; }
      set
      {
        _user = value;
        // The label's designer text serves as the format string, so the first assignment uses up
        // its placeholder. A null user throws here.
        _userNameLabel.Text = String.Format(_userNameLabel.Text, _user.Email);
      }
    }

    public StorageUrl Url
    {
      get { return _url; }
      set { _url = value; }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (_extender != null))
      {
        _extender.Dispose();
      }
      base.Dispose(disposing);
    }

    public UserPermissions()
    {
      InitializeComponent();
    }

    #region Workers
    private void Permissions_Refreshed(object sender, RunWorkerCompletedEventArgs e)
    {
      // Checked before Result, which throws for a cancelled run. The add button is enabled only
      // here because Add casts the grid's DataSource to DataTable.
      if (e.Cancelled) return;
      if (e.Result is DataTable)
      {
        _permissionsView.DataSource = e.Result;
        _permissionsView.Refresh();
        _addPermissionsButton.Enabled = true;
      }
      else if (e.Result is Exception)
      {
        ErrorForm.ShowError(this, Resources.strErrorIsOccurred, (Exception)e.Result);
      }
    }

    private void GetPermissions(object sender, DoWorkEventArgs e)
    {
      if (User == null || Url == null) return;
      var setting = (TorbeRo.Client.Options.SGSettings)Url.Settings;

      try
      {
        var permissionsTable = new DataTable();
        // These names must equal the grid columns' DataPropertyName values. The first column holds
        // the server's bucket object so that Save can tell existing rows from new ones.
        permissionsTable.Columns.Add(Resources.strBucket, typeof(object));
        permissionsTable.Columns.Add(Resources.strName, typeof(string));
        permissionsTable.Columns.Add(Resources.strRead, typeof(bool));
        permissionsTable.Columns.Add(Resources.strWrite, typeof(bool));
        permissionsTable.Columns.Add(Resources.strAdmin, typeof(bool));
        permissionsTable.Columns.Add(Resources.strDelete, typeof(bool));

        var sg = new SGM();
        var buckets = sg.GetUserBuckets(setting.Login, setting.Password, setting.AccountID, User.UserID);

        foreach (var bucket in buckets)
        {
          bool read = false;
          bool write = false;
          bool admin = false;
          bool del = false;
          int permission = bucket.Permission;
          // Peels off the largest weights first: admin 72, write 32, delete 16, read 7. For 127,
          // admin leaves 55, write leaves 23, delete leaves 7, and 7 sets read. A stored 1 decodes
          // to all false.
          if (permission >= 72)
          {
            admin = true;
            permission = permission % 72;
          }
          if (permission >= 32)
          {
            write = true;
            permission = permission % 32;
          }
          if (permission >= 16)
          {
            del = true;
            permission = permission % 16;
          }
          if (permission >= 7)
          {
            read = true;
          }

          permissionsTable.Rows.Add(bucket, bucket.BucketName, read, write, admin, del);
        }

        e.Result = permissionsTable;
      }
      catch (Exception ex)
      {
        e.Result = ex;
      }

      if (_worker.CancellationPending) e.Cancel = true;
    }

    #endregion

    #region Event handlers

    private void UserPermissions_Load(object sender, EventArgs e)
    {
      _worker = new BackgroundWorker();
      _worker.WorkerSupportsCancellation = true;

      _worker.DoWork += GetPermissions;
      _worker.RunWorkerCompleted += Permissions_Refreshed;
      _worker.RunWorkerAsync();
    }

    private void _saveButton_Click(object sender, EventArgs e)
    {
      Cursor = Cursors.WaitCursor;

      try
      {
        var sg = new SGM();
        var setting = (TorbeRo.Client.Options.SGSettings)Url.Settings;
        // Removals go first, so a bucket that is removed and then added back ends with its new
        // row's value.
        foreach (string bucket in _deletedBuckets)
        {
          sg.AddUserBucket(setting.Login, setting.Password, setting.AccountID,
                           User.UserID, bucket, 0);
        }

        var table = (DataTable)_permissionsView.DataSource;
        foreach (DataRow row in table.Rows)
        {
          var s3object = row[Resources.strBucket] as S3Object;
          bool read = (bool)row[Resources.strRead];
          bool write = (bool)row[Resources.strWrite];
          bool admin = (bool)row[Resources.strAdmin];
          bool del = (bool)row[Resources.strDelete];

          // Uses the same weights as GetPermissions; for example, read plus write gives 7 + 32 =
          // 39.
          int permission = (read ? 7 : 0) +
                           (write ? 32 : 0) +
                           (admin ? 72 : 0) +
                           (del ? 16 : 0);

          // A row with no flags is sent as 1, never 0, so it can't match the removal value above;
          // 1 decodes back to all false.
          if (permission == 0) permission = 1;

          // A row whose first cell isn't an S3Object is sent by its name column.
          if (s3object == null)
          { // this is a new bucket
            sg.AddUserBucket(setting.Login, setting.Password, setting.AccountID,
                             User.UserID, (string)row[Resources.strName], permission);
          }        
          else if (permission != s3object.Permission)
          { // something has changed
            sg.AddUserBucket(setting.Login, setting.Password, setting.AccountID,
                             User.UserID, s3object.BucketName, permission);
          }
        }
      }
      catch (Exception ex)
      {
        ErrorForm.ShowError(this, Resources.strErrorIsOccurred, ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void _addPermissionsButton_Click(object sender, EventArgs e)
    {
      var selectBuckets = new SelectBuckets();
      // SelectBuckets lists buckets through a session opened from the same settings.
      selectBuckets.Session = ConnectionFactory.Create(Url.Settings);
      if (selectBuckets.ShowDialog(this) == DialogResult.OK)
      {
        foreach (var storage in selectBuckets.SelectedBuckets)
        {
          Add(storage);
        }

        _permissionsView.Refresh();
      }
    }

    private void Add(Bucket storage)
    {
      var table = (DataTable)_permissionsView.DataSource;
      foreach(DataRow row in table.Rows)
      {
        // An exact, case-sensitive name match skips the bucket, so choosing it again adds no
        // duplicate row.
        if (String.Equals(row[Resources.strName].ToString(), storage.Name))
          return;
      }

      table.Rows.Add(storage, storage.Name, false, false, false, false);

      _permissionsView.DataSource = table;
    }

    private void _deletePermissionsButton_Click(object sender, EventArgs e)
    {
      DialogResult answer = MessageBox.Show(this, Resources.strDoYouReallyWantToDeleteSelectedBuckets,
                                            OptionsFactory.ProductName, MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question);
      if (answer == DialogResult.Yes)
      {
        try
        {
          // MultiSelect is off, so this loop handles at most one row.
          foreach (DataGridViewRow row in _permissionsView.SelectedRows)
          {
            Delete(row);
          }

          _permissionsView.Refresh();
        }
        catch (Exception ex)
        {
          ErrorForm.ShowError(this, Resources.strErrorIsOccurred, ex);
        }
      }
    }

    private void Delete(DataGridViewRow row)
    {
      // Cell 1 is the name column; its value is what Save sends with permission 0.
      _deletedBuckets.Add(row.Cells[1].Value.ToString());
      _permissionsView.Rows.Remove(row);
    }

    private void _permissionsView_SelectionChanged(object sender, EventArgs e)
    {
      _deletePermissionsButton.Enabled = _permissionsView.SelectedRows.Count > 0;
    }

    #endregion

    #region Controls
    /// <summary>
    /// The grid columns bind to the DataTable by DataPropertyName. btnOK, btnCancel and bottomLine
    /// come from BaseDialog, and btnOK's Click runs the save.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserPermissions));
      System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
      this._permissionsView = new System.Windows.Forms.DataGridView();
      this._bucketColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this._nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this._readColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this._writeColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this._adminColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this._deleteColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this._userNameLabel = new System.Windows.Forms.Label();
      this._editSubscriberPicture = new System.Windows.Forms.PictureBox();
      this._addPermissionsButton = new System.Windows.Forms.Button();
      this._deletePermissionsButton = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this._permissionsView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._editSubscriberPicture)).BeginInit();
      this.SuspendLayout();
      //
      //_cancelButton
      //
      resources.ApplyResources(this.btnCancel, "_cancelButton");
      //
      //_okButton
      //
      resources.ApplyResources(this.btnOK, "_okButton");
      this.btnOK.Click += new System.EventHandler(this._saveButton_Click);
      //
      //_bevelLabel
      //
      resources.ApplyResources(this.bottomLine, "_usersLabel");
      //
      //_permissionsView
      //
      this._permissionsView.AllowUserToAddRows = false;
      this._permissionsView.AllowUserToDeleteRows = false;
      this._permissionsView.AllowUserToResizeColumns = false;
      this._permissionsView.AllowUserToResizeRows = false;
      resources.ApplyResources(this._permissionsView, "_permissionsView");
      this._permissionsView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this._permissionsView.BackgroundColor = System.Drawing.SystemColors.Window;
      this._permissionsView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this._permissionsView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
      this._permissionsView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this._permissionsView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._bucketColumn,
            this._nameColumn,
            this._readColumn,
            this._writeColumn,
            this._adminColumn,
            this._deleteColumn});
      cellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      cellStyle.BackColor = System.Drawing.SystemColors.Window;
      cellStyle.Font = new System.Drawing.Font("Tahoma", 8.25F);
      cellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
      cellStyle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      cellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      cellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      cellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this._permissionsView.DefaultCellStyle = cellStyle;
      this._permissionsView.MultiSelect = false;
      this._permissionsView.Name = "_permissionsView";
      this._permissionsView.RowHeadersVisible = false;
      this._permissionsView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this._permissionsView.SelectionChanged += new System.EventHandler(this._permissionsView_SelectionChanged);
      //
      //_bucketColumn
      //
      this._bucketColumn.DataPropertyName = Resources.strBucket;
      this._bucketColumn.DividerWidth = 15;
      resources.ApplyResources(this._bucketColumn, "_bucketColumn");
      this._bucketColumn.Name = "_bucketColumn";
      //
      //_nameColumn
      //
      this._nameColumn.DataPropertyName = Resources.strName;
      resources.ApplyResources(this._nameColumn, "_nameColumn");
      this._nameColumn.Name = "_nameColumn";
      this._nameColumn.ReadOnly = true;
      //
      //_readColumn
      //
      this._readColumn.DataPropertyName = Resources.strRead;
      resources.ApplyResources(this._readColumn, Resources.strRead);
      this._readColumn.Name = Resources.strRead;
      this._readColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this._readColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      //
      //_writeColumn
      //
      this._writeColumn.DataPropertyName = Resources.strWrite;
      resources.ApplyResources(this._writeColumn, Resources.strWrite);
      this._writeColumn.Name = Resources.strWrite;
      //
      //_adminColumn
      //
      this._adminColumn.DataPropertyName = Resources.strAdmin;
      resources.ApplyResources(this._adminColumn, Resources.strAdmin);
      this._adminColumn.Name = Resources.strAdmin;
      //
      //_deleteColumn
      //
      this._deleteColumn.DataPropertyName = Resources.strDelete;
      resources.ApplyResources(this._deleteColumn, Resources.strDelete);
      this._deleteColumn.Name = Resources.strDelete;
      //
      //_userNameLabel
      //
      resources.ApplyResources(this._userNameLabel, "_usersLabel2");
      this._userNameLabel.Name = "_usersLabel2";
      //
      //_editSubscriberPicture
      //
      this._editSubscriberPicture.Image = global::TorbeRo.Explorer.Console.Properties.Resources.bucket_acl_private;
      resources.ApplyResources(this._editSubscriberPicture, "_editSubscriberPicture");
      this._editSubscriberPicture.Name = "_editSubscriberPicture";
      this._editSubscriberPicture.TabStop = false;
      //
      //_addPermissionsButton
      //
      resources.ApplyResources(this._addPermissionsButton, "_addButton");
      this._addPermissionsButton.Name = "_addButton";
      this._addPermissionsButton.UseVisualStyleBackColor = true;
      this._addPermissionsButton.Click += new System.EventHandler(this._addPermissionsButton_Click);
      //
      //_deletePermissionsButton
      //
      resources.ApplyResources(this._deletePermissionsButton, "_removeButton");
      this._deletePermissionsButton.Name = "_removeButton";
      this._deletePermissionsButton.UseVisualStyleBackColor = true;
      this._deletePermissionsButton.Click += new System.EventHandler(this._deletePermissionsButton_Click);
      //
      //UserPermissions
      //
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._addPermissionsButton);
      this.Controls.Add(this._deletePermissionsButton);
      this.Controls.Add(this._userNameLabel);
      this.Controls.Add(this._editSubscriberPicture);
      this.Controls.Add(this._permissionsView);
      this.Name = "UserPermissions";
      this.Load += new System.EventHandler(this.UserPermissions_Load);
      this.Controls.SetChildIndex(this._permissionsView, 0);
      this.Controls.SetChildIndex(this._editSubscriberPicture, 0);
      this.Controls.SetChildIndex(this._userNameLabel, 0);
      this.Controls.SetChildIndex(this._deletePermissionsButton, 0);
      this.Controls.SetChildIndex(this._addPermissionsButton, 0);
      ((System.ComponentModel.ISupportInitialize)(this._permissionsView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._editSubscriberPicture)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private IContainer _extender = null;
    private DataGridView _permissionsView;
    protected Label _userNameLabel;
    protected PictureBox _editSubscriberPicture;
    private Button _addPermissionsButton;
    private Button _deletePermissionsButton;
    private DataGridViewTextBoxColumn _bucketColumn;
    private DataGridViewTextBoxColumn _nameColumn;
    private DataGridViewCheckBoxColumn _readColumn;
    private DataGridViewCheckBoxColumn _writeColumn;
    private DataGridViewCheckBoxColumn _adminColumn;
    private DataGridViewCheckBoxColumn _deleteColumn;
    #endregion
  }
}
