using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.S3Client.Options;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// Glacier smart restore page: restore archives in batches that stay within a size per hour;
	/// stored in the GlacierOptions section.
	/// </summary>
	public class GlacierSmartRestoreOptions : BaseOptions
	{
		private CheckBox _chkSmartRestore;
		private Label _lblSizePerHour;
		private NumericUpDown _numSizePerHour;

		public GlacierSmartRestoreOptions()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Like the other pages the dialog adds itself, the page has nothing to load first and is
		/// always applied.
		/// </summary>
		public override bool IsInit
		{
			get { return true; }
		}

		public override bool IsChanged
		{
			get { return true; }
		}

		public override void PreInit()
		{
			_chkSmartRestore.Checked = GlacierOptions.Instance.UseSmartRestore;
			_numSizePerHour.Value = Math.Max(_numSizePerHour.Minimum, Math.Min(_numSizePerHour.Maximum, GlacierOptions.Instance.SmartRestoreSizePerHourMB));
			_numSizePerHour.Enabled = _chkSmartRestore.Checked;
		}

		public override bool Apply()
		{
			GlacierOptions.Instance.UseSmartRestore = _chkSmartRestore.Checked;
			GlacierOptions.Instance.SmartRestoreSizePerHourMB = (int)_numSizePerHour.Value;
			return true;
		}

		private void InitializeComponent()
		{
			_chkSmartRestore = new CheckBox();
			_lblSizePerHour = new Label();
			_numSizePerHour = new NumericUpDown();
			SuspendLayout();
			titleLabel.Text = "Glacier smart restore";
			_chkSmartRestore.Location = new Point(16, 60);
			_chkSmartRestore.Size = new Size(400, 20);
			_chkSmartRestore.Text = "Restore archives in batches";
			_chkSmartRestore.Name = "_chkSmartRestore";
			_chkSmartRestore.CheckedChanged += (sender, e) => _numSizePerHour.Enabled = _chkSmartRestore.Checked;
			_lblSizePerHour.Location = new Point(32, 90);
			_lblSizePerHour.Size = new Size(220, 20);
			_lblSizePerHour.Text = "Restore at most this many MB an hour:";
			_numSizePerHour.Location = new Point(256, 88);
			_numSizePerHour.Size = new Size(90, 20);
			_numSizePerHour.Minimum = 1;
			_numSizePerHour.Maximum = 1048576;
			_numSizePerHour.Name = "_numSizePerHour";
			Controls.AddRange(new Control[] { _chkSmartRestore, _lblSizePerHour, _numSizePerHour });
			Name = "GlacierSmartRestoreOptions";
			Size = new Size(440, 280);
			ResumeLayout(false);
		}
	}
}
