using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Base.WebService;

namespace TorbeRo.Shared.Controls
{
	/// <summary>
	/// The accounts the stored-settings service keeps, each with a check box, the types the filter
	/// takes only; and a link to sign out of the service.
	/// </summary>
	public class StoredAccounts : UserControl
	{
		private readonly CheckedListBox m_accounts = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
		private readonly LinkLabel m_signOut = new LinkLabel { Dock = DockStyle.Bottom, Text = "Sign out" };
		private Func<CloudType, bool> m_filter = type => true;

		public event EventHandler Changed;

		public event EventHandler SignOutRequested;

		public StoredAccounts()
		{
			Controls.Add(m_accounts);
			Controls.Add(m_signOut);
			m_accounts.ItemCheck += (sender, e) => BeginInvoke(new MethodInvoker(OnChanged));
			m_signOut.LinkClicked += (sender, e) =>
			{
				if (SignOutRequested != null)
					SignOutRequested(this, EventArgs.Empty);
			};
		}

		public void ShowCloudTypeFilter(Func<CloudType, bool> filter)
		{
			m_filter = filter;
		}

		/// <summary>
		/// Empties the list while the accounts are read.
		/// </summary>
		public void BeforeFirstOpening()
		{
			m_accounts.Items.Clear();
		}

		public void SetSettings(StoredSettings[] settings)
		{
			m_accounts.Items.Clear();
			foreach (StoredSettings stored in settings.Where(s => m_filter(s.CloudType)))
				m_accounts.Items.Add(stored);
			OnChanged();
		}

		public bool IsOkEnabled()
		{
			return m_accounts.CheckedItems.Count > 0;
		}

		public List<StoredSettings> GetSelectedSettings()
		{
			return m_accounts.CheckedItems.Cast<StoredSettings>().ToList();
		}

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
}
