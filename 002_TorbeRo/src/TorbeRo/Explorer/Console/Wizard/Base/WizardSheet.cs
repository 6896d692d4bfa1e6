using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Wizard.Base
{
	/// <summary>
	/// The window of a wizard: its image at the left, the current step's title and description
	/// above it, Back, Next (Finish on the last step) and Cancel below. Steps not enabled are
	/// passed over.
	/// </summary>
	public class WizardSheet : Form
	{
		private readonly List<WizardStep> m_steps = new List<WizardStep>();
		private readonly PictureBox m_image = new PictureBox { Dock = DockStyle.Left, Width = 164, SizeMode = PictureBoxSizeMode.StretchImage };
		private readonly Label m_title = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
		private readonly Label m_description = new Label { Dock = DockStyle.Top, Height = 36 };
		private readonly Panel m_page = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
		private int m_current = -1;
		private readonly Button m_save = new Button { AutoSize = true, Visible = false };
		private EventHandler m_saveClick;

		public WizardSheet()
		{
			ButtonBack = new Button { Text = "< " + Resources.strBack };
			ButtonNext = new Button { Text = Resources.strNext + " >" };
			ButtonCancel = new Button { Text = Resources.strCancel };
			ButtonBack.Click += delegate { MoveBack(); };
			ButtonNext.Click += delegate { MoveNext(); };
			ButtonCancel.Click += delegate { Close(); };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.AddRange(new Control[] { ButtonCancel, ButtonNext, ButtonBack });
			buttons.Controls.Add(m_save);
			m_save.Click += (sender, e) => { if (m_saveClick != null) m_saveClick(this, e); };
			var right = new Panel { Dock = DockStyle.Fill };
			right.Controls.Add(m_page);
			right.Controls.Add(m_description);
			right.Controls.Add(m_title);
			Controls.Add(right);
			Controls.Add(m_image);
			Controls.Add(buttons);
			ClientSize = new Size(640, 420);
			StartPosition = FormStartPosition.CenterParent;
			Icon = Options.OptionsFactory.ProductIcon;
		}

		public Image Image
		{
			get { return m_image.Image; }
			set { m_image.Image = value; }
		}

		public List<WizardStep> Steps
		{
			get { return m_steps; }
		}

		public Button ButtonBack { get; private set; }

		public Button ButtonNext { get; private set; }

		public Button ButtonCancel { get; private set; }

		public WizardStep CurrentStep
		{
			get { return m_current < 0 ? null : m_steps[m_current]; }
		}

		public bool Minimizable
		{
			get { return MinimizeBox; }
			set { MinimizeBox = value; }
		}

		/// <summary>
		/// The Save button shows on the steps that ask for it (WizardStep.ShowSaveButton), with their
		/// text (WizardStep.SaveButtonText).
		/// </summary>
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
			ButtonCancel.Enabled = enabled;
		}

		/// <summary>
		/// Enables Next; a step calls it when its validity changes.
		/// </summary>
		public void SetNextEnabled(bool valid)
		{
			ButtonNext.Enabled = valid;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ShowStep(Following(-1, 1));
		}

		/// <summary>
		/// Leaves the current step forwards (its handlers may keep it) to the next enabled step;
		/// past the last one, the wizard closes.
		/// </summary>
		public void MoveNext()
		{
			if (CurrentStep != null && !CurrentStep.LeaveForward())
				return;
			int next = Following(m_current, 1);
			if (next < 0)
			{
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			ShowStep(next);
		}

		public void MoveBack()
		{
			int previous = Following(m_current, -1);
			if (previous < 0)
				return;
			var e = new CancelEventArgs();
			CurrentStep.ConfirmDiscardChanges(e);
			if (!e.Cancel)
				ShowStep(previous);
		}

		private int Following(int index, int direction)
		{
			for (int i = index + direction; i >= 0 && i < m_steps.Count; i += direction)
			{
				if (m_steps[i].StepEnabled)
					return i;
			}
			return -1;
		}

		private void ShowStep(int index)
		{
			if (CurrentStep != null)
			{
				CurrentStep.StepChanged -= StepChanged;
				m_page.Controls.Remove(CurrentStep);
			}
			m_current = index;
			WizardStep step = CurrentStep;
			step.Sheet = this;
			m_save.Visible = step.ShowSaveButton;
			m_save.Text = step.SaveButtonText;
			m_title.Text = step.Title;
			m_description.Text = step.Description;
			step.StepChanged += StepChanged;
			m_page.Controls.Add(step);
			ButtonBack.Enabled = Following(index, -1) >= 0;
			ButtonNext.Text = Following(index, 1) < 0 ? Resources.strFinish : Resources.strNext + " >";
			step.Selected();
			StepChanged(step, EventArgs.Empty);
		}

		private void StepChanged(object sender, EventArgs e)
		{
			ButtonNext.Enabled = CurrentStep.IsValid;
		}
	}
}
