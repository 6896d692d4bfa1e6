using System.Windows.Forms;
using TextData;

/// <summary>
/// Browser that hands any clicked element with the attribute named by the string table to
/// BrowserLauncher rather than navigating itself.
/// </summary>
public class ClickInterceptBrowser : WebBrowser
{
    #region Private Members
    private bool _domLinkSetup = false;
    private System.ComponentModel.IContainer components;
    #endregion

    public ClickInterceptBrowser()
    {
        InitializeComponent();
    }

    #region Event Handlers

    private void OnDomClick(object sender, HtmlElementEventArgs e)
    {
        if (Document != null && Document.ActiveElement != null)
        {
            string href = Document.ActiveElement.GetAttribute(StringTable.TP());

            if (!string.IsNullOrEmpty(href))
            {
                BrowserLauncher.Open(href);
                // Cancels the default action, so the page does not follow the link as well.
                e.ReturnValue = false;
            }
        }
    }

    private void OnWBDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
        // The flag stops a second Click handler being added on later loads; the handler belongs to
        // the first document only.
        if (Document != null && !_domLinkSetup)
        {
            _domLinkSetup = true;
            Document.Click += new HtmlElementEventHandler(this.OnDomClick);
        }
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.IsWebBrowserContextMenuEnabled = false;
        this.WebBrowserShortcutsEnabled = false;
        this.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.OnWBDocumentCompleted);
        this.ResumeLayout(false);
    }
}
