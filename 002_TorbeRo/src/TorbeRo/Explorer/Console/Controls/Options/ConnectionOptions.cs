using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// Connection page: checking transfers with MD5 and the size of the transfer buffer; stored in
	/// the GeneralOptions section.
	/// </summary>
	public class ConnectionOptions : BaseOptions
	{
		private CheckBox _chkUseMD5;
		private CheckBox _chkCustomBuffer;
		private NumericUpDown _numBufferSize;
		private Label _lblBufferUnit;

		public ConnectionOptions()
		{
			InitializeComponent();
		}

		public override void PreInit()
		{
			TorbeRo.Explorer.Console.Options.GeneralOptions options = OptionsFactory.Factory.Serializer.GeneralOptions;
			_chkUseMD5.Checked = options.UseMD5;
			_chkCustomBuffer.Checked = options.UseCustomTransferBufferSize;
			_numBufferSize.Value = Math.Max(_numBufferSize.Minimum, Math.Min(_numBufferSize.Maximum, options.CustomTransferBufferSize));
			_numBufferSize.Enabled = _chkCustomBuffer.Checked;
		}

		public override bool Apply()
		{
			TorbeRo.Explorer.Console.Options.GeneralOptions options = OptionsFactory.Factory.Serializer.GeneralOptions;
			options.UseMD5 = _chkUseMD5.Checked;
			options.UseCustomTransferBufferSize = _chkCustomBuffer.Checked;
			options.CustomTransferBufferSize = (int)_numBufferSize.Value;
			return true;
		}

		private void InitializeComponent()
		{
			_chkUseMD5 = new CheckBox();
			_chkCustomBuffer = new CheckBox();
			_numBufferSize = new NumericUpDown();
			_lblBufferUnit = new Label();
			SuspendLayout();
			titleLabel.Text = "Connection";
			_chkUseMD5.Location = new Point(16, 60);
			_chkUseMD5.Size = new Size(400, 20);
			_chkUseMD5.Text = "Check transferred files with MD5";
			_chkUseMD5.Name = "_chkUseMD5";
			_chkCustomBuffer.Location = new Point(16, 90);
			_chkCustomBuffer.Size = new Size(220, 20);
			_chkCustomBuffer.Text = "Use a transfer buffer of";
			_chkCustomBuffer.Name = "_chkCustomBuffer";
			_chkCustomBuffer.CheckedChanged += (sender, e) => _numBufferSize.Enabled = _chkCustomBuffer.Checked;
			_numBufferSize.Location = new Point(240, 89);
			_numBufferSize.Size = new Size(80, 20);
			_numBufferSize.Minimum = 1;
			_numBufferSize.Maximum = 65536;
			_numBufferSize.Name = "_numBufferSize";
			_lblBufferUnit.Location = new Point(324, 91);
			_lblBufferUnit.Size = new Size(40, 20);
			_lblBufferUnit.Text = "KB";
			Controls.AddRange(new Control[] { _chkUseMD5, _chkCustomBuffer, _numBufferSize, _lblBufferUnit });
			Name = "ConnectionOptions";
			Size = new Size(440, 280);
			ResumeLayout(false);
		}
	}
}
