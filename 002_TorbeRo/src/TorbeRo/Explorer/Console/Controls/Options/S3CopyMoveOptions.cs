using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// S3 copy/move page: sharing, headers and permissions on cloud copies, the fallback through
	/// this computer, and the size limit of single uploads; stored in the CopyMoveOptions section.
	/// </summary>
	public class S3CopyMoveOptions : BaseOptions
	{
		private CheckBox _chkForceSharing;
		private CheckBox _chkKeepHeaders;
		private CheckBox _chkKeepPermissions;
		private CheckBox _chkViaLocalPc;
		private Label _lblUploadLimit;
		private NumericUpDown _numUploadLimit;

		public S3CopyMoveOptions()
		{
			InitializeComponent();
		}

		public override void PreInit()
		{
			TorbeRo.Explorer.Console.Options.CopyMoveOptions options = OptionsFactory.Factory.Serializer.CopyMoveOptions;
			_chkForceSharing.Checked = options.ForceSharing;
			_chkKeepHeaders.Checked = options.KeepExistingHeaders;
			_chkKeepPermissions.Checked = options.KeepExistingPemissionsOnCloudCopy;
			_chkViaLocalPc.Checked = options.CopyMoveViaLocalPcOnAccessDenied;
			_numUploadLimit.Value = Math.Max(_numUploadLimit.Minimum, Math.Min(_numUploadLimit.Maximum, options.UploadLimitGb));
		}

		public override bool Apply()
		{
			TorbeRo.Explorer.Console.Options.CopyMoveOptions options = OptionsFactory.Factory.Serializer.CopyMoveOptions;
			options.ForceSharing = _chkForceSharing.Checked;
			options.KeepExistingHeaders = _chkKeepHeaders.Checked;
			options.KeepExistingPemissionsOnCloudCopy = _chkKeepPermissions.Checked;
			options.CopyMoveViaLocalPcOnAccessDenied = _chkViaLocalPc.Checked;
			options.UploadLimitGb = (int)_numUploadLimit.Value;
			return true;
		}

		private void InitializeComponent()
		{
			_chkForceSharing = new CheckBox();
			_chkKeepHeaders = new CheckBox();
			_chkKeepPermissions = new CheckBox();
			_chkViaLocalPc = new CheckBox();
			_lblUploadLimit = new Label();
			_numUploadLimit = new NumericUpDown();
			SuspendLayout();
			titleLabel.Text = "Amazon S3 copy and move";
			_chkForceSharing.Location = new Point(16, 60);
			_chkForceSharing.Size = new Size(400, 20);
			_chkForceSharing.Text = "Keep the sharing of copied objects";
			_chkForceSharing.Name = "_chkForceSharing";
			_chkKeepHeaders.Location = new Point(16, 86);
			_chkKeepHeaders.Size = new Size(400, 20);
			_chkKeepHeaders.Text = "Keep the HTTP headers of copied objects";
			_chkKeepHeaders.Name = "_chkKeepHeaders";
			_chkKeepPermissions.Location = new Point(16, 112);
			_chkKeepPermissions.Size = new Size(400, 20);
			_chkKeepPermissions.Text = "Keep the permissions of objects copied within the cloud";
			_chkKeepPermissions.Name = "_chkKeepPermissions";
			_chkViaLocalPc.Location = new Point(16, 138);
			_chkViaLocalPc.Size = new Size(400, 20);
			_chkViaLocalPc.Text = "Copy through this computer when the cloud copy is denied";
			_chkViaLocalPc.Name = "_chkViaLocalPc";
			_lblUploadLimit.Location = new Point(16, 172);
			_lblUploadLimit.Size = new Size(280, 20);
			_lblUploadLimit.Text = "Upload files larger than this in parts (GB):";
			_numUploadLimit.Location = new Point(300, 170);
			_numUploadLimit.Size = new Size(60, 20);
			_numUploadLimit.Minimum = 1;
			_numUploadLimit.Maximum = 5;
			_numUploadLimit.Name = "_numUploadLimit";
			Controls.AddRange(new Control[] { _chkForceSharing, _chkKeepHeaders, _chkKeepPermissions, _chkViaLocalPc, _lblUploadLimit, _numUploadLimit });
			Name = "S3CopyMoveOptions";
			Size = new Size(440, 280);
			ResumeLayout(false);
		}
	}
}
