using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Guides the user to set up an export plan in the service's web console: opens the console's
/// page in the browser and tells which plans to create there, over the window it was given.
/// </summary>
// ReSharper disable once CheckNamespace
public class ExportPlanWizard : IDisposable
{
    /// <summary>
    /// The window the wizard's messages belong to; zero for none.
    /// </summary>
    public IntPtr Handle { get; set; }

    private string m_caption;

    public void OpenURL(string url, string caption, bool wait)
    {
        m_caption = caption;
        BrowserLauncher.Open(url);
    }

    public void OpenPolicyPage(string title, string description, List<string> policies)
    {
        string text = title + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, policies) + Environment.NewLine + Environment.NewLine + description;
        IWin32Window owner = Handle == IntPtr.Zero ? null : Control.FromHandle(Handle);
        MessageBox.Show(owner, text, m_caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    public void Dispose()
    {
        Handle = IntPtr.Zero;
    }
}
