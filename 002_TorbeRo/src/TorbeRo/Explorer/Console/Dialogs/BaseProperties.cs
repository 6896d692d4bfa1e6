using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Controls.Options;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// A properties dialog of an item: pages on tabs that read their values in the background when
	/// it opens (one worker per page, cancelled if OK comes first); OK applies the changes.
	/// </summary>
	public class BaseProperties : BaseTabForm
	{
		protected TabControl tabOptions;
		protected TabPage tabBasic;
		protected Panel headerPanel;
		protected readonly Dictionary<IBackgroundPage, BackgroundWorker> _optionsJobs = new Dictionary<IBackgroundPage, BackgroundWorker>();

		public BaseProperties()
		{
			tabOptions = tabControlPages;
			tabBasic = tabPageGeneral;
			headerPanel = new Panel();
			headerPanel.Dock = DockStyle.Top;
			headerPanel.Height = 8;
			Controls.Add(headerPanel);
		}

		/// <summary>
		/// A new properties dialog with the tab the option names: a web distribution's (Merge,
		/// Rename, Ignore), else an item's.
		/// </summary>
		public static BaseProperties A(TransferOption option)
		{
			switch (option)
			{
				case TransferOption.Merge:
				case TransferOption.Rename:
				case TransferOption.Ignore:
					return new DistributionProperties();
				default:
					return new S3Properties();
			}
		}

		/// <summary>
		/// The item whose properties are shown.
		/// </summary>
		public virtual void LoadItem(Bucket item)
		{
		}

		/// <summary>
		/// Takes away a tab that has nothing to show once the pages have read their values.
		/// </summary>
		protected virtual void RemoveEmptyTab()
		{
		}

		/// <summary>
		/// Every page has read its values.
		/// </summary>
		protected virtual void OnCompleted()
		{
			RemoveEmptyTab();
		}

		/// <summary>
		/// Shows the tab a TransferOption names.
		/// </summary>
		public virtual void SelectOptionsTab(TransferOption tab)
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Reload();
		}

		/// <summary>
		/// Has every page read its values again.
		/// </summary>
		public void Reload()
		{
			var pages = new List<IBackgroundPage>();
			foreach (TabPage tab in tabOptions.TabPages)
			{
				if (tab.Controls.Count > 0 && tab.Controls[0] is IBackgroundPage)
					pages.Add((IBackgroundPage)tab.Controls[0]);
			}
			int running = pages.Count;
			foreach (IBackgroundPage page in pages)
			{
				page.Reload();
				var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
				worker.DoWork += page.WorkerDoWork;
				worker.RunWorkerCompleted += page.WorkerCompleted;
				worker.RunWorkerCompleted += delegate
				{
					if (--running == 0)
						OnCompleted();
				};
				_optionsJobs[page] = worker;
				worker.RunWorkerAsync();
			}
		}
	}
}
