using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Client.Command;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// The dialogs a pane opens on its selection, or on its folder when nothing is selected: the
	/// ACL editor, HTTP headers, web addresses, the versions pane, lifecycle rules and MIME types.
	/// </summary>
	public partial class CommanderControl
	{
		private ToolStripItem[] ObjectMenu(PluginArea pane)
		{
			return new ToolStripItem[]
			{
				new ToolStripMenuItem(Resources.strAclEditor, null, (s, e) => ShowObjectDialog(pane, ShowAcl)),
				new ToolStripMenuItem(Resources.strHttpHeaders, null, (s, e) => ShowObjectDialog(pane, ShowHttpHeaders)),
				new ToolStripMenuItem(Resources.strWebUrl, null, (s, e) => ShowObjectDialog(pane, ShowWebUrl)),
				new ToolStripMenuItem(Resources.strVersions, null, (s, e) => ShowObjectDialog(pane, ShowVersions)),
				new ToolStripMenuItem(Resources.strLifecycleRules, null, (s, e) => ShowObjectDialog(pane, ShowLifecycleRules)),
				new ToolStripMenuItem(Resources.strMimeTypes, null, (s, e) => ShowObjectDialog(pane, ShowMimeTypes))
			};
		}

		/// <summary>
		/// A dialog's failure is shown, as VersionArea shows it.
		/// </summary>
		private void ShowObjectDialog(PluginArea pane, Action<PluginArea, List<StorageItem>> show)
		{
			List<StorageItem> items = pane.GetSelectedItems();
			if (items.Count == 0 && pane.CurrentFolder != null)
				items.Add(pane.CurrentFolder);
			try
			{
				show(pane, items);
			}
			catch (Exception ex)
			{
				ErrorLogger.WriteError(ex.Message, ex);
				ErrorForm.ShowError(this, ex.Message, ex);
			}
		}

		private void ShowAcl(PluginArea pane, List<StorageItem> items)
		{
			using (var dialog = new AclHorisontal())
			{
				dialog.SetObjects(items);
				dialog.ShowDialog(FindForm());
			}
		}

		private void ShowHttpHeaders(PluginArea pane, List<StorageItem> items)
		{
			using (var dialog = new HttpHeaders(true))
			{
				dialog.SetSourceItems(items);
				if (DialogResult.OK == dialog.ShowDialog(FindForm()))
					OnCommandRequested(pane, new CommandRequest(items, CommandType.SetHttpHeaders, pane.CurrentFolder, null, new HttpHeaderData(dialog.GetHeaderSet())));
			}
		}

		private void ShowWebUrl(PluginArea pane, List<StorageItem> items)
		{
			using (var dialog = new GenerateWebUrl())
			{
				dialog.SelectedItems = items;
				dialog.ShowDialog(FindForm());
			}
		}

		/// <summary>
		/// The versions of the selected files in place of the pane's list, until it is closed; a
		/// version is copied to the other pane's folder.
		/// </summary>
		private void ShowVersions(PluginArea pane, List<StorageItem> items)
		{
			PluginArea other = pane == leftArea ? rightArea : leftArea;
			var versions = new VersionArea { Dock = DockStyle.Fill };
			versions.SetOwnerForm(FindForm() as ConsoleForm);
			versions.SetCopyAllowed(other.CurrentFolder != null);
			versions.AddCommandRequested((sender, request) =>
			{
				if (request.GetDestination() == null)
					request.SetDestination(other.CurrentFolder);
				OnCommandRequested(sender, request);
			});
			versions.AddClosed((sender, e) =>
			{
				pane.Controls.Remove(versions);
				versions.Dispose();
			});
			pane.Controls.Add(versions);
			versions.BringToFront();
			versions.LoadItems(items, pane.CurrentFolder);
		}

		/// <summary>
		/// The rules of the bucket of the selected item, or of the bucket the pane shows.
		/// </summary>
		private void ShowLifecycleRules(PluginArea pane, List<StorageItem> items)
		{
			string bucketName = items[0] is S3FileItem ? ((S3FileItem)items[0]).BucketName : items[0] is S3Folder ? ((S3Folder)items[0]).BucketName : string.Empty;
			var bucket = bucketName.Length == 0 ? null : pane.Account.FindItem(bucketName) as BucketItem2;
			if (bucket == null)
				return;
			using (var dialog = new ObjectExpiration())
			{
				dialog.S3Bucket = bucket;
				dialog.ShowDialog(FindForm());
			}
		}

		private void ShowMimeTypes(PluginArea pane, List<StorageItem> items)
		{
			using (var dialog = new MimeTypesWithSelect())
			{
				dialog.Load();
				dialog.ShowDialog(FindForm());
			}
		}
	}
}
