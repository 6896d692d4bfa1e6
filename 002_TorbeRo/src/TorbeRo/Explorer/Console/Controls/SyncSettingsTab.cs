using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// The sync folder pairs: added, edited and removed as the accounts are, kept in the sync
	/// folders file.
	/// </summary>
	public class SyncSettingsTab : SettingsTab
	{
		public void AddItems(SettingsCollection items)
		{
			foreach (Settings settings in items)
				AddSettingsItem(settings);
		}

		protected override void EditSettings(ISettings settings, ListViewItem targetItem)
		{
			EditForm.SetSettings(settings);
			if (EditForm.ShowDialog(this) != DialogResult.OK)
				return;
			var edited = (Settings)EditForm.GetSettings();
			if (settings == null)
			{
				OptionsFactory.Factory.SyncFolders.SettingsCollection.Add(edited);
				AddSettingsItem(edited);
			}
			else
			{
				settings.PopulateFrom(edited);
				targetItem.Text = edited.Name;
			}
			OptionsFactory.Factory.SyncFolders.Save();
		}

		protected override void DeleteSettings(ISettings setting)
		{
			OptionsFactory.Factory.SyncFolders.SettingsCollection.Remove((Settings)setting);
			OptionsFactory.Factory.SyncFolders.Save();
		}
	}
}
