using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Wizard.Base;

namespace TorbeRo.Explorer.Console.Wizard.Steps
{
	/// <summary>
	/// The device of an export job, as its manifest names it: its identifier and the file system
	/// the data is written in.
	/// </summary>
	public class ExportAdvancedOptions : WizardStep
	{
		private readonly TextBox m_deviceId;
		private readonly ComboBox m_fileSystem;
		private ExportSettings m_settings;

		public ExportAdvancedOptions()
		{
			m_deviceId = new TextBox { Name = "deviceIdTextBox", Bounds = new Rectangle(16, 40, 300, 20) };
			m_fileSystem = new ComboBox { Name = "fileSystemComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(16, 96, 200, 20) };
			m_fileSystem.Items.AddRange(new object[] { "NTFS", "EXT4" });
			Controls.Add(new Label { Text = Resources.strDeviceId, Bounds = new Rectangle(16, 16, 300, 20) });
			Controls.Add(new Label { Text = Resources.strFileSystem, Bounds = new Rectangle(16, 72, 300, 20) });
			Controls.AddRange(new Control[] { m_deviceId, m_fileSystem });
			m_deviceId.TextChanged += OnChanged;
			m_fileSystem.SelectedIndexChanged += OnChanged;
		}

		public void Init(ExportSettings settings)
		{
			m_settings = settings;
			LoadFromSettings();
		}

		public void LoadFromSettings()
		{
			m_deviceId.Text = m_settings.DeviceId;
			m_fileSystem.SelectedItem = m_settings.FileSystem;
		}

		public override bool IsValid
		{
			get { return m_deviceId.Text.Trim().Length > 0 && m_fileSystem.SelectedItem != null; }
		}

		private void OnChanged(object sender, EventArgs e)
		{
			m_settings.DeviceId = m_deviceId.Text.Trim();
			if (m_fileSystem.SelectedItem != null)
				m_settings.FileSystem = (string)m_fileSystem.SelectedItem;
			if (Sheet != null)
				Sheet.SetNextEnabled(IsValid);
			NotifyStepChanged();
		}
	}
}
