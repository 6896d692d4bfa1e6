using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Wizard.Base
{
    /// <summary>
    /// A wizard: its steps one at a time under their title and description, Back and Next between
    /// them, Next only while the step shown is valid; on the last step Next finishes, and the
    /// wizard closes with OK unless Finishing cancels.
    /// </summary>
    public class WizardSheet : BaseDialog
    {
        private readonly List<WizardStep> m_steps = new List<WizardStep>();
        private readonly Label m_title = new Label { Dock = DockStyle.Top, Height = 22, Padding = new Padding(8, 6, 0, 0) };
        private readonly Label m_description = new Label { Dock = DockStyle.Top, Height = 28, Padding = new Padding(16, 2, 0, 0) };
        private readonly Panel m_content = new Panel { Dock = DockStyle.Fill };
        protected readonly Button btnBack = new Button { Text = "< Back", Size = new Size(75, 23) };
        private int m_current = -1;

        /// <summary>
        /// Next was pressed on the last step; cancel to stay.
        /// </summary>
        public event CancelEventHandler Finishing;

        public WizardSheet()
        {
            ClientSize = new Size(560, 440);
            m_title.Font = new Font(Font, FontStyle.Bold);
            ButtonsPanel.Dock = DockStyle.Bottom;
            bottomLine.Width = ClientSize.Width;
            btnCancel.Location = new Point(ClientSize.Width - 87, 12);
            btnOK.Location = new Point(btnCancel.Left - 87, 12);
            btnBack.Location = new Point(btnOK.Left - 81, 12);
            btnOK.DialogResult = DialogResult.None;
            btnOK.Click += delegate { Next(); };
            btnBack.Click += delegate { ShowStep(m_current - 1); };
            ButtonsPanel.Controls.Add(btnBack);
            Controls.Add(m_content);
            Controls.Add(m_description);
            Controls.Add(m_title);
            m_content.BringToFront();
        }

        public List<WizardStep> Steps
        {
            get { return m_steps; }
        }

        public WizardStep CurrentStep
        {
            get { return m_current < 0 ? null : m_steps[m_current]; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (WizardStep step in m_steps)
                step.ValidChanged += delegate { UpdateButtons(); };
            ShowStep(0);
        }

        private void ShowStep(int index)
        {
            m_current = index;
            WizardStep step = m_steps[index];
            m_content.Controls.Clear();
            step.Dock = DockStyle.Fill;
            m_content.Controls.Add(step);
            m_title.Text = step.Title;
            m_description.Text = step.Description;
            step.Selected();
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            btnBack.Enabled = m_current > 0;
            btnOK.Text = m_current == m_steps.Count - 1 ? Resources.strFinish : "Next >";
            btnOK.Enabled = CurrentStep.IsValid;
        }

        private void Next()
        {
            if (!CurrentStep.IsValid)
                return;
            if (m_current < m_steps.Count - 1)
            {
                ShowStep(m_current + 1);
                return;
            }
            var finishing = new CancelEventArgs();
            if (Finishing != null)
                Finishing(this, finishing);
            if (finishing.Cancel)
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
