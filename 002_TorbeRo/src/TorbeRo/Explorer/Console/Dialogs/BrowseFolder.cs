using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// Picks a folder of a bucket from its tree; a folder's subfolders are listed when it opens.
	/// </summary>
	public class BrowseFolder : BaseDialog
	{
		private readonly TreeView folderTree = new TreeView { Name = "folderTree", Bounds = new Rectangle(12, 12, 384, 280), HideSelection = false };

		public BrowseFolder()
		{
			folderTree.BeforeExpand += (sender, e) => ListFolders(e.Node);
			Controls.Add(folderTree);
		}

		/// <summary>
		/// Shows the account's bucket with the folders on the way to path open.
		/// </summary>
		public void Init(CloudAccount account, Bucket bucket, string path)
		{
			Text = account.ToString();
			TreeNode node = AddFolder(folderTree.Nodes, bucket);
			foreach (string name in (path ?? string.Empty).Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				ListFolders(node);
				TreeNode child = null;
				foreach (TreeNode candidate in node.Nodes)
				{
					if (candidate.Text == name)
						child = candidate;
				}
				if (child == null)
					break;
				node.Expand();
				node = child;
			}
			folderTree.SelectedNode = node;
		}

		/// <summary>
		/// The folder chosen; the bucket when none is.
		/// </summary>
		public StorageItem Folder
		{
			get { return (StorageItem)(folderTree.SelectedNode ?? folderTree.Nodes[0]).Tag; }
		}

		private static TreeNode AddFolder(TreeNodeCollection nodes, Bucket folder)
		{
			TreeNode node = nodes.Add(folder.Name);
			node.Tag = folder;
			node.Nodes.Add(string.Empty);
			return node;
		}

		/// <summary>
		/// Lists a folder's subfolders the first time it opens, in place of the empty child that
		/// lets it be opened.
		/// </summary>
		private static void ListFolders(TreeNode node)
		{
			if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
				return;
			node.Nodes.Clear();
			List<StorageItem> items = ((Bucket)node.Tag).GetItems();
			foreach (StorageItem item in items)
			{
				var folder = item as Bucket;
				if (folder != null)
					AddFolder(node.Nodes, folder);
			}
		}
	}
}
