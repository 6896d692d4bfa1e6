using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// The security assessment tab: whether each item of a folder is open to everyone or to any
	/// signed-in user, read from its access list in the background.
	/// </summary>
	public class SecurityAccessment : UserControl
	{
		private readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
		private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };

		public SecurityAccessment(Bucket folder)
		{
			listView.Columns.Add(Properties.Resources.strName, 250);
			listView.Columns.Add("Public", 60);
			listView.Columns.Add(Properties.Resources.strDescription, 300);
			Controls.Add(listView);
			worker.DoWork += (sender, e) =>
			{
				foreach (StorageItem item in (List<StorageItem>)e.Argument)
				{
					var state = new PublicAccessState(item);
					state.LoadPublicAccess();
					worker.ReportProgress(0, state);
				}
			};
			worker.ProgressChanged += (sender, e) =>
			{
				var state = (PublicAccessState)e.UserState;
				listView.Items.Add(new ListViewItem(new[] { state.GetItemName(), state.GetHasPublicRead() ? Properties.Resources.strYes : Properties.Resources.strNo, state.GetStatusText() }) { Tag = state });
			};
			worker.RunWorkerAsync(folder.GetItems());
		}

		public bool IsBusy
		{
			get { return worker.IsBusy; }
		}

		public ListView.ListViewItemCollection Rows
		{
			get { return listView.Items; }
		}
	}
}
