using System.Windows.Forms;
using TorbeRo.Explorer.Console.Wizard.Base;

/// <summary>
/// A wizard: its window (Sheet) with its steps, the first of which is the welcome step.
/// </summary>
// ReSharper disable once CheckNamespace
public class JobDialogBase
{
    private readonly WizardSheet m_sheet = new WizardSheet();

    public WizardSheet Sheet
    {
        get { return m_sheet; }
    }

    /// <summary>
    /// The sheet, as the Import/Export wizard names it.
    /// </summary>
    public WizardSheet Dialog
    {
        get { return m_sheet; }
    }

    public WizardStep WelcomeStep { get; set; }

    public DialogResult ShowDialog(IWin32Window owner)
    {
        // A wizard is shown once; its window is disposed when it closes.
        using (m_sheet)
            return m_sheet.ShowDialog(owner);
    }
}
