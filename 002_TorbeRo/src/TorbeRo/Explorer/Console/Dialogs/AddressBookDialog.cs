using System;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// The address book of the settings: the accounts the user named before (display name, e-mail,
	/// account or canonical id). An id typed below is added to it and saved.
	/// </summary>
	public class AddressBookDialog : TorbeRo.Shared.Dialogs.BaseDialog
	{
		protected Label label9 = new Label { Dock = DockStyle.Top, AutoSize = true };
		protected PictureBox pictureBox1 = new PictureBox { Dock = DockStyle.Left, Width = 40, Image = Resources.policy_32, SizeMode = PictureBoxSizeMode.CenterImage };
		protected ListView AddressBook = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
		private readonly TextBox m_newId = new TextBox { Dock = DockStyle.Fill };

		public AddressBookDialog()
		{
			AddressBook.Columns.Add(string.Empty, 160);
			AddressBook.Columns.Add(Resources.strAccountId, 260);
			foreach (AddressBookItem item in OptionsFactory.Factory.Serializer.AddressBook)
				AddressBook.Items.Add(MakeListItem(item));
			AddressBook.SelectedIndexChanged += HandleSelectionChanged;
			var addButton = new Button { Text = Resources.strAdd, Dock = DockStyle.Right };
			addButton.Click += AddClick;
			var entry = new Panel { Dock = DockStyle.Bottom, Height = 26 };
			entry.Controls.Add(m_newId);
			entry.Controls.Add(addButton);
			var content = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
			content.Controls.Add(AddressBook);
			content.Controls.Add(entry);
			content.Controls.Add(label9);
			content.Controls.Add(pictureBox1);
			ButtonsPanel.Dock = DockStyle.Bottom;
			Controls.Add(content);
			content.BringToFront();
			FormBorderStyle = FormBorderStyle.Sizable;
		}

		/// <summary>
		/// A row for an entry: its name (or e-mail) and its account or canonical id.
		/// </summary>
		public static ListViewItem MakeListItem(AddressBookItem item)
		{
			var row = new ListViewItem(new[] { item.DisplayName ?? item.Email ?? string.Empty, item.AccountID ?? item.CanonicalID ?? string.Empty });
			row.Tag = item;
			return row;
		}

		protected virtual void HandleSelectionChanged(object sender, EventArgs e)
		{
			label9.Text = AddressBook.SelectedItems.Count > 0 ? AddressBook.SelectedItems[0].SubItems[1].Text : string.Empty;
		}

		private void AddClick(object sender, EventArgs e)
		{
			string id = m_newId.Text.Trim();
			if (id.Length == 0)
				return;
			var item = new AddressBookItem { DisplayName = id };
			if (PrincipalFormat.IsCanonicalUser(id))
				item.CanonicalID = id;
			else
				item.AccountID = id;
			OptionsFactory.Factory.Serializer.AddressBook.Add(item);
			OptionsFactory.Factory.SaveSettings(true);
			AddressBook.Items.Add(MakeListItem(item)).Selected = true;
			m_newId.Clear();
		}
	}
}
