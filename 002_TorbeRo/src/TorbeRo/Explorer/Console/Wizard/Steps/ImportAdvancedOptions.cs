using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Wizard.Base;

namespace TorbeRo.Explorer.Console.Wizard.Steps
{
	/// <summary>
	/// The device of an import job, as its manifest names it: its identifier, and whether it is
	/// erased after the import.
	/// </summary>
	public class ImportAdvancedOptions : WizardStep
	{
		private readonly TextBox m_deviceId;
		private readonly CheckBox m_erase;
		private ManifestSettings m_settings;

		public ImportAdvancedOptions()
		{
			m_deviceId = new TextBox { Name = "deviceIdTextBox", Bounds = new Rectangle(16, 40, 300, 20) };
			m_erase = new CheckBox { Name = "eraseDeviceCheckBox", Text = Resources.strEraseDevice, Bounds = new Rectangle(16, 72, 400, 20) };
			Controls.Add(new Label { Text = Resources.strDeviceId, Bounds = new Rectangle(16, 16, 300, 20) });
			Controls.AddRange(new Control[] { m_deviceId, m_erase });
			m_deviceId.TextChanged += OnChanged;
			m_erase.CheckedChanged += OnChanged;
		}

		public void Init(ManifestSettings settings)
		{
			m_settings = settings;
			LoadFromSettings();
		}

		public void LoadFromSettings()
		{
			m_deviceId.Text = m_settings.DeviceId;
			m_erase.Checked = m_settings.EraseDevice;
		}

		public override bool IsValid
		{
			get { return m_deviceId.Text.Trim().Length > 0; }
		}

		private void OnChanged(object sender, EventArgs e)
		{
			m_settings.DeviceId = m_deviceId.Text.Trim();
			m_settings.EraseDevice = m_erase.Checked;
			if (Sheet != null)
				Sheet.SetNextEnabled(IsValid);
			NotifyStepChanged();
		}
	}
}
