using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Wizard.Base
{
	/// <summary>
	/// One page of a wizard. The wizard (aRy) shows it, enables Next while it is valid, offers the
	/// Save button with its text (arC) when it asks for one (arb), and asks it before leaving it.
	/// </summary>
	public class WizardStep : UserControl
	{
		private EventHandler m_validChanged;
		private CancelRequestHandler m_beforeNext;
		private CancelRequestHandler m_beforeBack;
		private EventHandler m_shown;

		/// <summary>
		/// The wizard that shows the step; null until it does.
		/// </summary>
		public WizardSheet aRy;

		/// <summary>
		/// The text of the wizard's Save button while the step shows.
		/// </summary>
		public string arC;

		/// <summary>
		/// Whether the wizard shows its Save button on this step.
		/// </summary>
		public bool arb;

		public virtual bool IsValid
		{
			get { return true; }
		}

		public void AddValidChanged(EventHandler handler)
		{
			m_validChanged += handler;
		}

		public void AddBeforeNext(CancelRequestHandler handler)
		{
			m_beforeNext += handler;
		}

		public void AddBeforeBack(CancelRequestHandler handler)
		{
			m_beforeBack += handler;
		}

		public void AddShown(EventHandler handler)
		{
			m_shown += handler;
		}

		/// <summary>
		/// Tells the wizard's handlers that the step's validity may have changed.
		/// </summary>
		protected void C()
		{
			if (m_validChanged != null)
				m_validChanged(this, EventArgs.Empty);
		}

		internal bool BeforeNext()
		{
			return Ask(m_beforeNext);
		}

		internal bool BeforeBack()
		{
			return Ask(m_beforeBack);
		}

		internal void OnShown()
		{
			if (m_shown != null)
				m_shown(this, EventArgs.Empty);
		}

		private static bool Ask(CancelRequestHandler handler)
		{
			var e = new CancelEventArgs();
			if (handler != null)
				handler(e);
			return !e.Cancel;
		}
	}
}
