/*
 * Lists the saved cloud accounts of one cloud type and lets the user add, edit or delete them
 * through one shared modal edit form. PopulateList adds a placeholder item and then one item per
 * matching setting. Each real item keeps its settings object in Tag, and that Tag is what tells a
 * real account from the placeholder. The add button, the edit button and a double-click all go
 * through EditSettings. It shows the form, then either updates an existing item or appends a new
 * one, and saves through OptionsFactory.Factory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Dialogs.EditForm;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared;
using TorbeRo.Shared.Dialogs;
using TextData;

namespace TorbeRo.Explorer.Console.Controls
{
    public class SettingsTab: UserControl
    {
        /// <summary>
        /// Optional captions for the edit form. EditSettings applies the New pair when adding and
        /// the Edit pair when editing, and only when the string is non-empty.
        /// </summary>
        public string NewTitle;
        public string NewDescription;
        public string EditTitle;
        public string EditDescription;

        public SettingsTab()
        {
            InitializeComponent();
            // The list shares the catalog's large image list, so indices from GetImageIndex and
            // PopulateList refer to it.
            SettingsList.LargeImageList = CloudImageCatalog.GetLargeImageList();
            UpdateButtons();
        }

        public void PopulateList(IList settings, CloudType cloudType)
        {
            // The placeholder gets no Tag, so UpdateButtons keeps edit and delete disabled for it.
            // A double-click on it passes null settings to EditSettings, which opens the form in
            // add mode.
            SettingsList.Items.Add(
                Resources.strNewInstance,
                CloudImageCatalog.GetLargeImageList().Images.IndexOfKey(cloudType + StringTable.CachedString269()));

            // Only settings whose CloudType equals the given type are listed. The list is not
            // cleared first, so a second call adds a second placeholder and duplicate items.
            foreach (Settings setting in settings)
            {
                if (setting.CloudType.Equals(cloudType))
                {
                    AddSettingsItem(setting);
                }
            }
        }

        public string Description
        {
            get { return Label_Settings.Text; }
            set { Label_Settings.Text = value; }
        }

        public Image Logo
        {
            get { return pictureBox2.Image; }
            set
            {
                pictureBox2.Image = value;
                form.SetLogo(value);
            }
        }

        public BaseEditForm EditForm
        {
            get { return form; }
            set { form = value; }
        }

        private BaseEditForm form = new StorageAccountForm();

        #region Private controls and handlers
        private void lvAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Buttons are enabled only when the first selected item has a Tag. MultiSelect is off, so
        /// at most one item is selected.
        /// </summary>
        private void UpdateButtons()
        {
            var enabled = SettingsList.SelectedItems != null && SettingsList.SelectedItems.Count > 0;
            if (enabled) enabled = SettingsList.SelectedItems[0].Tag != null;

            Button_DeleteAccount.Enabled = enabled;
            Button_EditAccount.Enabled = enabled;
        }

        private void Button_AddAccount_Click(object sender, EventArgs e)
        {
            EditSettings(null, null);
        }

        private void Button_EditAccount_Click(object sender, EventArgs e)
        {
            try
            {
                EditSettings(SettingsList.SelectedItems[0].Tag as ISettings, SettingsList.SelectedItems[0]);
            }
            catch (Exception exception)
            {
                ErrorForm.ShowError(this, Resources.strFailedToEditAccount, exception);
            }
        }

        /// <summary>
        /// DoubleClick carries no location, so the cursor position is converted to list
        /// coordinates. A double-click on empty space finds no item and does nothing.
        /// </summary>
        private void LvMouseDoubleClick(object sender, EventArgs e)
        {
            Point mouseDownPosition;
            Point clientPoint = Cursor.Position;
            mouseDownPosition = new Point(clientPoint.X, Cursor.Position.Y);
            mouseDownPosition = SettingsList.PointToClient(mouseDownPosition);

            var itemUnderCursos = SettingsList.HitTest(mouseDownPosition);
            if (itemUnderCursos.Item == null)
            {
                return;
            }

            try
            {
                EditSettings(itemUnderCursos.Item.Tag as ISettings, itemUnderCursos.Item);
            }
            catch (Exception exception)
            {
                ErrorForm.ShowError(this, Resources.strFailedToEditAccount, exception);
            }
        }

        private void Button_DeleteAccount_Click(object sender, EventArgs e)
        {
            // Relies on UpdateButtons having disabled this button unless a tagged item is
            // selected. The item leaves the list before DeleteSettings runs, and answering No
            // changes nothing.
            var value = SettingsList.SelectedItems[0].Tag as ISettings;

            if (value != null)
            {
                var res = MessageBox.Show(this, string.Format(Resources.strDeleteSettings, value.Name), OptionsFactory.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    SettingsList.Items.Remove(SettingsList.SelectedItems[0]);
                    DeleteSettings(value);
                }
            }
        }

        protected virtual void DeleteSettings(ISettings setting)
        {
            OptionsFactory.Factory.RemoveSettings((Settings) setting);   
        }

        protected virtual void EditSettings(ISettings settings, ListViewItem targetItem)
        {
            // SetSettings runs before the optional captions, so any caption given here replaces
            // the title and description the form chose.
            EditForm.SetSettings(settings);

            if (settings == null)
            {
                if (!String.IsNullOrEmpty(NewTitle))
                {
                    EditForm.Text = NewTitle;
                }

                if (!String.IsNullOrEmpty(NewDescription))
                {
                    EditForm.SetDescription(NewDescription);    
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(EditTitle))
                {
                    EditForm.Text = EditTitle;
                }

                if (!String.IsNullOrEmpty(EditDescription))
                {
                    EditForm.SetDescription(EditDescription);    
                }
            }

            // Any result other than OK leaves both the list and the stored options untouched.
            var res = EditForm.ShowDialog(this);
            if (res == DialogResult.OK)
            {
                // When the save replaced an existing account, that item is updated in place
                // instead of a second item with the same name being added.
                if (EditForm.DidLastSaveActionOverridePreviousAccount())
                {
                    var setting = (Settings)EditForm.GetSettings();
                    // A new account replaces the listed one of its name.
                    if (targetItem == null)
                    {
                        // Names are matched ignoring case under the invariant culture, so saving a
                        // new account "backup" updates the item listed as "Backup". First throws
                        // if no tagged item has that name.
                        targetItem = SettingsList.Items.Cast<ListViewItem>().First(i => i.Tag != null
                            && string.Equals(((ISettings)i.Tag).Name, setting.Name, StringComparison.InvariantCultureIgnoreCase));
                        settings = (ISettings)targetItem.Tag;
                    }

                    targetItem.Text = setting.Name;
                    targetItem.ImageIndex = GetImageIndex(setting);
                    // The existing settings object is kept and filled from the form's result, so
                    // other holders of it see the new values. SaveSettings then persists the set.
                    settings.PopulateFrom((ISettings)setting);
                    
                    OptionsFactory.Factory.SaveSettings(true);                    
                }
                else
                {
                    //new account save result
                    var newSettings = (Settings)EditForm.GetSettings();
                    
                    AddSettingsItem(newSettings);
                    OptionsFactory.Factory.AddSettings(newSettings, true);
                }

            }
        }

        protected void AddSettingsItem(ISettings settings)
        {
            var item = SettingsList.Items.Add(settings.Name, GetImageIndex(settings));

            item.Tag = settings;
        }

        /// <summary>
        /// The image is looked up by enum name: CloudType.Glacier uses the key "Glacier", and
        /// ImageList returns -1 when no image has that key.
        /// </summary>
        protected virtual int GetImageIndex(ISettings settings)
        {
            return CloudImageCatalog.GetLargeImageList().Images.IndexOfKey(((Settings)settings).CloudType.ToString());
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The edit form is not a child control, so it is disposed with the page that holds it.
            if (disposing)
            {
                form.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsTab));
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.separatorLabel = new System.Windows.Forms.Label();
            this.Label_Settings = new System.Windows.Forms.Label();
            this.SettingsList = new System.Windows.Forms.ListView();
            this.Button_AddAccount = new System.Windows.Forms.Button();
            this.Button_EditAccount = new System.Windows.Forms.Button();
            this.Button_DeleteAccount = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, StringTable.CachedString166());
            this.pictureBox2.Name = StringTable.CachedString166();
            this.pictureBox2.TabStop = false;
            // 
            // separatorLabel
            // 
            resources.ApplyResources(this.separatorLabel, StringTable.CachedString361());
            this.separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separatorLabel.Name = StringTable.CachedString361();
            // 
            // Label_Settings
            // 
            resources.ApplyResources(this.Label_Settings, StringTable.CachedString121());
            this.Label_Settings.Name = StringTable.CachedString121();
            // 
            // SettingsList
            // 
            resources.ApplyResources(this.SettingsList, StringTable.CachedString362());
            this.SettingsList.HideSelection = false;
            this.SettingsList.MultiSelect = false;
            this.SettingsList.Name = StringTable.CachedString362();
            this.SettingsList.UseCompatibleStateImageBehavior = false;
            this.SettingsList.SelectedIndexChanged += new System.EventHandler(this.lvAccounts_SelectedIndexChanged);
            this.SettingsList.DoubleClick += new System.EventHandler(this.LvMouseDoubleClick);
            // 
            // Button_AddAccount
            // 
            resources.ApplyResources(this.Button_AddAccount, StringTable.CachedString274());
            this.Button_AddAccount.Name = StringTable.CachedString274();
            this.Button_AddAccount.UseVisualStyleBackColor = true;
            this.Button_AddAccount.Click += new System.EventHandler(this.Button_AddAccount_Click);
            // 
            // Button_EditAccount
            // 
            resources.ApplyResources(this.Button_EditAccount, StringTable.CachedString273());
            this.Button_EditAccount.Name = StringTable.CachedString273();
            this.Button_EditAccount.UseVisualStyleBackColor = true;
            this.Button_EditAccount.Click += new System.EventHandler(this.Button_EditAccount_Click);
            // 
            // Button_DeleteAccount
            // 
            resources.ApplyResources(this.Button_DeleteAccount, StringTable.CachedString272());
            this.Button_DeleteAccount.Name = StringTable.CachedString272();
            this.Button_DeleteAccount.UseVisualStyleBackColor = true;
            this.Button_DeleteAccount.Click += new System.EventHandler(this.Button_DeleteAccount_Click);
            // 
            // SettingsTab
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Button_DeleteAccount);
            this.Controls.Add(this.Button_EditAccount);
            this.Controls.Add(this.Button_AddAccount);
            this.Controls.Add(this.SettingsList);
            this.Controls.Add(this.Label_Settings);
            this.Controls.Add(this.separatorLabel);
            this.Controls.Add(this.pictureBox2);
            this.Name = StringTable.CachedString363();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox2;
        private Label separatorLabel;
        private Label Label_Settings;
        private Button Button_AddAccount;
        private Button Button_EditAccount;
        private Button Button_DeleteAccount;
        public ListView SettingsList;

    }
}
