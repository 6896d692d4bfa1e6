using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Capacity
{
	/// <summary>
	/// The capacity tab: walks a folder and everything below it in the background and lists, per
	/// folder, how many files it holds and their total size. Cancel() stops the walk.
	/// </summary>
	public class CapacityReport : UserControl
	{
		private readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
		private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

		public CapacityReport(Bucket folder)
		{
			listView.Columns.Add(Properties.Resources.strFolder, 300);
			listView.Columns.Add(Properties.Resources.strItems, 80, HorizontalAlignment.Right);
			listView.Columns.Add("Size", 100, HorizontalAlignment.Right);
			Controls.Add(listView);
			worker.DoWork += (sender, e) => Walk((Bucket)e.Argument);
			worker.ProgressChanged += (sender, e) => listView.Items.Add((ListViewItem)e.UserState);
			worker.RunWorkerAsync(folder);
		}

		public bool IsBusy
		{
			get { return worker.IsBusy; }
		}

		public ListView.ListViewItemCollection Rows
		{
			get { return listView.Items; }
		}

		/// <summary>
		/// Stops the walk after the folder being listed.
		/// </summary>
		public void Cancel()
		{
			worker.CancelAsync();
		}

		private void Walk(Bucket folder)
		{
			if (worker.CancellationPending)
				return;
			int files = 0;
			long size = 0;
			var folders = new List<Bucket>();
			foreach (StorageItem item in folder.GetItems())
			{
				var child = item as Bucket;
				if (child != null && item.ItemType != TorbeRo.Client.IO.ObjectType.File)
				{
					folders.Add(child);
					continue;
				}
				files++;
				size += item.Size;
			}
			worker.ReportProgress(0, new ListViewItem(new[] { folder.Path, files.ToString(), ArrayUtils.FormatBytesToString(size, 3, 1) }) { Tag = size });
			foreach (Bucket child in folders)
				Walk(child);
		}
	}
}
