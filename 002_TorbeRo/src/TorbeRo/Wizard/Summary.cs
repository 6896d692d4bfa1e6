using System.Windows.Forms;

namespace TorbeRo.Wizard
{
	/// <summary>
	/// The last step of a wizard: what was done, with the report of the run.
	/// </summary>
	public class Summary : TorbeRo.Explorer.Console.Wizard.Base.WizardStep
	{
		private readonly Label m_summary = new Label { Dock = DockStyle.Top, AutoSize = true };
		private readonly TextBox m_report = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };

		public Summary()
		{
			Controls.Add(m_report);
			Controls.Add(m_summary);
		}

		public string SummaryText
		{
			get { return m_summary.Text; }
			set { m_summary.Text = value; }
		}

		public bool ReportVisible
		{
			get { return m_report.Visible; }
			set { m_report.Visible = value; }
		}

		public string Report
		{
			get { return m_report.Text; }
			set { m_report.Text = value; }
		}
	}
}
