using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Wizard.Base
{
	/// <summary>
	/// The wizard window: one step at a time above the Back, Next, Save and Cancel buttons. Next
	/// and Back go only when the step's handlers let them; the last step leaves only Close.
	/// </summary>
	public class WizardSheet : Form
	{
		private readonly List<WizardStep> m_steps = new List<WizardStep>();
		private readonly Panel m_page;
		private readonly Button m_back;
		private readonly Button m_next;
		private readonly Button m_save;
		private readonly Button m_cancel;
		private EventHandler m_saveClick;
		private int m_current = -1;

		public WizardSheet()
		{
			ClientSize = new Size(640, 480);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			m_page = new Panel { Name = "page", Bounds = new Rectangle(0, 0, 640, 432) };
			m_save = new Button { Name = "save", Bounds = new Rectangle(12, 444, 140, 25), Visible = false };
			m_back = new Button { Name = "back", Text = Resources.strBack, Bounds = new Rectangle(312, 444, 100, 25) };
			m_next = new Button { Name = "next", Text = Resources.strNext, Bounds = new Rectangle(418, 444, 100, 25) };
			m_cancel = new Button { Name = "cancel", Text = Resources.strCancel, Bounds = new Rectangle(528, 444, 100, 25), DialogResult = DialogResult.Cancel };
			m_save.Click += (s, e) => { if (m_saveClick != null) m_saveClick(this, e); };
			m_back.Click += (s, e) => { if (CurrentStep.BeforeBack()) ShowStep(m_current - 1); };
			m_next.Click += (s, e) => { if (CurrentStep.BeforeNext()) ShowStep(m_current + 1); };
			Controls.AddRange(new Control[] { m_page, m_save, m_back, m_next, m_cancel });
			CancelButton = m_cancel;
		}

		public List<WizardStep> Steps
		{
			get { return m_steps; }
		}

		public WizardStep CurrentStep
		{
			get { return m_current < 0 ? null : m_steps[m_current]; }
		}

		public Button NextButton
		{
			get { return m_next; }
		}

		public bool Minimizable
		{
			get { return MinimizeBox; }
			set { MinimizeBox = value; }
		}

		public void AddSaveClick(EventHandler handler)
		{
			m_saveClick += handler;
		}

		public void SetSaveEnabled(bool enabled)
		{
			m_save.Enabled = enabled;
		}

		public void SetCloseEnabled(bool enabled)
		{
			m_cancel.Enabled = enabled;
		}

		/// <summary>
		/// Enables Next; the step calls it when its validity changes.
		/// </summary>
		public void a(bool valid)
		{
			m_next.Enabled = valid;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (m_steps.Count > 0)
				ShowStep(0);
		}

		private void ShowStep(int index)
		{
			WizardStep step = m_steps[index];
			step.aRy = this;
			step.Dock = DockStyle.Fill;
			m_page.Controls.Clear();
			m_page.Controls.Add(step);
			m_current = index;
			bool last = index == m_steps.Count - 1;
			m_back.Visible = m_next.Visible = !last;
			m_back.Enabled = index > 0;
			m_next.Enabled = step.IsValid;
			m_save.Visible = step.arb;
			m_save.Text = step.arC;
			m_cancel.Text = last ? Resources.strClose : Resources.strCancel;
			step.OnShown();
		}
	}
}
