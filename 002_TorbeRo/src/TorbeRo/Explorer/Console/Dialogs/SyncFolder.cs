/*
 * A window that lists the saved sync-folder settings. The tab created by the designer is thrown
 * away, and FillTabs builds a single tab at runtime that holds a SyncSettingsTab. That tab is
 * filled from OptionsFactory.Factory.SyncFolders.SettingsCollection, and a SyncEditForm is used to
 * edit its entries. The only button is a close button that also serves as the form's CancelButton,
 * so Esc closes the window as well.
 */
using System;
using System.Drawing;

using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Dialogs.EditForm;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs {
    public class SyncFolder : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.TabControl settingsTabs;
        protected System.Windows.Forms.TabPage defaultTab;
        private System.Windows.Forms.Button btnClose;
        public SyncFolder() {
            InitializeComponent();
            // FillTabs needs the settingsTabs control that InitializeComponent creates, so the two
            // calls must stay in this order.
            FillTabs();
        }

        private void FillTabs() {
            Icon = OptionsFactory.ProductIcon;
            // Clearing the tabs removes defaultTab, so the window shows only the tab built below.
            settingsTabs.TabPages.Clear();
            var tabPageSyncSettings = new System.Windows.Forms.TabPage(Resources.strSyncFolders);
            var syncSettingsTab = new SyncSettingsTab();
            tabPageSyncSettings.Controls.Add(syncSettingsTab);
            // Docking the settings tab to Fill makes it resize with its tab page.
            syncSettingsTab.Dock = System.Windows.Forms.DockStyle.Fill;
            syncSettingsTab.Description = Resources.strSyncFoldersDescription;
            syncSettingsTab.Logo = Resources.folder_synch_32;
            syncSettingsTab.EditForm = new SyncEditForm();
            // The items are added after the edit form is assigned, so the tab already has its
            // editor when it receives the collection.
            syncSettingsTab.AddItems(OptionsFactory.Factory.SyncFolders.SettingsCollection);
            settingsTabs.TabPages.Add(tabPageSyncSettings);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Giving btnClose DialogResult.Cancel makes a click close the form when it is shown
        /// modally. Registering it as CancelButton makes the Esc key do the same.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncFolder));
            this.settingsTabs = new System.Windows.Forms.TabControl();
            this.defaultTab = new System.Windows.Forms.TabPage();
            this.btnClose = new System.Windows.Forms.Button();
            this.settingsTabs.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.settingsTabs, StringTable.SyncTabsName());
            this.settingsTabs.Controls.Add(this.defaultTab);
            this.settingsTabs.Name = StringTable.SyncTabsName();
            this.settingsTabs.SelectedIndex = 0;
            resources.ApplyResources(this.defaultTab, StringTable.SyncTabPageName());
            this.defaultTab.Name = StringTable.SyncTabPageName();
            this.defaultTab.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btnClose, StringTable.CachedString266());
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = StringTable.CachedString266();
            this.btnClose.UseVisualStyleBackColor = true;
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.settingsTabs);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringTable.SyncFolderFormName();
            this.ShowInTaskbar = false;
            this.settingsTabs.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
