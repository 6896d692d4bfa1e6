using System;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Wizard.Base
{
    /// <summary>
    /// A page of a wizard (WizardSheet): shown under its title and description, it lets the wizard
    /// go on while it is valid and tells what it chose in its summary.
    /// </summary>
    public class WizardStep : UserControl
    {
        /// <summary>
        /// IsValid may have changed.
        /// </summary>
        public event EventHandler ValidChanged;

        public string Title { get; set; }

        public string Description { get; set; }

        public virtual bool IsValid
        {
            get { return true; }
        }

        /// <summary>
        /// What the step chose, as the wizard's review lists it.
        /// </summary>
        public virtual string SummaryText
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The wizard shows the step.
        /// </summary>
        public virtual void Selected()
        {
        }

        protected void OnValidChanged()
        {
            if (ValidChanged != null)
                ValidChanged(this, EventArgs.Empty);
        }
    }
}
