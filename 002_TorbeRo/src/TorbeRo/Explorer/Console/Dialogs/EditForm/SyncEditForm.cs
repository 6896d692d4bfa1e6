using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
	/// <summary>
	/// A sync folder pair: its name, the local folder, the account and the bucket (and folder)
	/// its files go to.
	/// </summary>
	public class SyncEditForm : BaseEditForm
	{
		private readonly TextBox nameTextBox;
		private readonly TextBox localFolderTextBox;
		private readonly TextBox accountTextBox;
		private readonly TextBox remoteFolderTextBox;

		public SyncEditForm()
		{
			Text = Resources.strNewSyncFolder;
			nameTextBox = AddTextBox(Resources.strName);
			localFolderTextBox = AddTextBox(Resources.strLocalFolder);
			accountTextBox = AddTextBox(Resources.strAccount);
			remoteFolderTextBox = AddTextBox(Resources.strRemoteFolder);
			foreach (TextBox box in new[] { nameTextBox, localFolderTextBox, accountTextBox, remoteFolderTextBox })
				box.TextChanged += (sender, e) => CheckEnableOk();
			btnTest.Visible = false;
			FitToFields();
		}

		public override ISettings GetSettings()
		{
			return new SyncFolderSettings
			{
				Name = nameTextBox.Text.Trim(), LocalFolder = localFolderTextBox.Text.Trim(),
				AccountName = accountTextBox.Text.Trim(), RemoteFolder = remoteFolderTextBox.Text.Trim().Trim('/')
			};
		}

		public override void SetSettings(ISettings settings)
		{
			var pair = (SyncFolderSettings)settings ?? new SyncFolderSettings { Name = Resources.strNewSyncFolder };
			nameTextBox.Text = pair.Name;
			localFolderTextBox.Text = pair.LocalFolder;
			accountTextBox.Text = pair.AccountName;
			remoteFolderTextBox.Text = pair.RemoteFolder;
			EditMode = settings != null;
			CheckEnableOk();
		}

		private void CheckEnableOk()
		{
			OkButtonEnabled = nameTextBox.Text.Trim().Length > 0 && localFolderTextBox.Text.Trim().Length > 0
				&& accountTextBox.Text.Trim().Length > 0 && remoteFolderTextBox.Text.Trim().Length > 0;
		}
	}
}
