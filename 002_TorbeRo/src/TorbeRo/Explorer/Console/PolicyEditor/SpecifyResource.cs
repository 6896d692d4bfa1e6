using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.PolicyEditor
{
	/// <summary>
	/// Edits the resources of a statement: a list with a line to add one (starting with the search
	/// prefix) and a button to remove the selected one.
	/// </summary>
	public class SpecifyResource : TorbeRo.Shared.Dialogs.BaseDialog
	{
		protected readonly ListBox m_list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		protected readonly TextBox m_entry = new TextBox { Dock = DockStyle.Fill };
		protected readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, FlowDirection = FlowDirection.TopDown };

		public SpecifyResource()
		{
			var addButton = new Button { Text = Resources.strAdd };
			var removeButton = new Button { Text = Resources.strRemove };
			addButton.Click += delegate { AddItem(m_entry.Text); };
			removeButton.Click += delegate
			{
				if (m_list.SelectedIndex >= 0)
					m_list.Items.RemoveAt(m_list.SelectedIndex);
			};
			m_buttons.Controls.Add(addButton);
			m_buttons.Controls.Add(removeButton);
			var content = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
			content.Controls.Add(m_list);
			content.Controls.Add(m_buttons);
			content.Controls.Add(m_entry);
			m_entry.Dock = DockStyle.Top;
			ButtonsPanel.Dock = DockStyle.Bottom;
			Controls.Add(content);
			content.BringToFront();
			FormBorderStyle = FormBorderStyle.Sizable;
		}

		public string FormTitle
		{
			get { return Text; }
			set { Text = value; }
		}

		public string SearchPrefix
		{
			get { return m_entry.Text; }
			set { m_entry.Text = value; }
		}

		public List<string> Items
		{
			get
			{
				var items = new List<string>();
				foreach (object item in m_list.Items)
					items.Add((string)item);
				return items;
			}
			set
			{
				m_list.Items.Clear();
				foreach (string item in value)
					m_list.Items.Add(item);
			}
		}

		/// <summary>
		/// Adds a non-blank entry once.
		/// </summary>
		protected void AddItem(string item)
		{
			item = item.Trim();
			if (item.Length > 0 && !m_list.Items.Contains(item))
				m_list.Items.Add(item);
		}
	}

	/// <summary>
	/// Edits the principals of a statement; the address book (with the CloudFront origin access
	/// identities of the principal source) adds one.
	/// </summary>
	public class SpecifyPrincipal : SpecifyResource
	{
		public SpecifyPrincipal()
		{
			Text = Resources.strPrincipal;
			var addressBookButton = new Button { Text = Resources.strSelectPrincipal.Trim(), AutoSize = true };
			addressBookButton.Click += AddressBookClick;
			m_buttons.Controls.Add(addressBookButton);
		}

		public BucketItem2 PrincipalSource { get; set; }

		private void AddressBookClick(object sender, EventArgs e)
		{
			using (var dialog = new SelectPrincipal())
			{
				dialog.PrincipalSource = PrincipalSource;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					AddItem(dialog.SelectedAccountKey);
			}
		}
	}
}
