using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// The customs fields of a job's manifest, for a device that crosses a border: what the data
	/// is, its encryption and export licence, and the device's description, value, country of
	/// origin and type of export. Read-only when the job can no longer change them.
	/// </summary>
	public class USCustomsManifestFields : Form
	{
		private readonly TextBox m_dataDescription = new TextBox();
		private readonly CheckBox m_encryptedData = new CheckBox();
		private readonly TextBox m_encryptionClassification = new TextBox();
		private readonly TextBox m_exportCertifierName = new TextBox();
		private readonly CheckBox m_requiresExportLicense = new CheckBox();
		private readonly NumericUpDown m_deviceValue = new NumericUpDown { Maximum = 1000000000, DecimalPlaces = 2 };
		private readonly TextBox m_countryOfOrigin = new TextBox { MaxLength = 2 };
		private readonly TextBox m_deviceDescription = new TextBox();
		private readonly ComboBox m_typeOfExport = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

		public USCustomsManifestFields()
		{
			Text = TorbeRo.Explorer.Console.Options.OptionsFactory.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(480, 330);
			m_typeOfExport.Items.AddRange(new object[] { TypeOfExport.Return, TypeOfExport.Permanent, TypeOfExport.Temporary });
			m_typeOfExport.SelectedIndex = 0;
			int y = 12;
			foreach (var field in new object[][]
			{
				new object[] { "dataDescription", m_dataDescription }, new object[] { "encryptedData", m_encryptedData },
				new object[] { "encryptionClassification", m_encryptionClassification }, new object[] { "exportCertifierName", m_exportCertifierName },
				new object[] { "requiresExportLicense", m_requiresExportLicense }, new object[] { "deviceValue", m_deviceValue },
				new object[] { "deviceCountryOfOrigin", m_countryOfOrigin }, new object[] { "deviceDescription", m_deviceDescription },
				new object[] { "typeOfExport", m_typeOfExport }
			})
			{
				var control = (Control)field[1];
				control.Name = (string)field[0];
				control.Bounds = new Rectangle(200, y, 268, 20);
				Controls.Add(new Label { Text = (string)field[0], Bounds = new Rectangle(12, y + 3, 184, 20) });
				Controls.Add(control);
				y += 30;
			}
			var ok = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(286, 296, 88, 25) };
			var cancel = new Button { Name = "cancelButton", Text = Resources.strCancel, DialogResult = DialogResult.Cancel, Bounds = new Rectangle(380, 296, 88, 25) };
			Controls.AddRange(new Control[] { ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// Read-only: the fields show but do not change.
		/// </summary>
		public void SetReadOnly(bool readOnly)
		{
			foreach (Control control in Controls)
			{
				if (!(control is Label) && !(control is Button))
					control.Enabled = !readOnly;
			}
		}

		public void SetDataDescription(string dataDescription) { m_dataDescription.Text = dataDescription; }
		public string GetDataDescription() { return m_dataDescription.Text; }

		public void SetEncryptionClassification(string encryptionClassification) { m_encryptionClassification.Text = encryptionClassification; }
		public string GetEncryptionClassification() { return m_encryptionClassification.Text; }

		public void SetEncryptedData(bool encryptedData) { m_encryptedData.Checked = encryptedData; }
		public bool GetEncryptedData() { return m_encryptedData.Checked; }

		public void SetExportCertifierName(string exportCertifierName) { m_exportCertifierName.Text = exportCertifierName; }
		public string GetExportCertifierName() { return m_exportCertifierName.Text; }

		public void SetDeviceDescription(string deviceDescription) { m_deviceDescription.Text = deviceDescription; }
		public string GetDeviceDescription() { return m_deviceDescription.Text; }

		public void SetDeviceValue(decimal deviceValue) { m_deviceValue.Value = Math.Max(m_deviceValue.Minimum, Math.Min(m_deviceValue.Maximum, deviceValue)); }
		public decimal GetDeviceValue() { return m_deviceValue.Value; }

		public void SetTypeOfExport(TypeOfExport type) { m_typeOfExport.SelectedItem = type; }
		public TypeOfExport GetTypeOfExport() { return (TypeOfExport)m_typeOfExport.SelectedItem; }

		public void SetRequiresExportLicense(bool requiresExportLicense) { m_requiresExportLicense.Checked = requiresExportLicense; }
		public bool GetRequiresExportLicense() { return m_requiresExportLicense.Checked; }

		public void SetCountryOfOrigin(RegionInfo country) { m_countryOfOrigin.Text = country == null ? string.Empty : country.TwoLetterISORegionName; }

		/// <summary>
		/// The country of origin by its two-letter code; null when none or not a country.
		/// </summary>
		public RegionInfo GetCountryOfOrigin()
		{
			try
			{
				return m_countryOfOrigin.Text.Length == 2 ? new RegionInfo(m_countryOfOrigin.Text) : null;
			}
			catch (ArgumentException)
			{
				return null;
			}
		}
	}
}
