using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base.Options;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// Copy/move page: what to do with existing targets, how permissions are set, and when the
	/// queue reports finished commands; stored in the settings file's CopyMoveOptions section.
	/// </summary>
	public class CopyMoveOptions : BaseOptions
	{
		private Label _lblOverwrite;
		private ComboBox _cmbOverwrite;
		private Label _lblPermissions;
		private ComboBox _cmbPermissions;
		private CheckBox _chkDoNotChangePermissions;
		private CheckBox _chkCountThreshold;
		private NumericUpDown _numCountThreshold;
		private CheckBox _chkBytesThreshold;
		private NumericUpDown _numBytesThreshold;

		public CopyMoveOptions()
		{
			InitializeComponent();
		}

		public override void PreInit()
		{
			TorbeRo.Explorer.Console.Options.CopyMoveOptions options = OptionsFactory.Factory.Serializer.CopyMoveOptions;
			_cmbOverwrite.SelectedItem = options.OverwriteAction;
			_cmbPermissions.SelectedItem = options.PermissionsInheritance;
			_chkDoNotChangePermissions.Checked = options.DoNotChangePermissionsForExisting;
			_chkCountThreshold.Checked = options.AllowCountThreshold;
			_numCountThreshold.Value = Math.Max(_numCountThreshold.Minimum, Math.Min(_numCountThreshold.Maximum, options.CommandCompletedCountThreshold));
			_chkBytesThreshold.Checked = options.AllowBytesThreshold;
			_numBytesThreshold.Value = Math.Max(_numBytesThreshold.Minimum, Math.Min(_numBytesThreshold.Maximum, options.CommandCompletedMBytesThreshold));
		}

		public override bool Apply()
		{
			TorbeRo.Explorer.Console.Options.CopyMoveOptions options = OptionsFactory.Factory.Serializer.CopyMoveOptions;
			options.OverwriteAction = (OverwriteAction)_cmbOverwrite.SelectedItem;
			options.PermissionsInheritance = (PermissionsInheritance)_cmbPermissions.SelectedItem;
			options.DoNotChangePermissionsForExisting = _chkDoNotChangePermissions.Checked;
			options.AllowCountThreshold = _chkCountThreshold.Checked;
			options.CommandCompletedCountThreshold = (int)_numCountThreshold.Value;
			options.AllowBytesThreshold = _chkBytesThreshold.Checked;
			options.CommandCompletedMBytesThreshold = (int)_numBytesThreshold.Value;
			return true;
		}

		private void InitializeComponent()
		{
			_lblOverwrite = new Label();
			_cmbOverwrite = new ComboBox();
			_lblPermissions = new Label();
			_cmbPermissions = new ComboBox();
			_chkDoNotChangePermissions = new CheckBox();
			_chkCountThreshold = new CheckBox();
			_numCountThreshold = new NumericUpDown();
			_chkBytesThreshold = new CheckBox();
			_numBytesThreshold = new NumericUpDown();
			SuspendLayout();
			titleLabel.Text = "Copy and move";
			_lblOverwrite.Location = new Point(16, 60);
			_lblOverwrite.Size = new Size(200, 20);
			_lblOverwrite.Text = "When the target already exists:";
			_cmbOverwrite.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbOverwrite.Items.AddRange(new object[] { OverwriteAction.Ask, OverwriteAction.Overwrite, OverwriteAction.Skip });
			_cmbOverwrite.Location = new Point(220, 57);
			_cmbOverwrite.Size = new Size(190, 21);
			_cmbOverwrite.Name = "_cmbOverwrite";
			_lblPermissions.Location = new Point(16, 90);
			_lblPermissions.Size = new Size(200, 20);
			_lblPermissions.Text = "Permissions of copied items:";
			_cmbPermissions.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbPermissions.Items.AddRange(new object[] { PermissionsInheritance.Enable, PermissionsInheritance.MergeOldAndNewPermissions });
			_cmbPermissions.Location = new Point(220, 87);
			_cmbPermissions.Size = new Size(190, 21);
			_cmbPermissions.Name = "_cmbPermissions";
			_chkDoNotChangePermissions.Location = new Point(16, 118);
			_chkDoNotChangePermissions.Size = new Size(400, 20);
			_chkDoNotChangePermissions.Text = "Do not change permissions of existing items";
			_chkDoNotChangePermissions.Name = "_chkDoNotChangePermissions";
			_chkCountThreshold.Location = new Point(16, 150);
			_chkCountThreshold.Size = new Size(300, 20);
			_chkCountThreshold.Text = "Report finished commands after this many commands:";
			_chkCountThreshold.Name = "_chkCountThreshold";
			_numCountThreshold.Location = new Point(320, 150);
			_numCountThreshold.Size = new Size(90, 20);
			_numCountThreshold.Minimum = 1;
			_numCountThreshold.Maximum = 100000;
			_numCountThreshold.Name = "_numCountThreshold";
			_chkBytesThreshold.Location = new Point(16, 178);
			_chkBytesThreshold.Size = new Size(300, 20);
			_chkBytesThreshold.Text = "Report finished commands after this many MB:";
			_chkBytesThreshold.Name = "_chkBytesThreshold";
			_numBytesThreshold.Location = new Point(320, 178);
			_numBytesThreshold.Size = new Size(90, 20);
			_numBytesThreshold.Minimum = 1;
			_numBytesThreshold.Maximum = 100000;
			_numBytesThreshold.Name = "_numBytesThreshold";
			Controls.AddRange(new Control[] { _lblOverwrite, _cmbOverwrite, _lblPermissions, _cmbPermissions, _chkDoNotChangePermissions,
				_chkCountThreshold, _numCountThreshold, _chkBytesThreshold, _numBytesThreshold });
			Name = "CopyMoveOptions";
			Size = new Size(440, 280);
			ResumeLayout(false);
		}
	}
}
