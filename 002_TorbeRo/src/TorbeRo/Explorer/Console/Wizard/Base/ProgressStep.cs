using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Wizard.Base
{
	/// <summary>
	/// A step that lists the operations a wizard runs, each with its status.
	/// </summary>
	public class ProgressStep : WizardStep
	{
		private readonly Label m_message = new Label { Dock = DockStyle.Top, Height = 24 };
		private readonly TableLayoutPanel m_list = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 2 };
		private List<ProgressOperation> m_operations = new List<ProgressOperation>();

		public ProgressStep()
		{
			Controls.Add(m_list);
			Controls.Add(m_message);
		}

		public List<ProgressOperation> Operations
		{
			get { return m_operations; }
			set
			{
				m_operations = value;
				m_list.Controls.Clear();
				foreach (ProgressOperation operation in value)
				{
					m_list.Controls.Add(operation.Label);
					m_list.Controls.Add(operation.StatusLabel);
					operation.Update();
				}
			}
		}

		public void SetMessage(string message)
		{
			m_message.Text = message;
		}

		public enum OperationStatus
		{
			Pending,
			Executing,
			Completed,
			Skipped,
			Failed
		}

		/// <summary>
		/// One operation: its name, the text shown (Label), what it works on (Tag), its status and
		/// error.
		/// </summary>
		public class ProgressOperation
		{
			public readonly Label Label = new Label { AutoSize = true };
			public readonly Label StatusLabel = new Label { AutoSize = true };

			public string Name;
			public object Tag;
			public OperationStatus Status;
			public Exception Error;

			/// <summary>
			/// Shows the status (and the error), on the window's thread.
			/// </summary>
			public void Update()
			{
				StatusLabel.Text = Error == null ? Status.ToString() : Status + ": " + Error.Message;
				StatusLabel.ForeColor = Status == OperationStatus.Failed ? Color.Red : SystemColors.ControlText;
			}
		}
	}
}
