using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A tab of the tab strip, painted by the strip itself: the strip lays the tabs out through
/// MeasureWidth, FitLabels and ReloadLabels, and tracks the mouse over each tab and its close box.
/// </summary>
// ReSharper disable once CheckNamespace
public abstract class OwnerDrawBase : ToolStripButton
{
    public const int m_iconWidth = 16;
    public const int m_iconHeight = 16;
    public const int LeftImageOffset = 4;

    /// <summary>
    /// Set on the add button: it is never selected, counted as a tab or closed.
    /// </summary>
    public bool IsAddButton;

    /// <summary>
    /// Set on the selected tab: it shows the live panes rather than its stored pair.
    /// </summary>
    public bool IsSelectedTab;

    /// <summary>
    /// The tab sizes to its text rather than to a share of the strip.
    /// </summary>
    public bool IsTabWide;

    public bool IsMouseOverVisible;

    public bool m_closeMouseOver;

    /// <summary>
    /// The tab shows only the new-tab image.
    /// </summary>
    public bool IsSelectedTabCloseVisible;

    /// <summary>
    /// The tabs size themselves while they paint. Mono lays the strip out again on every width
    /// set, even an unchanged one, which would repaint without end; so only a change is set.
    /// </summary>
    public new int Width
    {
        get { return base.Width; }
        set
        {
            if (base.Width != value)
                base.Width = value;
        }
    }

    public abstract void PaintTab(Graphics g, Rectangle r, int availWidth, int maxTabPerRow, bool selected, bool over);

    public virtual int MeasureWidth(Graphics g)
    {
        return Width + Margin.Left;
    }

    public virtual void FitLabels(Graphics g)
    {
        IsTabWide = false;
    }

    public virtual void ReloadLabels()
    {
        IsTabWide = true;
    }

    /// <summary>
    /// True for the tabs a user can close.
    /// </summary>
    public virtual bool IsFixedWidth()
    {
        return !IsAddButton;
    }
}
