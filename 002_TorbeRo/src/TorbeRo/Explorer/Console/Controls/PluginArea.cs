using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Command;
using TorbeRo.Explorer.Console.Controls.Items;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// One pane of the main window: an account, the folder it shows with its path, and the folder's
	/// buckets, folders and files. Opening a folder and going up happen here; what changes storage
	/// is sent out as a CommandRequest.
	/// </summary>
	public class PluginArea : UserControl
	{
		public delegate void CommandRequestHandler(object sender, CommandRequest request);

		private const int ColumnCount = 5;

		private readonly ComboBox accountComboBox = new ComboBox();
		private readonly Button upButton = new Button();
		private readonly TextBox pathTextBox = new TextBox();
		private readonly SortableListView listView = new SortableListView();
		private readonly Label statusLabel = new Label();
		private readonly ImageList imageList = new ImageList();
		private readonly ContextMenuStrip listMenu = new ContextMenuStrip();

		private CloudAccount m_account;
		private Bucket m_folder;
		private bool m_selectingAccount;

		public event CommandRequestHandler CommandRequested;

		/// <summary>
		/// Raised when the pane shows another account or folder, with the account's name and type.
		/// </summary>
		public event TabEventHandler LocationChanged;

		public PluginArea()
		{
			accountComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			accountComboBox.Dock = DockStyle.Top;
			accountComboBox.SelectedIndexChanged += AccountSelected;
			upButton.Text = "..";
			upButton.Dock = DockStyle.Left;
			upButton.Width = 30;
			upButton.Click += (sender, e) => GoUp();
			pathTextBox.Dock = DockStyle.Fill;
			pathTextBox.KeyDown += PathKeyDown;
			var pathPanel = new Panel { Dock = DockStyle.Top, Height = pathTextBox.PreferredHeight };
			pathPanel.Controls.Add(pathTextBox);
			pathPanel.Controls.Add(upButton);

			for (int i = 0; i < 22; i++)
				imageList.Images.Add(new Bitmap(16, 16));
			listView.SmallImageList = imageList;
			listView.View = View.Details;
			listView.FullRowSelect = true;
			listView.HideSelection = false;
			listView.Dock = DockStyle.Fill;
			listView.Columns.Add(Resources.strName, 200);
			listView.Columns.Add("Size", 80, HorizontalAlignment.Right);
			listView.Columns.Add("Modified", 130);
			listView.Columns.Add("Type", 60);
			listView.Columns.Add(Resources.strDescription, 100);
			listView.ItemActivate += (sender, e) => OpenSelected();
			listView.KeyDown += ListKeyDown;
			listView.ContextMenuStrip = listMenu;

			statusLabel.Dock = DockStyle.Bottom;
			statusLabel.Height = 20;

			Controls.Add(listView);
			Controls.Add(statusLabel);
			Controls.Add(pathPanel);
			Controls.Add(accountComboBox);
			Size = new Size(400, 400);
		}

		/// <summary>
		/// The list's context menu.
		/// </summary>
		public ContextMenuStrip ListMenu
		{
			get { return listMenu; }
		}

		public CloudAccount Account
		{
			get { return m_account; }
		}

		/// <summary>
		/// The folder the pane shows.
		/// </summary>
		public Bucket CurrentFolder
		{
			get { return m_folder; }
		}

		public string PathText
		{
			get { return pathTextBox.Text; }
		}

		/// <summary>
		/// What the status line says: the item count, or why the folder could not be listed.
		/// </summary>
		public string StatusText
		{
			get { return statusLabel.Text; }
		}

		public ListView.ListViewItemCollection Rows
		{
			get { return listView.Items; }
		}

		/// <summary>
		/// Fills the account list from the settings, the local file system first.
		/// </summary>
		public void LoadAccounts()
		{
			m_selectingAccount = true;
			accountComboBox.Items.Clear();
			foreach (CloudAccount account in OptionsFactory.Factory.Instances)
			{
				accountComboBox.Items.Add(account);
				if (m_account != null && account.ToString() == m_account.ToString())
					accountComboBox.SelectedItem = account;
			}
			m_selectingAccount = false;
		}

		/// <summary>
		/// Shows the account at the folder of the path; its root when the path is empty or gone.
		/// </summary>
		public void Open(CloudAccount account, Bucket folder, string path)
		{
			m_account = account;
			m_selectingAccount = true;
			accountComboBox.SelectedItem = account;
			m_selectingAccount = false;
			try
			{
				if (folder == null && !string.IsNullOrEmpty(path))
					folder = account.FindItem(path) as Bucket;
				Open(folder ?? account.ConnectedBucket);
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		/// <summary>
		/// Lists the folder. A failure leaves the pane on the folder with the error in its status.
		/// </summary>
		public void Open(Bucket folder)
		{
			m_folder = folder;
			pathTextBox.Text = folder.Path;
			listView.BeginUpdate();
			listView.Items.Clear();
			try
			{
				List<StorageItem> items = folder.GetItems();
				foreach (StorageItem item in items)
					listView.Items.Add(BaseListViewItem.CreateItem(item, ColumnCount));
				statusLabel.Text = string.Format("{0} {1}", items.Count, Resources.strItems);
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
			finally
			{
				listView.EndUpdate();
			}
			if (LocationChanged != null)
				LocationChanged(this, new StatusEventArgs(m_account.ToString(), m_account.GetSettings().CloudType));
		}

		public void RefreshFolder()
		{
			if (m_folder != null)
				Open(m_folder);
		}

		/// <summary>
		/// Opens the folder above, found by the path: "bucket/a/b" goes to "bucket/a", a bucket or
		/// a drive to the account's root.
		/// </summary>
		public void GoUp()
		{
			if (m_folder == null || m_folder.ItemType == TorbeRo.Client.IO.ObjectType.Root)
				return;
			string path = m_folder.Path.TrimEnd('/', '\\');
			int cut = Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
			string parentPath = cut < 0 ? string.Empty : path.Substring(0, Math.Max(cut, 1));
			Open(m_account, null, parentPath);
		}

		public List<StorageItem> GetSelectedItems()
		{
			var selected = new List<StorageItem>();
			foreach (ListViewItem row in listView.SelectedItems)
				selected.Add((StorageItem)row.Tag);
			return selected;
		}

		/// <summary>
		/// Selects the rows of these names.
		/// </summary>
		public void Select(params string[] names)
		{
			foreach (ListViewItem row in listView.Items)
				row.Selected = Array.IndexOf(names, ((StorageItem)row.Tag).Name) >= 0;
		}

		/// <summary>
		/// Asks for a command on the selected items, into the destination folder.
		/// </summary>
		public void RequestCommand(CommandType type, Bucket destination, object argument)
		{
			if (CommandRequested != null)
				CommandRequested(this, new CommandRequest(GetSelectedItems(), type, m_folder, destination, argument));
		}

		private void ShowError(Exception ex)
		{
			ErrorLogger.Error("Failed to list " + (m_folder == null ? m_account.ToString() : m_folder.Path), ex);
			statusLabel.Text = ex.Message;
		}

		private void OpenSelected()
		{
			if (listView.SelectedItems.Count != 1)
				return;
			var folder = listView.SelectedItems[0].Tag as Bucket;
			if (folder != null)
				Open(folder);
		}

		private void AccountSelected(object sender, EventArgs e)
		{
			if (!m_selectingAccount && accountComboBox.SelectedItem != null)
				Open((CloudAccount)accountComboBox.SelectedItem, null, null);
		}

		private void PathKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter || m_account == null)
				return;
			Open(m_account, null, pathTextBox.Text);
			e.SuppressKeyPress = true;
		}

		private void ListKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Back)
				GoUp();
		}
	}
}
