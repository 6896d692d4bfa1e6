using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// Diagnostic page: how much is logged and where; stored in the LoggingOptions section and
	/// applied to the log when the settings are saved.
	/// </summary>
	public class DiagnosticOptions : BaseOptions
	{
		private Label _lblLevel;
		private ComboBox _cmbLevel;
		private Label _lblLogPath;
		private TextBox _txtLogPath;
		private Label _lblEventListSize;
		private NumericUpDown _numEventListSize;
		private Label _lblRollBackups;
		private NumericUpDown _numRollBackups;

		public DiagnosticOptions()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Diagnostics on logs everything (Debug); off returns to the Normal level.
		/// </summary>
		public void SetDiagnosticsEnabled(bool enabled)
		{
			_cmbLevel.SelectedItem = enabled ? LoggingLevel.Debug : LoggingLevel.Normal;
		}

		public override void PreInit()
		{
			var options = OptionsFactory.Factory.Serializer.LoggingOptions;
			_cmbLevel.SelectedItem = options.LoggingLevel;
			_txtLogPath.Text = string.IsNullOrEmpty(options.LogPath) ? Console.Options.LoggingOptions.DefaultLogPath : options.LogPath;
			_numEventListSize.Value = Math.Max(_numEventListSize.Minimum, Math.Min(_numEventListSize.Maximum, options.EvenListSize));
			_numRollBackups.Value = Math.Max(_numRollBackups.Minimum, Math.Min(_numRollBackups.Maximum, options.MaxSizeRollBackups));
		}

		public override bool Apply()
		{
			var options = OptionsFactory.Factory.Serializer.LoggingOptions;
			options.LoggingLevel = (LoggingLevel)_cmbLevel.SelectedItem;
			options.LogPath = _txtLogPath.Text.Trim();
			options.EvenListSize = (int)_numEventListSize.Value;
			options.MaxSizeRollBackups = (int)_numRollBackups.Value;
			return true;
		}

		private void InitializeComponent()
		{
			_lblLevel = new Label();
			_cmbLevel = new ComboBox();
			_lblLogPath = new Label();
			_txtLogPath = new TextBox();
			_lblEventListSize = new Label();
			_numEventListSize = new NumericUpDown();
			_lblRollBackups = new Label();
			_numRollBackups = new NumericUpDown();
			SuspendLayout();
			titleLabel.Text = "Diagnostics";
			_lblLevel.Location = new Point(16, 60);
			_lblLevel.Size = new Size(140, 20);
			_lblLevel.Text = "Logging level:";
			_cmbLevel.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbLevel.Items.AddRange(new object[] { LoggingLevel.Low, LoggingLevel.Normal, LoggingLevel.Debug });
			_cmbLevel.Location = new Point(160, 57);
			_cmbLevel.Size = new Size(150, 21);
			_cmbLevel.Name = "_cmbLevel";
			_lblLogPath.Location = new Point(16, 90);
			_lblLogPath.Size = new Size(140, 20);
			_lblLogPath.Text = "Log file:";
			_txtLogPath.Location = new Point(160, 88);
			_txtLogPath.Size = new Size(260, 20);
			_txtLogPath.Name = "_txtLogPath";
			_lblEventListSize.Location = new Point(16, 120);
			_lblEventListSize.Size = new Size(140, 20);
			_lblEventListSize.Text = "Events kept in memory:";
			_numEventListSize.Location = new Point(160, 118);
			_numEventListSize.Size = new Size(80, 20);
			_numEventListSize.Minimum = 0;
			_numEventListSize.Maximum = 100000;
			_numEventListSize.Name = "_numEventListSize";
			_lblRollBackups.Location = new Point(16, 150);
			_lblRollBackups.Size = new Size(140, 20);
			_lblRollBackups.Text = "Old log files kept:";
			_numRollBackups.Location = new Point(160, 148);
			_numRollBackups.Size = new Size(80, 20);
			_numRollBackups.Minimum = 0;
			_numRollBackups.Maximum = 100;
			_numRollBackups.Name = "_numRollBackups";
			Controls.AddRange(new Control[] { _lblLevel, _cmbLevel, _lblLogPath, _txtLogPath, _lblEventListSize, _numEventListSize, _lblRollBackups, _numRollBackups });
			Name = "DiagnosticOptions";
			Size = new Size(440, 280);
			ResumeLayout(false);
		}
	}
}
