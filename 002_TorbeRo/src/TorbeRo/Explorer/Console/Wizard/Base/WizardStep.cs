using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Wizard.Base
{
	public delegate void StepValidatingHandler(CancelEventArgs e);

	/// <summary>
	/// A page of a wizard sheet: its title and description, whether it is shown (StepEnabled),
	/// whether Next may leave it (IsValid), and the events the sheet raises when it enters the
	/// step (Entering), leaves it forwards (Validating, which may cancel, then Leaving).
	/// </summary>
	public class WizardStep : UserControl
	{
		private bool m_stepEnabled = true;
		private CancelRequestHandler m_beforeBack;

		/// <summary>
		/// The sheet that shows the step; null until one does.
		/// </summary>
		public WizardSheet Sheet;

		/// <summary>
		/// The text of the sheet's Save button while the step shows, and whether it shows.
		/// </summary>
		public string SaveButtonText;

		public bool ShowSaveButton;

		public WizardStep()
		{
			Dock = DockStyle.Fill;
		}

		public string Title { get; set; }

		public string Description { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool StepEnabled
		{
			get { return m_stepEnabled; }
			set { m_stepEnabled = value; }
		}

		public new event StepValidatingHandler Validating;

		public event EventHandler Entering;

		public event EventHandler Leaving;

		/// <summary>
		/// Raised when what the step holds changes, so the sheet checks IsValid again.
		/// </summary>
		public event EventHandler StepChanged;

		/// <summary>
		/// The wizard the step is shown in.
		/// </summary>
		public Form ParentWizard
		{
			get { return FindForm(); }
		}

		[Browsable(false)]
		public virtual bool HasCheckedItems
		{
			get { return true; }
		}

		/// <summary>
		/// Whether Next may leave the step.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsValid
		{
			get { return HasCheckedItems; }
		}

		/// <summary>
		/// The step is being shown.
		/// </summary>
		public virtual void Selected()
		{
			if (Entering != null)
				Entering(this, EventArgs.Empty);
		}

		/// <summary>
		/// Back leaves the step and drops what it holds; a step with changes to lose may cancel.
		/// </summary>
		public virtual void ConfirmDiscardChanges(CancelEventArgs e)
		{
			if (m_beforeBack != null)
				m_beforeBack(e);
		}

		/// <summary>
		/// Handlers of the step's validity changes (StepChanged), of its leaving forwards
		/// (Validating), of going back from it, and of its showing (Entering).
		/// </summary>
		public void AddValidChanged(EventHandler handler)
		{
			StepChanged += handler;
		}

		public void AddBeforeNext(CancelRequestHandler handler)
		{
			Validating += e => handler(e);
		}

		public void AddBeforeBack(CancelRequestHandler handler)
		{
			m_beforeBack += handler;
		}

		public void AddShown(EventHandler handler)
		{
			Entering += handler;
		}

		/// <summary>
		/// Tells the sheet and the step's handlers that its validity may have changed.
		/// </summary>
		protected void NotifyStepChanged()
		{
			OnStepChanged();
		}

		/// <summary>
		/// Next leaves the step: false when a Validating handler cancels it.
		/// </summary>
		public bool LeaveForward()
		{
			var e = new CancelEventArgs();
			if (Validating != null)
				Validating(e);
			if (e.Cancel)
				return false;
			if (Leaving != null)
				Leaving(this, EventArgs.Empty);
			return true;
		}

		protected void OnStepChanged()
		{
			if (StepChanged != null)
				StepChanged(this, EventArgs.Empty);
		}
	}
}
