using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Base.Data;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// The principals of the selected items' access lists, to pick the one whose rights are shown;
	/// a user can be added (by e-mail or canonical ID, through AddUser) and a principal removed.
	/// </summary>
	public class AclUsers : UserControl
	{
		private readonly ListBox m_principals = new ListBox { Name = "principals", Dock = DockStyle.Fill, IntegralHeight = false };
		private readonly Button m_add = new Button { Name = "addPrincipal", Text = Resources.strAdd, Dock = DockStyle.Bottom, Enabled = false };
		private readonly Button m_remove = new Button { Name = "removePrincipal", Text = Resources.strRemove, Dock = DockStyle.Bottom, Enabled = false };
		private AclPrincipalMap m_acl;

		public AclUsers()
		{
			Controls.Add(m_principals);
			Controls.Add(m_remove);
			Controls.Add(m_add);
			m_principals.SelectedIndexChanged += delegate { if (SelectionChanged != null && SelectedEntry != null) SelectionChanged(this, EventArgs.Empty); };
			m_add.Click += OnAdd;
			m_remove.Click += OnRemove;
		}

		/// <summary>
		/// A principal was added or removed.
		/// </summary>
		public event EventHandler IsEntryChangedHandler;

		public event EventHandler SelectionChanged;

		public PrincipalPermissions SelectedEntry
		{
			get { return m_principals.SelectedItem as PrincipalPermissions; }
		}

		/// <summary>
		/// The items whose access lists are read; the list shows nothing until SetApplyer.
		/// </summary>
		public void SetEntries(List<StorageItem> entries)
		{
			m_principals.Items.Clear();
			m_acl = null;
		}

		/// <summary>
		/// What the page read: its access lists (an array whose second element is the merged
		/// AclPrincipalMap), or the exception that stopped the reading, whose message is shown.
		/// </summary>
		public void SetApplyer(object result)
		{
			m_principals.Items.Clear();
			var read = result as object[];
			m_acl = read == null ? null : (AclPrincipalMap)read[1];
			m_add.Enabled = m_remove.Enabled = m_acl != null;
			if (m_acl == null)
			{
				m_principals.Items.Add(((Exception)result).Message);
				return;
			}
			foreach (PrincipalPermissions principal in m_acl.GetList().Values)
				m_principals.Items.Add(principal);
			m_principals.SelectedIndex = 0;
		}

		/// <summary>
		/// The access list as changed, to write onto the items.
		/// </summary>
		public AclPrincipalMap GetAcl()
		{
			return m_acl;
		}

		/// <summary>
		/// Marks principals as added or removed (true), which tells the page, or the list as
		/// read (false).
		/// </summary>
		public void SetModified(bool modified)
		{
			if (modified && IsEntryChangedHandler != null)
				IsEntryChangedHandler(this, EventArgs.Empty);
		}

		/// <summary>
		/// False once the selected principal's rights are changed: the list shows it anew.
		/// </summary>
		public void SetDirty(bool dirty)
		{
			if (!dirty)
				m_principals.Refresh();
		}

		private void OnAdd(object sender, EventArgs e)
		{
			using (var dialog = new AddUser())
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				string name = dialog.GetRecipient();
				var principal = new PrincipalPermissions(new ACLPrincipal(name, name, dialog.IsGroup(), PrincipalType.Unknown));
				m_acl.Add(principal.Principal, principal);
				m_principals.SelectedIndex = m_principals.Items.Add(principal);
			}
			SetModified(true);
		}

		private void OnRemove(object sender, EventArgs e)
		{
			PrincipalPermissions principal = SelectedEntry;
			if (principal == null || principal.Principal.PrincipalType == PrincipalType.Owner)
				return;
			m_acl.Remove(principal.Name);
			m_principals.Items.Remove(principal);
			if (m_principals.Items.Count > 0)
				m_principals.SelectedIndex = 0;
			SetModified(true);
		}
	}
}
