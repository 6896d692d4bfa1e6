using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// A dialog of option pages on tabs. Each page shows the stored values when the dialog loads;
	/// OK applies every page that is changed, and closes only when all succeed.
	/// </summary>
	public class BaseTabForm : BaseDialog
	{
		protected Panel pagesPanel;
		protected TabControl tabControlPages;
		protected TabPage tabPageGeneral;

		public BaseTabForm()
		{
			pagesPanel = new Panel();
			tabControlPages = new TabControl();
			tabPageGeneral = new TabPage();
			pagesPanel.SuspendLayout();
			tabControlPages.SuspendLayout();
			tabPageGeneral.Name = "tabPageGeneral";
			tabPageGeneral.Text = "General";
			tabPageGeneral.UseVisualStyleBackColor = true;
			tabControlPages.Controls.Add(tabPageGeneral);
			tabControlPages.Dock = DockStyle.Fill;
			tabControlPages.Name = "tabControlPages";
			pagesPanel.Controls.Add(tabControlPages);
			pagesPanel.Dock = DockStyle.Fill;
			pagesPanel.Name = "pagesPanel";
			ButtonsPanel.Dock = DockStyle.Bottom;
			Controls.Add(pagesPanel);
			pagesPanel.BringToFront();
			tabControlPages.ResumeLayout(false);
			pagesPanel.ResumeLayout(false);

			btnOK.DialogResult = DialogResult.None;
			btnOK.Click += OnOkClick;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			foreach (BaseOptions page in GetPages())
			{
				page.PreInit();
			}
		}

		/// <summary>
		/// Applies the changed pages in tab order and stops at the first that refuses its values.
		/// </summary>
		protected virtual bool ApplyChanges()
		{
			foreach (BaseOptions page in GetPages())
			{
				if (page.IsChanged && !page.Apply())
				{
					return false;
				}
			}
			return true;
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			if (ApplyChanges())
			{
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// The option pages on the tabs the dialog still holds.
		/// </summary>
		private List<BaseOptions> GetPages()
		{
			var pages = new List<BaseOptions>();
			foreach (TabPage tabPage in tabControlPages.TabPages)
			{
				foreach (Control control in tabPage.Controls)
				{
					BaseOptions page = control as BaseOptions;
					if (page != null)
					{
						pages.Add(page);
					}
				}
			}
			return pages;
		}
	}
}
