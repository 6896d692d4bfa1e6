using System;
using System.Linq;
using System.Windows.Forms;
using TorbeRo.Client.Options.UploadRules;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.UploadRules
{
	/// <summary>
	/// Which files an upload rule takes: all, only files of the listed types, or all but them
	/// (extensions separated by commas or spaces).
	/// </summary>
	public class SelectFileTypesDialog : BaseDialog
	{
		private readonly RadioButton m_all = new RadioButton { Text = Resources.strRuleAllFiles, Checked = true };
		private readonly RadioButton m_include = new RadioButton { Text = string.Format(Resources.strRuleFilesOfTypes, string.Empty) };
		private readonly RadioButton m_exclude = new RadioButton { Text = string.Format(Resources.strRuleFilesExceptTypes, string.Empty) };
		private readonly TextBox m_types = new TextBox { Enabled = false };

		public SelectFileTypesDialog()
		{
			Text = Options.OptionsFactory.ProductName;
			m_all.SetBounds(12, 12, 380, 20);
			m_include.SetBounds(12, 36, 380, 20);
			m_exclude.SetBounds(12, 60, 380, 20);
			m_types.SetBounds(30, 86, 362, 20);
			m_all.CheckedChanged += (sender, e) => m_types.Enabled = !m_all.Checked;
			Controls.AddRange(new Control[] { m_all, m_include, m_exclude, m_types });
		}

		public FileFilter FilterValue
		{
			get
			{
				return new FileFilter
				{
					FilterType = m_include.Checked ? FileSelection.IncludeTypes : m_exclude.Checked ? FileSelection.ExcludeTypes : FileSelection.All,
					Extensions = m_all.Checked ? new System.Collections.Generic.List<string>()
						: m_types.Text.Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.TrimStart('*', '.')).ToList()
				};
			}
			set
			{
				m_include.Checked = value.FilterType == FileSelection.IncludeTypes;
				m_exclude.Checked = value.FilterType == FileSelection.ExcludeTypes;
				m_all.Checked = value.FilterType == FileSelection.All;
				m_types.Text = string.Join(", ", value.Extensions);
			}
		}
	}
}
