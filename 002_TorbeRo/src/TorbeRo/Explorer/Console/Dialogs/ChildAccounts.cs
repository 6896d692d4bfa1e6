/*
 * Lists the child accounts of the account described by Settings in a virtual list view and lets
 * the user add, edit and remove them. On load the buttons are locked and bw fetches the account
 * names into data, which lvAccounts_RetrieveVirtualItem serves one row at a time. Add and edit
 * open a ChildAccount dialog and pass the result to allbw as an add-or-update request. Remove asks
 * for confirmation and then passes allbw a removal request. The data list is shared by both
 * workers and the UI thread, and VirtualListSize has to stay in step with data.Count because the
 * list view asks for rows by index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Client.Options;
using TorbeRo.Open.Nirvanix;
using TorbeRo.Base.Collections;
using TorbeRo.Base.Exceptions;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public partial class ChildAccounts : BaseDialog
    {
        /// <summary>
        /// Values are image indexes into ilIcons; in this form only User is used, matching the
        /// image list's single key "User" at index 0.
        /// </summary>
        enum IconIds
        {
            User=0, Admin=1, Owner=2
        }
        /// <summary>
        /// Backing store for the virtual list: row i of lvAccounts is data[i]. bw fills it,
        /// allbw_DoWork removes rows from it, and allbw_RunWorkerCompleted appends to it.
        /// </summary>
        List <ListViewItem> data = new List<ListViewItem>();
        NirvanixSettings nsettings;
        /// <summary>
        /// Both workers build their storage object from this value, and it is handed on to each
        /// ChildAccount dialog, so it must be set before the form loads.
        /// </summary>
        public NirvanixSettings Settings
        {
            get { return nsettings; }
            set { nsettings = value; }
        }
        public ChildAccounts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Re-enables the buttons once a worker has finished. Edit and Remove need a selection, and
        /// MultiSelect is off, so at most one row is selected.
        /// </summary>
        private void UpdateForm()
        {
            btnOK.Enabled = true;
            btnAdd.Enabled = true;
            btnEdit.Enabled = lvAccounts.SelectedIndices.Count > 0;
            btnRemove.Enabled = lvAccounts.SelectedIndices.Count > 0;
        }
        /// <summary>
        /// Disables every action button while a worker runs, so the buttons cannot start a second
        /// request.
        /// </summary>
        private void LockForm()
        {
            btnOK.Enabled = false;
            btnAdd.Enabled = false;
            btnEdit.Enabled = false;
            btnRemove.Enabled = false;
        }
        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddNewChild();
        }
        private void btnEdit_Click(object sender, EventArgs e)
        {
            EditChild();
        }
        private void btnRemove_Click(object sender, EventArgs e)
        {
            RemoveChild();
        }

        /// <summary>
        /// The catch resets the cursor only when starting the worker throws; otherwise
        /// bw_RunWorkerCompleted resets it.
        /// </summary>
        private void ChildAccounts_Load(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor; 
            try
            {
                LockForm();
                bw.RunWorkerAsync();
            }
            catch
            {
                this.Cursor = Cursors.Default;
                throw;
            }
        }

        /// <summary>
        /// Runs on the worker thread. The count drops to 0 before data is cleared, so the list view
        /// never asks for a row that is gone; any exception from storage reaches
        /// bw_RunWorkerCompleted as e.Error.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            SetItemCount(0);
            data.Clear();

            IStorage s = StorageObjectFactory.Create(nsettings);
            ReadOnlyList<string> users = s.GetChildAccounts();

            // Each returned name becomes one row with the User icon, and the same id is stored in
            // Tag.
            foreach (string user in users)
            {
                ListViewItem item = new ListViewItem(user, (int)IconIds.User);
                item.Tag = IconIds.User;
                data.Add(item);
            }
            
            SetItemCount(data.Count);
        }

        /// <summary>
        /// VirtualListSize belongs to the control, so a worker-thread caller goes through the
        /// synchronous Invoke, and the size is set before the worker goes on.
        /// </summary>
        private void SetItemCount(int value)
        {
            if (this.InvokeRequired)
                this.Invoke(new MethodInvoker(delegate { lvAccounts.VirtualListSize = value; }));
            else
                lvAccounts.VirtualListSize = value;

        }

        /// <summary>
        /// On success the count is synced and the buttons are enabled by selection. On failure an
        /// access-denied error gets a localized message, and only OK is re-enabled so the dialog
        /// can still be closed.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (null == e.Error)
            {
                lvAccounts.VirtualListSize = data.Count;
                UpdateForm();
            }
            else
            {
                string message = e.Error.Message;
                if (e.Error is AccessDeniedException)
                    message = Resources.strYouAreNotAuthorizedToManageChildAccounts;

                System.Windows.Forms.MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnOK.Enabled = true;
            }
            
            this.Cursor = Cursors.Default;
        }

        private void lvAccounts_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            UpdateForm();
        }

        private void lvAccounts_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditChild();
        }

        /// <summary>
        /// The new row is not added here. Resetting the count leaves the list unchanged until allbw
        /// finishes.
        /// </summary>
        private void AddNewChild()
        {
            ChildAccount dlg = new ChildAccount();
            dlg.Settings = nsettings;
            dlg.SetSettings(null);

            if (DialogResult.OK == dlg.ShowDialog(this))
            {
                AddAccount(dlg.User, dlg.Password);

                // The row is added in allbw_RunWorkerCompleted once the background request succeeds.
            }

            lvAccounts.VirtualListSize = data.Count;
            UpdateForm();
        }

        /// <summary>
        /// Returns without a dialog when nothing is selected. A confirmed edit goes through the
        /// same add-or-update request as a new account, so the user is added again and the password
        /// is set.
        /// </summary>
        private void EditChild()
        {
            string name = GetSelectedName();
            
            if (string.IsNullOrEmpty(name))
                return;

            ChildAccount dlg = new ChildAccount();
            dlg.Settings = nsettings;
            dlg.SetSettings(name);

            if (DialogResult.OK == dlg.ShowDialog(this))
            {
                AddAccount(dlg.User, dlg.Password);
            }

            UpdateForm();
        }

        /// <summary>
        /// Waits for any running allbw before starting it again, because RunWorkerAsync throws
        /// InvalidOperationException while the worker is busy. DoEvents keeps the UI responsive
        /// between the one-second sleeps.
        /// </summary>
        void RemoveChild()
        {
            string name = GetSelectedName();

            if (string.IsNullOrEmpty(name))
                return;

            if (DialogResult.Yes == MessageBox.Show(this, string.Format(Resources.strRemoveUser,name), 
                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                while (allbw.IsBusy)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(1000);
                }

                AccountTaskParams args = new AccountTaskParams();
                args.Type = AccountActions.RemoveUser;
                args.User = NirvanixAccount.Login.FromStringMail(name);

                allbw.RunWorkerAsync(args);
            }

            lvAccounts.VirtualListSize = data.Count;
            UpdateForm();
        }

        /// <summary>
        /// Returns null with no selection. In virtual mode Items[i] is produced through
        /// RetrieveVirtualItem, so the text comes from data.
        /// </summary>
        private string GetSelectedName()
        {
            if (0 == lvAccounts.SelectedIndices.Count)
            {
                return null;
            }

            return lvAccounts.Items[lvAccounts.SelectedIndices[0]].Text;
        }

        /// <summary>
        /// ItemIndex lies between 0 and VirtualListSize-1, which is why the size must never exceed
        /// data.Count.
        /// </summary>
        private void lvAccounts_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = data[e.ItemIndex];
        }

        // Adding user using all worker
        void AddAccount(NirvanixAccount.Login user, NirvanixAccount.Password password)
        {
            // This is the same busy wait as in RemoveChild, for the same reason.
            while (allbw.IsBusy)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(1000);
            }

            AccountTaskParams args = new AccountTaskParams();
            args.Type = AccountActions.AddOrUpdateUser;
            args.User = user;
            args.Password = password;

            allbw.RunWorkerAsync(args);
        }

        /// <summary>
        /// Carries one request to allbw as e.Argument and comes back as e.Result, so the completion
        /// handler knows which action ran and for which user.
        /// </summary>
        struct AccountTaskParams
        {
            public  NirvanixAccount.Login User;
            public NirvanixAccount.Password Password;
            public AccountActions Type;
        }

        enum AccountActions { AddOrUpdateUser , RemoveUser  }

        /// <summary>
        /// DoWork runs on a worker thread, so LockForm is marshalled to the UI thread first. The
        /// password is set after the add call, using the same user name.
        /// </summary>
        private void allbw_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate 
                {
                    LockForm();
                }));
            }
            else
            {
                LockForm();
            }
            
            AccountTaskParams args = (AccountTaskParams) e.Argument;
            NirvanixAccount.Login user = args.User;
            NirvanixAccount.Password password = args.Password;
            IStorage s = StorageObjectFactory.Create(nsettings);
            switch (args.Type)
            {
                case AccountActions.AddOrUpdateUser :
                    {
                        s.AddUser(user);
                        s.ChangeUserPassword(user.Name, password);
                    } break;
                case AccountActions.RemoveUser: 
                    {
                        s.RemoveUser(user.Name);
                        // Scans backwards so RemoveAt does not shift rows not yet visited. The
                        // count is lowered before each removal so the list view never indexes past
                        // the end. Example: [a,b,c] removing b at i=1 sets the size to 2, then
                        // data becomes [a,c].
                        for (int i = data.Count - 1; i >= 0; i--)
                        {
                            if (data[i].Text == user.Name)
                            {
                                SetItemCount(data.Count - 1);
                                data.RemoveAt(i);
                            }
                        }
                    }break;
            }
            // Returned so the completion handler can tell an add from a removal.
            e.Result = args;
        }

        /// <summary>
        /// UpdateForm runs whether the task failed or not; e.Error is shown to the user.
        /// </summary>
        private void allbw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (null != e.Error)
            {
                System.Windows.Forms.MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Result is AccountTaskParams)
            {
                AccountTaskParams args = (AccountTaskParams)e.Result;
                // A row is appended only if no row has that name yet, so editing an existing
                // account adds no duplicate; removals were already applied in DoWork.
                if (AccountActions.AddOrUpdateUser == args.Type && !data.Exists(delegate(ListViewItem it) { return it.Text == args.User.Name; }))
                {
                    data.Add(new ListViewItem(args.User.Name, (int)IconIds.User));
                    lvAccounts.VirtualListSize = data.Count;
                }
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    UpdateForm();
                }));
            }
            else
            {
                UpdateForm();
            }
            
        }
    }
}
