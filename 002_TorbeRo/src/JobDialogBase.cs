using System.Windows.Forms;
using TorbeRo.Explorer.Console.Wizard.Base;

/// <summary>
/// A job set up in a wizard: the wizard window (Dialog) that the job fills with its steps and
/// whose events it handles.
/// </summary>
// ReSharper disable once CheckNamespace
public class JobDialogBase
{
    private readonly WizardSheet m_dialog = new WizardSheet();

    public WizardSheet Dialog
    {
        get { return m_dialog; }
    }

    public DialogResult ShowDialog(IWin32Window owner)
    {
        return m_dialog.ShowDialog(owner);
    }
}
