using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Command;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Controls.TabControl;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// The tabs over the two panes. Each tab keeps the account and folder of both sides; the
	/// selected one shows them live in the panes, or its own view (home page, report). The panes'
	/// requests run through the command factory, the dispatcher and the progress window.
	/// </summary>
	public partial class CommanderControl : UserControl
	{
		private readonly AdvancedTabControl tabControl;
		private readonly SplitContainer panes = new SplitContainer();
		private readonly Panel viewHost = new Panel();
		private readonly PluginArea leftArea = new PluginArea();
		private readonly PluginArea rightArea = new PluginArea();
		private PluginArea m_activeArea;
		private readonly List<LogFileRoller> m_editedCopies = new List<LogFileRoller>();

		public CommanderControl()
		{
			panes.Dock = DockStyle.Fill;
			panes.Panel1.Controls.Add(leftArea);
			panes.Panel2.Controls.Add(rightArea);
			leftArea.Dock = DockStyle.Fill;
			rightArea.Dock = DockStyle.Fill;
			viewHost.Dock = DockStyle.Fill;
			viewHost.Visible = false;
			m_activeArea = leftArea;
			foreach (PluginArea area in new[] { leftArea, rightArea })
			{
				PluginArea pane = area;
				pane.CommandRequested += OnCommandRequested;
				pane.Enter += (sender, e) => m_activeArea = pane;
				pane.LoadAccounts();
				pane.ListMenu.Items.AddRange(PaneMenu(pane));
				pane.ListMenu.Items.AddRange(ObjectMenu(pane));
			}
			tabControl = new AdvancedTabControl { Dock = DockStyle.Top, Height = 38 };
			Controls.Add(panes);
			Controls.Add(viewHost);
			Controls.Add(tabControl);
		}

		public AdvancedTabControl Tabs
		{
			get { return tabControl; }
		}

		public PluginArea LeftArea
		{
			get { return leftArea; }
		}

		public PluginArea RightArea
		{
			get { return rightArea; }
		}

		/// <summary>
		/// The pane the user worked in last; commands go from it to the other one.
		/// </summary>
		public PluginArea ActiveArea
		{
			get { return m_activeArea; }
			set { m_activeArea = value; }
		}

		public PluginArea OtherArea
		{
			get { return m_activeArea == leftArea ? rightArea : leftArea; }
		}

		/// <summary>
		/// What the panes show now.
		/// </summary>
		public TabPair GetTabPair()
		{
			return new TabPair
			{
				FirstCallback = leftArea.Account,
				FirstTarget = leftArea.CurrentFolder,
				FirstText = new PathWrapper(leftArea.PathText),
				SecondCallback = rightArea.Account,
				SecondTarget = rightArea.CurrentFolder,
				SecondText = new PathWrapper(rightArea.PathText)
			};
		}

		/// <summary>
		/// Shows the panes at the pair's accounts and folders.
		/// </summary>
		public void ShowTabPair(TabPair pair)
		{
			viewHost.Visible = false;
			panes.Visible = true;
			if (pair.FirstCallback != null)
				leftArea.Open(pair.FirstCallback, pair.FirstTarget, pair.GetFirstText());
			if (pair.SecondCallback != null)
				rightArea.Open(pair.SecondCallback, pair.SecondTarget, pair.GetSecondText());
		}

		/// <summary>
		/// Shows a tab's own view in place of the panes.
		/// </summary>
		public void ShowView(Control view)
		{
			viewHost.Controls.Clear();
			view.Dock = DockStyle.Fill;
			viewHost.Controls.Add(view);
			panes.Visible = false;
			viewHost.Visible = true;
		}

		/// <summary>
		/// Called when the right pane shows another account or folder.
		/// </summary>
		public void AddRightLocationChanged(TabEventHandler handler)
		{
			rightArea.LocationChanged += handler;
		}

		/// <summary>
		/// Called when the left pane shows another account or folder.
		/// </summary>
		public void AddLeftLocationChanged(TabEventHandler handler)
		{
			leftArea.LocationChanged += handler;
		}

		/// <summary>
		/// What a pane's list offers on its folder and selection: the report tabs.
		/// </summary>
		private ToolStripItem[] PaneMenu(PluginArea pane)
		{
			return new ToolStripItem[]
			{
				new CloudFront.DistributionMenu(pane, this),
				new ToolStripMenuItem(Properties.Resources.strCompareFolders, null, (s, e) => tabControl.AddCompareTab(new CompareArea(leftArea.CurrentFolder, rightArea.CurrentFolder))),
				new ToolStripMenuItem(Properties.Resources.strCapacityReport, null, (s, e) => tabControl.AddCapacityReportTab(new Capacity.CapacityReport(pane.CurrentFolder))),
				new ToolStripMenuItem(Properties.Resources.strSecurityAccessment, null, (s, e) => tabControl.AddSecurityAssessmentTab(new SecurityAccessment(pane.CurrentFolder))),
				new ToolStripMenuItem(Properties.Resources.strBucketPolicy, null, (s, e) => BucketPolicyClick(pane)),
				new ToolStripMenuItem(Properties.Resources.strProperties, Properties.Resources.properties, (s, e) => ShowProperties(pane)),
				new ToolStripMenuItem(Properties.Resources.strEditLocalCopy, null, (s, e) => EditLocalCopy(pane)),
				NewContainerInRegionItem(pane)
			};
		}

		/// <summary>
		/// On an OpenStack account's pane: makes a container in the region the user picks.
		/// </summary>
		private ToolStripMenuItem NewContainerInRegionItem(PluginArea pane)
		{
			var item = new ToolStripMenuItem(Properties.Resources.strCreateNewContainerInRegion, null, (s, e) =>
			{
				var account = (ContainerRegionProvider)pane.Account;
				using (var dialog = new NewOpenStackContainerInRegion(account))
				{
					if (dialog.ShowDialog(this) == DialogResult.OK && dialog.ContainerName.Length > 0)
					{
						account.CreateContainer(dialog.ContainerName, dialog.SelectedRegion);
						pane.RefreshFolder();
					}
				}
			});
			pane.ListMenu.Opening += (s, e) => item.Visible = pane.Account is ContainerRegionProvider;
			return item;
		}

		/// <summary>
		/// Downloads the selected file into a new temporary folder and opens it; each time the copy
		/// is saved, it is uploaded back to the pane's folder under its name.
		/// </summary>
		private void EditLocalCopy(PluginArea pane)
		{
			List<StorageItem> selected = pane.GetSelectedItems();
			if (selected.Count != 1 || selected[0].ItemType != ObjectType.File)
				return;
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, selected[0].Name);
			using (Stream remote = selected[0].GetFileStream(null))
			using (FileStream local = File.Create(path))
			{
				remote.CopyTo(local);
			}
			var copy = new IShellItem(PhysicalFileSettings.Default, null, path);
			var request = new CommandRequest(new List<StorageItem> { copy }, CommandType.Copy, new LocalFolder(PhysicalFileSettings.Default, null, folder), pane.CurrentFolder, null);
			m_editedCopies.Add(new LogFileRoller(request));
			try
			{
				BrowserLauncher.Open(path);
			}
			catch (Exception ex)
			{
				ErrorLogger.Error("No program opens " + path, ex);
			}
		}

		/// <summary>
		/// The properties of the pane's selection, or of its folder when nothing is selected.
		/// </summary>
		private void ShowProperties(PluginArea pane)
		{
			List<StorageItem> items = pane.GetSelectedItems();
			if (items.Count == 0)
				items.Add(pane.CurrentFolder);
			using (var dialog = (BaseS3Properties)BaseProperties.A(TransferOption.Default))
			{
				try
				{
					dialog.A(items);
					dialog.ApplyLoggingOptions(pane.CurrentFolder);
					dialog.SelectOptionsTab(TransferOption.Default);
					dialog.ShowDialog(this);
				}
				catch (System.Exception ex)
				{
					TorbeRo.Shared.Dialogs.ErrorForm.ShowError(this, ex.Message, ex);
				}
			}
		}

		/// <summary>
		/// Edits the policy of the selected bucket, or of the bucket the pane shows; deletes it when
		/// the editor says so.
		/// </summary>
		private void BucketPolicyClick(PluginArea pane)
		{
			var session = pane.Account as CloudSession;
			List<StorageItem> selected = pane.GetSelectedItems();
			var folder = (selected.Count == 1 ? selected[0] : pane.CurrentFolder) as S3Folder;
			if (session == null || folder == null || string.IsNullOrEmpty(folder.BucketName))
				return;
			var source = new PolicyEditor.BucketPolicySource(session, folder.BucketName);
			using (var dialog = new PolicyEditor.EditPolicyDialog())
			{
				dialog.PolicySource = source;
				dialog.ShowDialog(this);
				if (dialog.Deleted)
				{
					try
					{
						source.Delete();
					}
					catch (System.Exception ex)
					{
						TorbeRo.Shared.Dialogs.ErrorForm.ShowError(this, ex.Message, ex);
					}
				}
			}
		}

		/// <summary>
		/// Sends the active pane's selection to the other pane's folder, or acts on it in place.
		/// </summary>
		public void RequestCommand(CommandType type, object argument)
		{
			Bucket destination = type == CommandType.CreateFolder ? m_activeArea.CurrentFolder : OtherArea.CurrentFolder;
			m_activeArea.RequestCommand(type, destination, argument);
		}

		private void OnCommandRequested(object sender, CommandRequest request)
		{
			CommandHandler handler = OptionsFactory.Factory.GetCommandFactory(request.GetCommandType(), request.GetSourceFolder(), request.GetDestination());
			RunQueue(CommandDispatcher.GetInstance().Enqueue(handler, request, true));
		}

		/// <summary>
		/// Runs a queue in the progress window, which asks first; the queue is done with whatever
		/// the answer, and the panes show the result.
		/// </summary>
		public DialogResult RunQueue(AclOptions2 queue)
		{
			List<ICloudCommand> commands = queue.GetCommands();
			long total = 0;
			foreach (ICloudCommand command in commands)
			{
				if (command.Source != null && command.Source.ItemType == ObjectType.File)
					total += command.Source.Size;
			}
			DialogResult result;
			using (var progress = new ProgressForm())
			{
				progress.SetTotalBytes(total);
				progress.SetShowSizes(total > 0);
				progress.SetTransferItems(commands);
				progress.SetIsPrepared(true);
				result = progress.ShowDialog(FindForm());
			}
			CommandDispatcher.GetInstance().Remove(queue);
			leftArea.RefreshFolder();
			rightArea.RefreshFolder();
			return result;
		}
	}
}
