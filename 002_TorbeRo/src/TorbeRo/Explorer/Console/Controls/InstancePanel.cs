using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// A strip above a log view to pick the account whose log it reads: the accounts list, a check
	/// box to read with the log's own settings, and a line with a link. Subclasses say which
	/// accounts are listed and which is chosen; the list is filled when the strip is shown.
	/// </summary>
	public abstract class InstancePanel : UserControl
	{
		protected ImageComboBox cmbInstance;
		protected LinkLabel lblRegionLink;
		protected CheckBox chkLogsOwnSettings;
		protected CloudAccount m_selectedSettings;

		protected InstancePanel()
		{
			cmbInstance = new ImageComboBox();
			lblRegionLink = new LinkLabel();
			chkLogsOwnSettings = new CheckBox();
			cmbInstance.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbInstance.Location = new Point(4, 4);
			cmbInstance.Size = new Size(200, 21);
			chkLogsOwnSettings.Location = new Point(212, 4);
			chkLogsOwnSettings.AutoSize = true;
			lblRegionLink.Location = new Point(380, 6);
			lblRegionLink.ImageAlign = ContentAlignment.MiddleLeft;
			lblRegionLink.LinkClicked += lblRegionLink_LinkClicked;
			chkLogsOwnSettings.CheckedChanged += delegate(object sender, EventArgs e)
			{
				chkLogsOwnSettings_CheckedChanged(sender, chkLogsOwnSettings.Checked);
				SetSelectedInstance(chkLogsOwnSettings.Checked);
			};
			Controls.Add(cmbInstance);
			Controls.Add(chkLogsOwnSettings);
			Controls.Add(lblRegionLink);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			RefreshData();
			if (SelectedInstanceAvailable())
				FillSelectedItem();
			else if (cmbInstance.Items.Count > 0)
				SetSelectedInstance(chkLogsOwnSettings.Checked);
		}

		/// <summary>
		/// Fills the accounts list.
		/// </summary>
		protected abstract void RefreshData();

		protected abstract void lblRegionLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e);

		protected abstract void chkLogsOwnSettings_CheckedChanged(object sender, bool check);

		/// <summary>
		/// Selects the chosen account in the list.
		/// </summary>
		protected abstract void FillSelectedItem();

		protected abstract int GetSelectedCountIndex();

		/// <summary>
		/// True when an account is chosen already and in the list.
		/// </summary>
		protected abstract bool SelectedInstanceAvailable();

		/// <summary>
		/// Chooses an account when none is.
		/// </summary>
		protected abstract void SetSelectedInstance(bool isLogsOwnSettings);
	}
}
