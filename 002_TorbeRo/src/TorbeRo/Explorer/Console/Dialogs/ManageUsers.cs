/*
 * Lists the sub-users of an SG storage account and lets the operator add them, remove them or open
 * their permissions. On load, a BackgroundWorker fetches the users with the owner credentials from
 * Url.Settings, so Url must be set before the form is shown. The worker's completion handler then
 * fills the list, or shows the error as a single row. Add and remove call SGM synchronously and
 * change the list only after the call returns. The Permissions button hands the selected user and
 * the same Url to the UserPermissions dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Resources;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Client;
using TorbeRo.S3Client.WebService;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
  public class ManageUsers: Form
  {
    private StorageUrl _url;

    public StorageUrl Url
    {
      get { return _url; }
      set { _url = value; }
    }

    public ManageUsers()
    {
      InitializeComponent();
      Icon = OptionsFactory.ProductIcon;
    }

    private void ManageUsers_Load(object sender, EventArgs e)
    {
      // The worker is kept in a field so that FormClosing can cancel it and GetUsers can read its
      // cancellation flag.
      _worker = new BackgroundWorker();
      _worker.WorkerSupportsCancellation = true;

      _worker.DoWork += GetUsers;
      _worker.RunWorkerCompleted += Users_Refreshed;
      // GetUsers ignores any argument that isn't SGSettings and leaves the result null, so
      // Users_Refreshed then changes nothing.
      _worker.RunWorkerAsync(Url.Settings);
    }

    private void ManageUsers_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Cancelling only raises a flag: the running service call still finishes, and GetUsers marks
      // the run cancelled so that Users_Refreshed skips the closing form.
      if (_worker != null && _worker.IsBusy) _worker.CancelAsync();
    }

    private void ManageUsers_Resize(object sender, EventArgs e)
    {
      _subscriberHeader.Width = this._users.Size.Width - 25;
    }

    private void Users_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateButtons();
    }

    private void UpdateButtons()
    {
      if (_users.SelectedItems.Count > 0)
      {
        // Only rows drawn with image 0 are users. The error row from Users_Refreshed uses image 2,
        // so selecting it leaves both buttons disabled.
        _permissionsButton.Enabled = _removeButton.Enabled = _users.SelectedItems[0].ImageIndex == 0;
      }
      else
      {
        _permissionsButton.Enabled = _removeButton.Enabled = false;
      }
    }

    private void _addButton_Click(object sender, EventArgs e)
    {
      using (var addUser = new AddSGUser())
      {
        var s3Settings = Url.Settings as SGSettings;
        // Sub-user administration needs the owner credentials of an SG account; other storage types
        // do nothing.
        if (s3Settings == null) return;

        if (DialogResult.OK == addUser.ShowDialog(this))
        {
          try
          {
            var sg = new SGM();
            var user = sg.AddUser(s3Settings.Login, s3Settings.Password, s3Settings.AccountID,
              addUser.NewUserEmail, addUser.NewUserPassword);
            if (user != null)
            {
              // The row has the same shape PopulateList builds, with image 0 and the SGUser in
              // Tag, so remove and permissions work on it at once.
              var key = new ListViewItem(user.Email, 0);
              key.Tag = user;
              _users.Items.Add(key);
            }
          }
          catch (Exception ex)
          {
            ErrorForm.ShowError(this, Resources.strErrorIsOccurred, ex);
          }
        }
      }
    }

    private void _removeButton_Click(object sender, EventArgs e)
    {
      // The button is enabled only while a user row is selected, so SelectedItems[0] exists here.
      string s = _users.SelectedItems[0].Text;

      var answer = MessageBox.Show(this, string.Format(Resources.strDoYouReallyWantToDeleteUser, s),
        OptionsFactory.ProductName, MessageBoxButtons.YesNo,
        MessageBoxIcon.Question);
      if (answer == DialogResult.Yes)
      {
        var s3Settings = Url.Settings as SGSettings;
        var user = (SGUser)_users.SelectedItems[0].Tag;
        try
        {
          var sg = new SGM();
          sg.RemoveUser(s3Settings.Login, s3Settings.Password, s3Settings.AccountID, user.UserID);
          // The row leaves the list only after RemoveUser returns; if the call fails, the row
          // stays and the error is shown.
          _users.Items.Remove(_users.SelectedItems[0]);
        }
        catch (Exception ex)
        {
          ErrorForm.ShowError(this, Resources.strErrorIsOccurred, ex);
        }
      }
    }

    /// <summary>
    /// Runs on the worker thread and touches no controls. Either the SGUser array or the caught
    /// exception comes back through e.Result, so RunWorkerCompleted's Error stays unused.
    /// </summary>
    private void GetUsers(object sender, DoWorkEventArgs e)
    {
      var s3Settings = e.Argument as SGSettings;
      if (s3Settings == null) { return; }

      try
      {
        var sg = new SGM();
        e.Result = sg.GetUsers(s3Settings.Login, s3Settings.Password, s3Settings.AccountID);
      }
      catch (Exception ex)
      {
        e.Result = ex;
      }

      if (_worker.CancellationPending) e.Cancel = true;
    }

    private void Users_Refreshed(object sender, RunWorkerCompletedEventArgs e)
    {
      // This check must come before reading Result, which throws InvalidOperationException for a
      // cancelled run.
      if (e.Cancelled) return;

      if (e.Result is SGUser[])
      {
        var result = (SGUser[])e.Result;
        PopulateList(result, false);
        _addButton.Enabled = true;
      }
      else if (e.Result is Exception)
      {
        _users.Items.Clear();
        // Image 2 marks this message row, and UpdateButtons refuses actions on it.
        _users.Items.Add(((Exception)e.Result).Message, 2);
        ErrorForm.ShowError(this, Resources.strErrorIsOccurred, (Exception)e.Result);
      }
    }

    private void PopulateList(SGUser[] users, bool selectLast)
    {
      _users.Items.Clear();
      foreach (var user in users)
      {
        var item = new ListViewItem(user.Email, 0);
        item.Tag = user;
        _users.Items.Add(item);
      }

      if (_users.Items.Count > 0)
      {
        // Selecting fires SelectedIndexChanged and so UpdateButtons. The only caller passes false,
        // so the first user gets selected.
        _users.Items[selectLast ? _users.Items.Count - 1 : 0].Selected = true;
      }
    }

    private void PermissionsButton_Click(object sender, EventArgs e)
    {
      var user = (SGUser)_users.SelectedItems[0].Tag;
      var userPermissionsForm = new UserPermissions();
      userPermissionsForm.Url = Url;
      userPermissionsForm.User = user;
      // Url and User must both be set before ShowDialog, because the dialog's Load starts its
      // fetch from them.
      userPermissionsForm.ShowDialog(this);
    }


    #region Controls
    protected override void Dispose(bool disposing)
    {
      if (disposing && (_extender != null))
      {
        _extender.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The list is seeded with an item from resources, which PopulateList or the error branch of
    /// Users_Refreshed clears once the fetch completes.
    /// </summary>
    private void InitializeComponent()
    {
      _extender = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageUsers));
      this._usersLabel = new System.Windows.Forms.Label();
      this._closeButton = new System.Windows.Forms.Button();
      this._permissionsButton = new System.Windows.Forms.Button();
      this._addButton = new System.Windows.Forms.Button();
      this._removeButton = new System.Windows.Forms.Button();
      this._users = new System.Windows.Forms.ListView();
      this._subscriberHeader = new System.Windows.Forms.ColumnHeader();
      this._iconsList = new System.Windows.Forms.ImageList(_extender);
      this._usersLabel2 = new System.Windows.Forms.Label();
      this._editSubscriberLabel = new System.Windows.Forms.Label();
      this._editSubscriberPicture = new System.Windows.Forms.PictureBox();
      this.noteControl1 = new TorbeRo.Shared.Controls.NoteControl();
      ((System.ComponentModel.ISupportInitialize)(this._editSubscriberPicture)).BeginInit();
      this.SuspendLayout();
      //
      //_usersLabel
      //
      resources.ApplyResources(this._usersLabel, "_usersLabel");
      this._usersLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this._usersLabel.Name = "_usersLabel";
      //
      //_closeButton
      //
      resources.ApplyResources(this._closeButton, "_closeButton");
      this._closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._closeButton.Name = "_closeButton";
      this._closeButton.UseVisualStyleBackColor = true;
      //
      //_permissionsButton
      //
      resources.ApplyResources(this._permissionsButton, "_permissionsButton");
      this._permissionsButton.Name = "_permissionsButton";
      this._permissionsButton.UseVisualStyleBackColor = true;
      this._permissionsButton.Click += new System.EventHandler(this.PermissionsButton_Click);
      //
      //_addButton
      //
      resources.ApplyResources(this._addButton, "_addButton");
      this._addButton.Name = "_addButton";
      this._addButton.UseVisualStyleBackColor = true;
      this._addButton.Click += new System.EventHandler(this._addButton_Click);
      //
      //_removeButton
      //
      resources.ApplyResources(this._removeButton, "_removeButton");
      this._removeButton.Name = "_removeButton";
      this._removeButton.UseVisualStyleBackColor = true;
      this._removeButton.Click += new System.EventHandler(this._removeButton_Click);
      //
      //_users
      //
      resources.ApplyResources(this._users, "_users");
      this._users.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._subscriberHeader});
      this._users.Cursor = System.Windows.Forms.Cursors.Arrow;
      this._users.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this._users.HideSelection = false;
      this._users.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("_users.Items")))});
      this._users.MultiSelect = false;
      this._users.Name = "_users";
      this._users.ShowItemToolTips = true;
      this._users.SmallImageList = this._iconsList;
      this._users.UseCompatibleStateImageBehavior = false;
      this._users.View = System.Windows.Forms.View.Details;
      this._users.Resize += new System.EventHandler(this.ManageUsers_Resize);
      this._users.SelectedIndexChanged += new System.EventHandler(this.Users_SelectedIndexChanged);
      //
      //_subscriberHeader
      //
      resources.ApplyResources(this._subscriberHeader, "_subscriberHeader");
      //
      //_iconsList
      //
      this._iconsList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_iconsList.ImageStream")));
      this._iconsList.TransparentColor = System.Drawing.Color.Transparent;
      this._iconsList.Images.SetKeyName(0, "subscriber.png");
      this._iconsList.Images.SetKeyName(1, "subscriber_tag.png");
      this._iconsList.Images.SetKeyName(2, "subscriber_error.png");
      //
      //_usersLabel2
      //
      resources.ApplyResources(this._usersLabel2, "_usersLabel2");
      this._usersLabel2.Name = "_usersLabel2";
      //
      //_editSubscriberLabel
      //
      resources.ApplyResources(this._editSubscriberLabel, "_editSubscriberLabel");
      this._editSubscriberLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this._editSubscriberLabel.Name = "_editSubscriberLabel";
      //
      //_editSubscriberPicture
      //
      this._editSubscriberPicture.Image = global::TorbeRo.Explorer.Console.Properties.Resources.bucket_acl_private;
      resources.ApplyResources(this._editSubscriberPicture, "_editSubscriberPicture");
      this._editSubscriberPicture.Name = "_editSubscriberPicture";
      this._editSubscriberPicture.TabStop = false;
      //
      //noteControl1
      //
      resources.ApplyResources(this.noteControl1, "noteControl1");
      this.noteControl1.BackColor = System.Drawing.Color.Transparent;
      this.noteControl1.Name = "noteControl1";
      //
      //ManageUsers
      //
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._closeButton;
      this.Controls.Add(this.noteControl1);
      this.Controls.Add(this._usersLabel2);
      this.Controls.Add(this._editSubscriberLabel);
      this.Controls.Add(this._editSubscriberPicture);
      this.Controls.Add(this._permissionsButton);
      this.Controls.Add(this._addButton);
      this.Controls.Add(this._removeButton);
      this.Controls.Add(this._users);
      this.Controls.Add(this._usersLabel);
      this.Controls.Add(this._closeButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ManageUsers";
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.ManageUsers_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManageUsers_FormClosing);
      ((System.ComponentModel.ISupportInitialize)(this._editSubscriberPicture)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private IContainer _extender = null;
    protected Label _usersLabel;
    protected Button _closeButton;
    private Button _permissionsButton;
    private Button _addButton;
    private Button _removeButton;
    private ListView _users;
    private ColumnHeader _subscriberHeader;
    protected Label _usersLabel2;
    protected Label _editSubscriberLabel;
    protected PictureBox _editSubscriberPicture;
    private TorbeRo.Shared.Controls.NoteControl noteControl1;
    #endregion

    private BackgroundWorker _worker;
    private ImageList _iconsList;

  }
}
