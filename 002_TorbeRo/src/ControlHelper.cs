using System.Windows.Forms;

/// <summary>
/// Layout questions about controls.
/// </summary>
// ReSharper disable once CheckNamespace
public static class ControlHelper
{
    /// <summary>
    /// True when the list's rows are taller than its client area, so it shows a vertical scroll
    /// bar.
    /// </summary>
    public static bool IsVerticalScrollBarVisible(ListView list)
    {
        if (list.Items.Count == 0)
            return false;
        return list.Items[0].Bounds.Top < 0 || list.Items[list.Items.Count - 1].Bounds.Bottom > list.ClientSize.Height;
    }
}
