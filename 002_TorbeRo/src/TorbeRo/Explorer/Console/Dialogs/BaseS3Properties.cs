using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Client.Command;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// The properties of the items selected in a pane. OK applies each changed page, and queues the
	/// commands of the pages that hand their changes on as a request; a page that refuses its
	/// values keeps the dialog open on its tab.
	/// </summary>
	public abstract class BaseS3Properties : BaseProperties
	{
		protected TabControl pages;
		protected TabPage generalTabPage;
		private List<StorageItem> m_items;

		protected BaseS3Properties()
		{
			pages = tabOptions;
			generalTabPage = tabBasic;
		}

		/// <summary>
		/// The items whose properties are shown.
		/// </summary>
		public List<StorageItem> SingleObjectProperties
		{
			get { return m_items; }
		}

		/// <summary>
		/// Shows the items' properties on the pages that apply to them.
		/// </summary>
		public void A(List<StorageItem> items)
		{
			m_items = items;
			LoadItems(items);
			UpdateTabVisibility();
		}

		/// <summary>
		/// The folder the items were selected in.
		/// </summary>
		public abstract void ApplyLoggingOptions(Bucket bucket);

		protected abstract void LoadItems(List<StorageItem> items);

		protected abstract void UpdateTabVisibility();

		protected override bool ApplyChanges()
		{
			var requests = new List<CommandRequest>();
			foreach (TabPage tab in pages.TabPages)
			{
				var page = tab.Controls.Count > 0 ? tab.Controls[0] as IBackgroundPage : null;
				if (page == null)
					continue;
				BackgroundWorker job;
				if (_optionsJobs.TryGetValue(page, out job) && job.IsBusy)
					job.CancelAsync();
				if (!page.IsChanged)
					continue;
				string message;
				if (!page.TryGetMessage(out message))
				{
					pages.SelectedTab = tab;
					MessageBox.Show(this, message, OptionsFactory.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				if (page.IsBusy())
				{
					requests.Add(page.CurrentWorker());
					page.Save();
				}
				else if (!page.Apply())
				{
					pages.SelectedTab = tab;
					return false;
				}
			}
			foreach (CommandRequest request in requests)
			{
				CommandDispatcher.GetInstance().Enqueue(OptionsFactory.Factory.GetCommandFactory(request.GetCommandType(), request.GetItems()[0], request.GetDestination()), request, false);
			}
			return true;
		}
	}
}
