/*
 * Shows one tab of policy settings with a Cancel button. The constructor builds the designer
 * layout first. InitTabs then discards the placeholder tab and adds a PolicySettingsTab loaded
 * from the factory's policy settings collection, with a PolicyEditForm for edits.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Dialogs.EditForm;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class PoliciesDialog : Form
    {
        private IContainer components;
        protected TabControl tabControl;
        protected TabPage placeholderTab;
        private Button cancelButton;

        public PoliciesDialog()
        {
            InitializeComponent();
            InitTabs();
        }

        private void InitTabs()
        {
            Icon = OptionsFactory.ProductIcon;
            
            // Removing the designer's placeholder tab leaves only the policies tab.
            tabControl.TabPages.Clear();

            //
            // Policies
            //
            var policiesTab = new TabPage(Resources.strPolicies);
            var ctrlPolicies = new PolicySettingsTab();
            policiesTab.Controls.Add(ctrlPolicies);
            ctrlPolicies.Dock = DockStyle.Fill;
            ctrlPolicies.Description = Resources.strPoliciesDescription;
            ctrlPolicies.Logo = Resources.policy_32;
            ctrlPolicies.EditForm = new PolicyEditForm();
            // The cast to IList throws unless the collection implements it.
            ctrlPolicies.LoadSettings((IList)OptionsFactory.Factory.Policies.SettingsCollection);

            tabControl.TabPages.Add(policiesTab);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PoliciesDialog));
            tabControl = new TabControl();
            placeholderTab = new TabPage();
            cancelButton = new Button();
            tabControl.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources(tabControl, StringTable.PoliciesTabControlName());
            tabControl.Controls.Add(placeholderTab);
            tabControl.Name = StringTable.PoliciesTabControlName();
            tabControl.SelectedIndex = 0;
            // 
            // placeholderTab
            // 
            resources.ApplyResources(placeholderTab, StringTable.PlaceholderTabName());
            placeholderTab.Name = StringTable.PlaceholderTabName();
            placeholderTab.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, StringTable.CachedString266());
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = StringTable.CachedString266();
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // PoliciesDialog
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            Controls.Add(cancelButton);
            Controls.Add(tabControl);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringTable.PoliciesFormName();
            ShowInTaskbar = false;
            tabControl.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
