/*
 * Lets the user view, add, edit, remove and enable or disable a bucket's lifecycle rules, then
 * writes the whole set back to the bucket. On load a background worker reads the bucket's
 * lifecycle configuration and turns a null result or a null rule list into an empty list before
 * the list view is filled. Each row keeps its LifecycleRule in Tag, so edits and checkbox changes
 * act on the rules held in m_lifecycleConfiguration. OK starts a second worker that saves the
 * rules and closes the dialog only when the save succeeds. S3Bucket must be set before the form
 * loads, or nothing is read or saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.S3Client.Data;
using TorbeRo.S3Client.S3;

namespace TorbeRo.Explorer.Console.Dialogs
{
	[System.Reflection.Obfuscation]
	public partial class ObjectExpiration : TorbeRo.Shared.Dialogs.BaseDialog
	{
		/// <summary>
		/// Set by add, edit, remove and checkbox changes; while it is true, closing without OK asks
		/// the user before discarding the edits.
		/// </summary>
		bool m_needSave = false;
		/// <summary>
		/// True while a save started by OK is running; it suppresses the close prompt and tells the
		/// save completion to close the form. It is cleared again if the save fails or is
		/// cancelled.
		/// </summary>
		bool m_closeDialog = false;

		BucketItem2 m_bucket = null;
		/// <summary>
		/// Write-only. It formats the current label and title text with the bucket name, so a
		/// second set formats text that was already substituted.
		/// </summary>
		public BucketItem2 S3Bucket
		{
			set
			{
				m_bucket = value;
				lblDescription.Text = string.Format(lblDescription.Text, m_bucket.Name);
				Text = string.Format(Text, m_bucket.Name);
			}
		}

		TorbeRo.S3Client.Data.BucketVersioningInfo m_versioningInfo;

		LifecycleConfiguration m_lifecycleConfiguration = null;

		public ObjectExpiration()
		{
			InitializeComponent();
			// Mono closes a modal form as soon as its DialogResult is set, before the click handler
			// runs; OK closes it itself once the rules are saved.
			btnOK.DialogResult = DialogResult.None;
		}

		/// <summary>
		/// Days takes precedence over Date: Days = 30 yields strInDays formatted with 30, even if a
		/// Date is also set. It returns an empty string when the value is null or neither field is
		/// set.
		/// </summary>
		static string GetDaysDateString(LifecycleBehaviorBase value)
		{
			if (value == null)
				return string.Empty;

			if (value.Days != null)
				return string.Format(Properties.Resources.strInDays, value.Days.Value);

			if (value.Date != null)
				return string.Format(Properties.Resources.strOnDate, value.Date.Value.ToShortDateString());

			return string.Empty;
		}

		/// <summary>
		/// Noncurrent-version behaviours carry only Days, so there is no date branch; null or unset
		/// yields an empty string.
		/// </summary>
		static string GetDaysString(LifecycleNoncurrentVersionBehaviorBase value)
		{
			if (value == null)
				return string.Empty;

			if (value.Days != null)
				return string.Format(Properties.Resources.strInDays, value.Days.Value);

			return string.Empty;
		}


		/// <summary>
		/// Builds one row for a rule. Prefix is trimmed, so it must not be null, and an empty or
		/// whitespace-only prefix shows as all objects. If a rule has several transitions to the
		/// same storage class, the last one wins.
		/// </summary>
		ListViewItem GetExpirationRuleItem(LifecycleRule rule)
		{
			string strPrefix = string.IsNullOrEmpty(rule.Prefix.Trim()) ? Properties.Resources.strAllObjects : rule.Prefix;

			string changeToIA = null;
			string archiveToGlacier = null;
			if (rule.Transition != null)
			{
				foreach (var transision in rule.Transition)
				{
					if (transision.StorageClass == StorageClass.STANDARD_IA)
					{
						changeToIA = GetDaysDateString(transision);
					}
					if (transision.StorageClass == StorageClass.GLACIER)
					{
						archiveToGlacier = GetDaysDateString(transision);
					}
				}
			}

			string changeToIAAfter = null;
			if (rule.NoncurrentVersionTransition != null)
			{
				foreach (var transision in rule.NoncurrentVersionTransition)
				{
					if (transision.StorageClass == StorageClass.STANDARD_IA)
					{
						changeToIAAfter = GetDaysString(transision);
					}
				}
			}

			string strDeleteObjects = GetDaysDateString(rule.Expiration);
			string strNoncurrentVersionDaysAfter = GetDaysString(rule.NoncurrentVersionExpiration);


			// Column 0 stays empty because the checkbox shows the enabled state; EditRule rewrites
			// these cells through sub-item indexes 1 to 6, so their order must stay in step.
			ListViewItem items = new ListViewItem(new string[] {
					string.Empty,
					strPrefix,
					archiveToGlacier,
					changeToIA,
					strDeleteObjects,
                    changeToIAAfter,
					strNoncurrentVersionDaysAfter,
				});
			items.Tag = rule;
			items.Checked = rule.Enabled;
			return items;

		}

		void FillExpirationPolicies()
		{
			listView.Items.Clear();

			if (m_lifecycleConfiguration == null)
				return;

			foreach (LifecycleRule rule in m_lifecycleConfiguration.Rules)
			{
				// The handler is detached around Add so that adding an already checked row is not
				// treated as a user toggle.
				listView.ItemChecked -= new ItemCheckedEventHandler(listView_ItemChecked);
				listView.Items.Add(GetExpirationRuleItem(rule));
				listView.ItemChecked += new ItemCheckedEventHandler(listView_ItemChecked);
			}

			// Shows the current rule count in the note, for example 3 for three loaded rules.
			noteControl.NoteText = string.Format(Properties.Resources.strYouCanSpecify1000Rules, m_lifecycleConfiguration.Rules.Count);
		}

		/// <summary>
		/// With no bucket there is nothing to save, so the dialog just closes if OK asked for it.
		/// Otherwise OK is disabled and the block overlay is painted immediately with Update,
		/// before the worker starts.
		/// </summary>
		void SavePolicy()
		{
			if (m_bucket == null)
			{
				if (m_closeDialog)
					Close();

				return;
			}

			btnOK.Enabled = false;
			blockControl.Visible = true;
			blockControl.BringToFront();
			blockControl.Update();

			backgroundSaveConfiguration.RunWorkerAsync();
		}


		/// <summary>
		/// Opens the rule dialog on the row's rule; cancelling changes nothing. On OK the returned
		/// rule replaces the row's Tag and the existing cells are rewritten in place rather than
		/// rebuilding the row.
		/// </summary>
		void EditRule(ListViewItem listViewItem)
		{
			ObjectExpirationRule dlg = new ObjectExpirationRule();
			dlg.Bucket = m_bucket;
			LifecycleRule rule = listViewItem.Tag as LifecycleRule;
			dlg.Rule = rule;

			using (dlg)
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				rule = dlg.Rule;
			}

			listViewItem.Tag = rule;
			listViewItem.SubItems[1].Text = string.IsNullOrEmpty(rule.Prefix.Trim()) ? Properties.Resources.strAllObjects : rule.Prefix;

			string changeToIA = null;
			string changeToArchive = null;

			if (rule.Transition != null)
			{
				foreach (var transision in rule.Transition)
				{
					if (transision.StorageClass == StorageClass.STANDARD_IA)
					{
						changeToArchive = GetDaysDateString(transision);
					}
					if (transision.StorageClass == StorageClass.GLACIER)
					{
						changeToIA = GetDaysDateString(transision);
					}
				}
			}

			listViewItem.SubItems[2].Text = changeToIA;
			listViewItem.SubItems[3].Text = changeToArchive;
			listViewItem.SubItems[4].Text = GetDaysDateString(rule.Expiration);

			string changeToIAAfter = null;

			if (rule.NoncurrentVersionTransition != null)
			{
				foreach (var transision in rule.NoncurrentVersionTransition)
				{
					if (transision.StorageClass == StorageClass.STANDARD_IA)
					{
						changeToIAAfter = GetDaysString(transision);
					}
				}
			}


			listViewItem.SubItems[5].Text = changeToIAAfter;
			listViewItem.SubItems[6].Text = GetDaysString(rule.NoncurrentVersionExpiration);

			// The checkbox is synced with the handler detached; m_needSave is set explicitly below
			// instead.
			listView.ItemChecked -= new ItemCheckedEventHandler(listView_ItemChecked);

			listView.SelectedItems[0].Checked = rule.Enabled;
			listView.ItemChecked += new ItemCheckedEventHandler(listView_ItemChecked);

			m_needSave = true;
		}

		/// <summary>
		/// Without a bucket no load runs, so Add and OK keep the state set in the designer.
		/// </summary>
		private void ObjectExpiration_Load(object sender, EventArgs e)
		{
			if (m_bucket == null)
				return;

			backgroundGetConfiguration.RunWorkerAsync();
		}

		/// <summary>
		/// Remove works on any selection, but Edit needs exactly one row whose Tag holds a rule.
		/// </summary>
		private void listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listView.SelectedItems.Count > 0)
			{
				btnRemove.Enabled = true;
				if (listView.SelectedItems.Count == 1)
				{
					LifecycleRule rule = listView.SelectedItems[0].Tag as LifecycleRule;
					if (rule != null)
						btnEdit.Enabled = true;
				}
				else
				{
					btnEdit.Enabled = false;
				}
			}
			else
			{
				btnEdit.Enabled = btnRemove.Enabled = false;
			}
		}

		/// <summary>
		/// The checkbox writes straight into the shared rule object, so the next save sends the new
		/// Enabled value.
		/// </summary>
		private void listView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			LifecycleRule rule = e.Item.Tag as LifecycleRule;
			if (rule == null)
				return;

			rule.Enabled = e.Item.Checked;

			m_needSave = true;
		}


		private void listView_Resize(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Runs on a worker thread and touches only fields, not controls. Cancellation is checked
		/// only after both calls return, so a close does not interrupt a request already in
		/// progress.
		/// </summary>
		private void backgroundGetConfiguration_DoWork(object sender, DoWorkEventArgs e)
		{
			m_versioningInfo = m_bucket.GetVersioningInfo();

			m_lifecycleConfiguration = m_bucket.GetLifecycleConfiguration((ILoadContext)null, false);

			if (m_lifecycleConfiguration == null)
				m_lifecycleConfiguration = new LifecycleConfiguration();

			if (m_lifecycleConfiguration.Rules == null)
				m_lifecycleConfiguration.Rules = new List<LifecycleRule>();

			if (backgroundGetConfiguration.CancellationPending)
				e.Cancel = true;

		}

		/// <summary>
		/// The Visible check skips UI work if the dialog has already gone away. On error Add and OK
		/// are not enabled, so the rules cannot be changed or saved.
		/// </summary>
		private void backgroundGetConfiguration_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (!this.Visible)
				return;

			if (e.Cancelled)
				return;

			if (e.Error != null)
			{
				ErrorLogger.WriteError("GetLifecycleConfiguration", e.Error);
				MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			FillExpirationPolicies();

			btnAdd.Enabled = true;
			btnOK.Enabled = true;
		}

		/// <summary>
		/// The prompt defaults to No. Pending workers are asked to cancel; their completion
		/// handlers then return early.
		/// </summary>
		private void ObjectExpiration_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!m_closeDialog && m_needSave)
			{
				if (MessageBox.Show(this, Properties.Resources.strDoYouReallyWantToCloseDialog, Text,
						  MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				{
					e.Cancel = true;
					return;
				}
			}

			if (backgroundGetConfiguration.IsBusy)
				backgroundGetConfiguration.CancelAsync();

			if (backgroundSaveConfiguration.IsBusy)
				backgroundSaveConfiguration.CancelAsync();
		}

		/// <summary>
		/// An empty rule list deletes the bucket's lifecycle configuration instead of sending an
		/// empty one.
		/// </summary>
		private void backgroundSaveConfiguration_DoWork(object sender, DoWorkEventArgs e)
		{
			if (m_lifecycleConfiguration.Rules.Count == 0)
			{
				m_bucket.DeleteLifecycleConfiguration((ILoadContext)null);
			}
			else
			{
				m_bucket.SetLifecycleConfiguration(m_lifecycleConfiguration, (ILoadContext)null);
			}

			if (backgroundSaveConfiguration.CancellationPending)
				e.Cancel = true;
		}

		/// <summary>
		/// On error the overlay is removed and OK re-enabled with m_closeDialog cleared, so the
		/// user can retry; a later close will then prompt again because m_needSave is still set.
		/// </summary>
		private void backgroundSaveConfiguration_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (!this.Visible)
				return;

			if (e.Cancelled)
			{
				m_closeDialog = false;
				return;
			}

			if (e.Error != null)
			{
				ErrorLogger.WriteError("SaveLifecycleConfiguration", e.Error);
				MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				btnOK.Enabled = true;
				blockControl.Visible = false;
				blockControl.SendToBack();
				m_closeDialog = false;
				return;
			}

			btnOK.Enabled = true;
			blockControl.Visible = false;
			blockControl.SendToBack();

			if (m_closeDialog)
				Close();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// 1000 is the same limit the note text reports against the current rule count.
			if (m_lifecycleConfiguration.Rules.Count >= 1000)
			{
				MessageBox.Show(this, Properties.Resources.strYouCannotAddMoreThan1000LifecycleRules, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			ObjectExpirationRule dlg = new ObjectExpirationRule();
			dlg.Bucket = m_bucket;
			LifecycleRule rule;
			using (dlg)
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				rule = dlg.Rule;
			}

			m_lifecycleConfiguration.Rules.Add(rule);

			listView.ItemChecked -= new ItemCheckedEventHandler(listView_ItemChecked);
			listView.Items.Add(GetExpirationRuleItem(rule));
			listView.ItemChecked += new ItemCheckedEventHandler(listView_ItemChecked);

			m_needSave = true;
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			if (listView.SelectedItems.Count == 0)
				return;

			EditRule(listView.SelectedItems[0]);
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			if (listView.SelectedItems.Count == 0)
				return;

			if (MessageBox.Show(this, Properties.Resources.strDeleteSelectedObjectExpirationRules, Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
				return;

			// Always removes the first selected row, because each removal shrinks SelectedItems;
			// the matching rule leaves the configuration too. A row without a rule stops the loop,
			// and in that case m_needSave is not set.
			while (listView.SelectedItems.Count > 0)
			{
				LifecycleRule rule = listView.SelectedItems[0].Tag as LifecycleRule;

				if (rule == null)
					return;

				listView.Items.Remove(listView.SelectedItems[0]);
				m_lifecycleConfiguration.Rules.Remove(rule);
			}
			m_needSave = true;
		}

		/// <summary>
		/// DialogResult is reset to None so the form closes only through the save path.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			m_closeDialog = true;
			SavePolicy();
			DialogResult = DialogResult.None;
		}

		private void listView_DoubleClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// KeyPreview lets the form see Ctrl+A first, even when the list has focus, and it selects
		/// every row.
		/// </summary>
		private void ObjectExpiration_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
			{
				foreach (ListViewItem item in listView.Items)
				{
					item.Selected = true;
				}
			}
		}

   
	}
}
