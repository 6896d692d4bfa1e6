/*
 * Lists upload rules in a checkable list view, either every rule or only those returned for the
 * account picked in cbAccounts, with each row's Tag holding its rule object. Selecting a row shows
 * the matching property panel for that rule. Add, Edit and Remove change both the rows and the
 * shared OptionsFactory.Factory.UploadRules.Rules collection and set modified. The loading and
 * shown flags keep check-box events raised while rows are filled, or before Load, from counting as
 * edits. On closing, the rules are saved only if something changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Client.Options.UploadRules;
using TorbeRo.Explorer.Console.UploadRules.RuleItem;
using TorbeRo.Shared.Dialogs;
using TorbeRo.Client.Options;
using TorbeRo.Base;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Controls;
using System.ComponentModel;

namespace TorbeRo.Explorer.Console.UploadRules
{
	public partial class UploadRulesDialog : BaseDialog
	{
		private string currentName = string.Empty;

		private BaseItem currentItem;

		/// <summary>
		/// Set by add, edit, remove and check-box changes; FormClosing saves only when it is true.
		/// </summary>
		private bool modified;
		/// <summary>
		/// Cached width so UpdateColumnWidth resizes the rule column only when the list width
		/// really changed.
		/// </summary>
		private int lastListWidth;

		/// <summary>
		/// True while LoadRulesToListView adds rows, so check events caused by setting item.Checked
		/// are not taken as user edits.
		/// </summary>
		private bool loading;
		/// <summary>
		/// Stays false until Load fires, so check events raised before that are ignored.
		/// </summary>
		private bool shown;

		// Windows Forms Designer fields
		private IContainer components;

		private ToolTip toolTip;
		private Button btnAdd;

		private ColumnHeader colCheck;

		private ColumnHeader colRule;

		private ColumnHeader colAccount;

		private Label lblRules;

		private Button btnRemove;

		private Button btnEdit;

		private AccountComboBox cbAccounts;
		private Panel pnlProperties;
		private ListView lvRules;
		private Label lblAccount;
		private SetHttpHeader setHttpHeader;
		private EncryptItem encryption;
		private CompressItem compression;

		public UploadRulesDialog()
		{
			InitializeComponent();

			colCheck.Text = string.Empty;

            // In the designer the constructor stops here, so the account combo is never filled
            // from the options factory.
            if (BrowserLauncher.IsDesignMode())
            {
                return;
            }

            this.UpdateColumnWidth();

			// Only Amazon and Azure accounts are offered.
			cbAccounts.Init(OptionsFactory.Factory.Instances,
				new List<CloudType>{
					CloudType.Amazon,
					CloudType.Azure
				});
		}

		public void SetAccount(CloudAccount account)
		{
			cbAccounts.SelectedProfile = account;
		}

		/// <summary>
		/// Hides the previously shown panel first, so at most one is visible and none stays visible
		/// when nothing is selected.
		/// </summary>
		private void ShowProperties()
		{
			if (null != currentItem)
			{
				currentItem.Visible = false;
			}

			if (this.lvRules.SelectedItems.Count == 0)
			{
				return;
			}

			BaseRules rules = lvRules.SelectedItems[0].Tag as BaseRules;

            BaseItem item;

			// Any other rule type, or a Tag that is not a BaseRules, falls through to the HTTP
			// header panel.
			if (rules is CompressionRules)
			{
                item = this.compression;
			}
			else if (rules is EncryptionRules)
			{
                item = this.encryption;
			}
			else
			{
                item = this.setHttpHeader;
			}

			// The panel gets the currently selected account, which is null when no account is
			// chosen.
			item.Account = cbAccounts.SelectedProfile;
			item.Rules = rules;

			item.Visible = true;
			item.BringToFront();

			currentItem = item;
		}

		/// <summary>
		/// Loads the Rules
		/// </summary>
		private void ReloadRules()
		{
			// Without an account, all rules are listed and passed null settings, so each row's
			// account name comes from GetAccountName.
			if (null == cbAccounts.SelectedProfile)
			{
				LoadRulesToListView(OptionsFactory.Factory.UploadRules.Rules, null);
				return;
			}

			LoadRulesToListView(OptionsFactory.Factory.UploadRules.GetRules(cbAccounts.SelectedProfile.GetSettings()), cbAccounts.SelectedProfile.GetSettings());
		}

        private void cbAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
			ReloadRules();

			// Adding needs an account, so the Add button follows the combo's selection.
			btnAdd.Enabled = (null != cbAccounts.SelectedProfile);
        }

		private void LoadRulesToListView(IEnumerable<BaseRules> rules, Settings setting)
		{
            this.loading = true;

			lvRules.Items.Clear();

			lvRules.BeginUpdate();

			foreach (BaseRules settings in rules)
			{
				lvRules.Items.Add(GetListViewItem(settings, setting));
			}

			lvRules.EndUpdate();

			this.loading = false;

			// Clear dropped the selection, so this hides the previously shown panel.
			this.ShowProperties();
		}

        private static ListViewItem GetListViewItem(BaseRules settings, Settings account)
        {
            // Without account settings the rule is described without a cloud type and the name is
            // looked up by the rule's AccountID.
            string typename = (null == account) ? BrowserLauncher.DescribeRule(settings) : BrowserLauncher.DescribeRule(settings, account.CloudType);

            string accountName = (null == account) ? GetAccountName(settings.AccountID) : account.Name;

            // The first column is left empty because it only carries the check box.
            ListViewItem item = new ListViewItem(new string[] { string.Empty, typename, accountName });
            item.Tag = settings;
            item.Checked = settings.Enabled;
            return item;
        }

        /// <summary>
        /// Linear search over all stored settings by ID; returns an empty string when no ID
        /// matches.
        /// </summary>
        private static string GetAccountName(string accountId)
        {
            foreach (Settings setting in OptionsFactory.Factory.Serializer.SettingsCollection)
            {
                if (string.Equals(setting.ID, accountId))
                {
                    return setting.Name;
                }
            }

            return string.Empty;
        }

        private void AddRule(object sender, EventArgs e)
        {
            RuleDialog dlg = new RuleDialog();
            dlg.Account = cbAccounts.SelectedProfile;

            if (DialogResult.OK != dlg.ShowDialog(this))
            {
                return;
            }

            lvRules.Items.Add(GetListViewItem(dlg.Rule, (null == cbAccounts.SelectedProfile) ? null : cbAccounts.SelectedProfile.GetSettings()));

            // The rule goes into the shared collection even when the list shows only one account's
            // rules.
            OptionsFactory.Factory.UploadRules.Rules.Add(dlg.Rule);

            this.modified = true;
        }

        private void EditRule(object sender, EventArgs e)
        {
            if (this.lvRules.SelectedItems.Count == 0)
            {
                return;
            }

            BaseRules rules = this.lvRules.SelectedItems[0].Tag as BaseRules;

            if (null == rules)
            {
                return;
            }

            RuleDialog dlg = new RuleDialog();
            dlg.Account = cbAccounts.SelectedProfile;
            dlg.Rule = rules;

            if (DialogResult.OK != dlg.ShowDialog(this))
            {
                return;
            }

            // The Tag takes the dialog's returned rule, and only the description column is
            // refreshed.
            this.lvRules.SelectedItems[0].Tag = dlg.Rule;
            this.lvRules.SelectedItems[0].SubItems[1].Text = BrowserLauncher.DescribeRule(dlg.Rule);

            this.ShowProperties();

            this.modified = true;
        }

        private void RemoveRule(object sender, EventArgs e)
        {
            if (this.lvRules.SelectedItems.Count == 0)
            {
                return;
            }

            // Button2 makes No the default answer.
            if (DialogResult.Yes != MessageBox.Show(this, Resources.strDeleteRules, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
            {
                return;
            }

            BaseRules rules = this.lvRules.SelectedItems[0].Tag as BaseRules;

            if (null == rules)
            {
                return;
            }

            // The selected row is removed from the view and its rule from the shared collection;
            // ShowProperties then hides the panel because no row is selected.
            this.lvRules.Items.Remove(this.lvRules.SelectedItems[0]);

            OptionsFactory.Factory.UploadRules.Rules.Remove(rules);

            this.ShowProperties();

            this.modified = true;
        }

        private void UpdateColumnWidth()
        {
            if (this.lastListWidth != this.lvRules.Width)
            {
                this.lastListWidth = this.lvRules.Width;
                // The rule column takes what remains after the other two columns and a 10 px
                // margin; for example a 400 px list with a 20 px check column and a 120 px account
                // column gives 400 - 20 - 120 - 10 = 250.
                this.colRule.Width = this.lvRules.Width - this.colCheck.Width - this.colAccount.Width - 10;
            }
        }

        private void UploadRulesDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.modified)
            {
                // Runs for any way the dialog closes, since DialogResult is not checked.
                OptionsFactory.Factory.UploadRules.Save();
            }
        }

        private void lvRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowProperties();

			// Edit and Remove are enabled only when the selected row carries a rule.
			if (lvRules.SelectedItems.Count > 0)
			{
				BaseRules rule = lvRules.SelectedItems[0].Tag as BaseRules;

				if(null != rule)
				{
					btnEdit.Enabled = btnRemove.Enabled = true;
					return;
				}
			}

			btnEdit.Enabled = btnRemove.Enabled = false;
        }

        private void lvRules_Resize(object sender, EventArgs e)
        {
            this.UpdateColumnWidth();
        }

        private void lvRules_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (this.loading || !this.shown)
            {
                return;
            }

            BaseRules settings = e.Item.Tag as BaseRules;

            if (null != settings)
            {
                // Copies e.Item.Checked into the rule's own flag, so the rule always matches its
                // check box.
                settings.Enabled = e.Item.Checked;
                this.modified = true;
            }
        }

        private void lvRules_MouseMove(object sender, MouseEventArgs e)
        {
        }

		private void loadOnFirstShow(object sender, System.EventArgs e)
		{
			// Load runs before the form is first displayed, so from here on check changes mark the
			// rules modified.
			shown = true;
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
