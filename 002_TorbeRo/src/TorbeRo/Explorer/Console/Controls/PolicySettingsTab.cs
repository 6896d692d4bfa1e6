using System.Collections;
using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// The list of the policies the user keeps: add, edit and delete them through the edit form;
	/// each change is saved to the policies file.
	/// </summary>
	public class PolicySettingsTab : SettingsTab
	{
		private IList m_settings;

		public void LoadSettings(IList settings)
		{
			m_settings = settings;
			SettingsList.Items.Clear();
			foreach (PolicySettings policy in settings)
				AddSettingsItem(policy);
		}

		protected override void EditSettings(ISettings settings, ListViewItem targetItem)
		{
			EditForm.SetSettings(settings);
			if (EditForm.ShowDialog(this) != DialogResult.OK)
				return;
			var policy = (PolicySettings)EditForm.GetSettings();
			if (settings == null)
			{
				m_settings.Add(policy);
				AddSettingsItem(policy);
			}
			else
			{
				settings.PopulateFrom(policy);
				targetItem.Text = policy.Name;
			}
			OptionsFactory.Factory.Policies.Save();
		}

		protected override void DeleteSettings(ISettings setting)
		{
			m_settings.Remove(setting);
			OptionsFactory.Factory.Policies.Save();
		}

		/// <summary>
		/// Policies have no cloud type, so their rows have no image.
		/// </summary>
		protected override int GetImageIndex(ISettings settings)
		{
			return -1;
		}
	}
}
