using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Client.IO;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// The compare tab: the two panes' folders side by side by name, with each side's size and
	/// date and how they differ; subfolders are listed by name.
	/// </summary>
	public class CompareArea : UserControl
	{
		private readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

		public CompareArea(Bucket left, Bucket right)
		{
			foreach (string column in new[] { Properties.Resources.strName, "Left size", "Left date", "Right size", "Right date", "State" })
				listView.Columns.Add(column, 110);
			Controls.Add(listView);

			var upper = new FolderItem(left.Name, true);
			var rows = new List<object> { upper };
			var leftFiles = new Dictionary<string, StorageItem>();
			var rightFiles = new Dictionary<string, StorageItem>();
			var folders = new SortedSet<string>();
			Split(left.GetItems(), leftFiles, folders);
			Split(right.GetItems(), rightFiles, folders);
			foreach (string name in folders)
				rows.Add(new FolderItem(name, false));
			foreach (KeyValuePair<string, StorageItem> file in leftFiles)
			{
				StorageItem other;
				rightFiles.TryGetValue(file.Key, out other);
				rows.Add(new FileItem(upper, file.Value, other));
			}
			foreach (KeyValuePair<string, StorageItem> file in rightFiles)
			{
				if (!leftFiles.ContainsKey(file.Key))
					rows.Add(new FileItem(upper, null, file.Value));
			}
			rows.Sort(new FileSortComparer().Compare);
			foreach (object row in rows)
				listView.Items.Add(CreateRow(row));
		}

		public ListView.ListViewItemCollection Rows
		{
			get { return listView.Items; }
		}

		private static void Split(List<StorageItem> items, Dictionary<string, StorageItem> files, SortedSet<string> folders)
		{
			foreach (StorageItem item in items)
			{
				if (item.ItemType == ObjectType.File)
					files[item.Name] = item;
				else
					folders.Add(item.Name);
			}
		}

		private static ListViewItem CreateRow(object row)
		{
			var file = row as FileItem;
			if (file == null)
				return new ListViewItem(row.ToString()) { Tag = row };
			return new ListViewItem(new[] { file.ToString(), Size(file.Source), Date(file.Source), Size(file.Target), Date(file.Target), file.State.ToString() }) { Tag = row };
		}

		private static string Size(TimestampedItem side)
		{
			return side.Exists ? ArrayUtils.FormatBytesToString(side.Item.Size, 3, 1) : string.Empty;
		}

		private static string Date(TimestampedItem side)
		{
			return side.Exists ? side.Date.ToLocalTime().ToString() : string.Empty;
		}
	}
}
