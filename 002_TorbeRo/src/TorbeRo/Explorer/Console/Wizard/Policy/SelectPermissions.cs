using System;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Wizard.Base;

namespace TorbeRo.Explorer.Console.Wizard.Policy
{
	/// <summary>
	/// Which preset permissions the policy grants on the buckets (or a custom policy written on
	/// the preview step), and whether users get sign-in credentials.
	/// </summary>
	public class SelectPermissions : WizardStep
	{
		private readonly FlowLayoutPanel m_presets = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
		private readonly CheckBox m_createAccessKey = new CheckBox { Dock = DockStyle.Bottom, Text = string.Format(Resources.strCreateAccessKeyForUser, string.Empty).Trim() };
		private readonly CheckBox m_rotateKey = new CheckBox { Dock = DockStyle.Bottom, Text = string.Format(Resources.strRotateAccessKeyForUser, string.Empty).Trim(), Enabled = false };
		private Severity m_permissionType = Severity.Warning;

		public SelectPermissions()
		{
			Title = Resources.strPermissions;
			Description = Resources.strSelectPermissionsDescription;
			AddPreset(Resources.strReadOnlyAccess, Severity.Warning);
			AddPreset(Resources.strReadWriteAccess, Severity.Error);
			AddPreset(Resources.strFullControlOnBucket, Severity.Info);
			AddPreset(Resources.strFullControlOnS3, Severity.Debug);
			AddPreset(Resources.strUserMBS, Severity.Fatal);
			AddPreset(Resources.strUserDefined, Severity.Custom);
			((RadioButton)m_presets.Controls[0]).Checked = true;
			Controls.Add(m_presets);
			Controls.Add(m_rotateKey);
			Controls.Add(m_createAccessKey);
			m_createAccessKey.CheckedChanged += delegate { m_rotateKey.Enabled = m_createAccessKey.Checked; };
		}

		/// <summary>
		/// Raised when another preset is chosen.
		/// </summary>
		public event EventHandler OnChanged;

		public Severity PermisssionType
		{
			get { return m_permissionType; }
		}

		public bool CreateAccessKey
		{
			get { return m_createAccessKey.Checked; }
			set { m_createAccessKey.Checked = value; }
		}

		public bool RotateKey
		{
			get { return m_rotateKey.Enabled && m_rotateKey.Checked; }
		}

		private void AddPreset(string text, Severity type)
		{
			var preset = new RadioButton { Text = text, AutoSize = true };
			preset.CheckedChanged += delegate
			{
				if (!preset.Checked)
					return;
				m_permissionType = type;
				if (OnChanged != null)
					OnChanged(this, EventArgs.Empty);
			};
			m_presets.Controls.Add(preset);
		}
	}
}
