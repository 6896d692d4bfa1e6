/*
 * A ToolStrip that draws its own tab header: it paints a gradient background and has each
 * OwnerDrawBase item paint itself. It tracks the selected tab and turns mouse clicks and its
 * context menu into CloseRequested, CloseOthersRequested and SelectionChanged events carrying
 * StatusEventArgs. RelayoutTabs measures the tabs, then either fits or reloads their labels, and
 * raises Crowded or Spacious depending on the width each item gets. Once the strip sits inside an
 * AdvancedTabControl, it subscribes to that control's tab-change notification, so each add or
 * close reruns RelayoutTabs. Mouse movement sets per-item hover flags that PaintTab reads on the
 * next repaint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using TorbeRo.Explorer.Console.Controls.TabControl;
using TorbeRo.Explorer.Console.Properties;

[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
public class TabStrip : ToolStrip
{
    private const int c_defaultTileFlag = 0;
    private SizeF m_defaultScalingSize;
    /// <summary>
    /// Right-click menu: item 0 raises CloseRequested and item 1 raises CloseOthersRequested, both
    /// for m_tabHintedItem.
    /// </summary>
    private readonly ContextMenu m_tabMenue;
    /// <summary>
    /// Item under the last right-click, captured in OnMouseClick before the menu opens and passed
    /// on as event data by the menu handlers.
    /// </summary>
    private ToolStripItem m_tabHintedItem;
    /// <summary>
    /// The selected tab; it is assigned only in SetSelectedTab.
    /// </summary>
    private OwnerDrawBase m_activeItem;
    private int m_tileFlag;
    /// <summary>
    /// Set on mouse enter and cleared on leave; it is passed to every PaintTab call.
    /// </summary>
    private bool m_mouseIsOver;
    /// <summary>
    /// Public delegate fields, so owners attach with += directly; RelayoutTabs raises Crowded or
    /// Spacious after each layout pass.
    /// </summary>
    public EventHandler Crowded;
    public EventHandler Spacious;
    public TabEventHandler CloseRequested;
    public TabEventHandler CloseOthersRequested;
    public TabEventHandler SelectionChanged;

    // Summary:
    //     Gets the default Padding of an item in a ToolStrip.
    //
    // Returns:
    //     A System.Windows.Foms.Padding object representing the spacing between each
    //     item in the ToolStrip.
    protected override Padding DefaultPadding
    {
        get
        {
            Padding c = base.DefaultPadding;
            c.Top = c.Top;
            c.Bottom = c.Bottom;
            return c;
        }
    }

    /// <summary>
    /// Counts owner-drawn items that do not have IsAddButton set, so the add button is not counted.
    /// </summary>
    protected int CountClosableTabs()
    {
        int result = 0;

        foreach (ToolStripItem center in Items)
        {
            if (center is OwnerDrawBase && !((OwnerDrawBase)center).IsAddButton)
            {
                result++;
            }
        }
        return result;
    }

    public OwnerDrawBase GetSelectedTab()
    {
        return m_activeItem;
    }

    public void SetSelectedTab(OwnerDrawBase c)
    {
        // Layout runs only when the selection really changes to a non-null tab; passing null
        // clears the selection without a layout pass, and neither case repaints by itself.
        if (m_activeItem != c)
        {
            m_activeItem = c;
            if (m_activeItem != null)
            {
                PerformLayout();
            }
        }
    }

    [DefaultValue(10)]
    public int TabSpacing
    {
        get
        {
            return m_tileFlag;
        }
        set
        {
            // The value is kept in m_tileFlag, and layout is redone only when it changes.
            if (m_tileFlag != value)
            {
                m_tileFlag = value;
                PerformLayout();
            }
        }
    }

    /// <summary>
    /// Stays true until the one-time TabChanged subscription in OnSizeChanged has been made.
    /// </summary>
    private bool m_firstSizeChange = true;

    public TabStrip()
    {
        InitializeComponent();
        // OnPaint draws the whole strip, so user painting with double buffering lets each repaint
        // happen in one buffered pass.
        SetStyle(ControlStyles.UserPaint |
          ControlStyles.AllPaintingInWmPaint |
          ControlStyles.OptimizedDoubleBuffer, true);
        m_tabMenue = new ContextMenu(new[]{
            new MenuItem(Resources.strCloseCtrlW),
            new MenuItem(Resources.strCloseAllButThis)
        });

        m_tabMenue.MenuItems[0].Click += m_tabMenue_Radio_Click;
        m_tabMenue.MenuItems[1].Click += m_tabMenue_FitSmall_Click;
    }

    public void RelayoutTabs()
    {
        // Starts with a 10-pixel margin and compares against Width - 10. Example: Width 400 with
        // tabs measuring 150, 150 and 100 gives 410 > 390, so every tab gets FitLabels.
        int num = 10;
        System.Drawing.Graphics graphics = CreateGraphics();
        foreach (ToolStripItem current in Items)
        {
            if (current is OwnerDrawBase)
            {
                num += ((OwnerDrawBase)current).MeasureWidth(graphics);
            }
        }
        // When the widths reported by cM overflow the strip, every tab is asked to resize through
        // FitLabels; otherwise each one is reset through ReloadLabels.
        if (num > Width - 10)
        {
            foreach (ToolStripItem current2 in Items)
            {
                if (current2 is OwnerDrawBase)
                {
                    ((OwnerDrawBase)current2).FitLabels(graphics);
                }
            }
        }
        else
        {
            foreach (ToolStripItem current3 in Items)
            {
                if (current3 is OwnerDrawBase)
                {
                    ((OwnerDrawBase)current3).ReloadLabels();
                }
            }
        }
        // Example: Width 400 with 12 items gives 390 / 11 = 35 by integer division, minus 6 = 29
        // <= 35, so Crowded fires. If Crowded has no handler, the else branch raises Spacious
        // instead.
        if (Items.Count > 2)
        {
            if (Items.Count > 0 && (Width - 10) / (Items.Count - 1) - 6 <= 35 && Crowded != null)
            {
                Crowded(this, new EventArgs());
            }
            else
            {
                if (Spacious != null)
                {
                    Spacious(this, new EventArgs());
                }
            }
        }
    }

    private void m_tabMenue_FitSmall_Click(object sender, System.EventArgs e)
    {
        if (CloseOthersRequested != null)
        {
            // m_tabHintedItem is non-null here, because the menu is shown only after a fixed-width
            // tab was hit.
            CloseOthersRequested(this, new StatusEventArgs(string.Empty, m_tabHintedItem));
        }
    }

    private void m_tabMenue_Radio_Click(object sender, System.EventArgs e)
    {
        if (CloseRequested != null)
        {
            CloseRequested(this, new StatusEventArgs(string.Empty, m_tabHintedItem));
        }
    }

    protected override void OnSizeChanged(System.EventArgs e)
    {
        base.OnSizeChanged(e);

        // The subscription is made once; if Parent is not yet an AdvancedTabControl, the flag
        // stays true and later size changes try again.
        if (Parent != null && m_firstSizeChange && Parent is AdvancedTabControl)
        {
            ((AdvancedTabControl)this.Parent).AddTabsChanged(ReapplyTiledFit);
            m_firstSizeChange = false;
        }

        // Each resize re-measures the tabs and re-evaluates crowding.
        RelayoutTabs();
    }

    private void ReapplyTiledFit(object sender, EventArgs e)
    {
        RelayoutTabs();
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
        base.OnMouseClick(e);
        if (e.Button == MouseButtons.Right)
        {
            // Reset first so a click on empty space does not reuse the old item. Hit areas extend
            // 6 pixels below each item's bounds, and the last item that contains the point wins.
            m_tabHintedItem = null;
            foreach (ToolStripItem current in Items)
            {
                Rectangle bounds = current.Bounds;
                var rectangle = new Rectangle(bounds.Left, current.Bounds.Top, current.Bounds.Width, current.Bounds.Height + 6);
                if (rectangle.Contains(e.Location))
                {
                    m_tabHintedItem = current;
                }
            }
            var advancedTabItem = m_tabHintedItem as OwnerDrawBase;
            // Only fixed-width tabs get the menu; right-clicks elsewhere do nothing further.
            if (advancedTabItem != null && advancedTabItem.IsFixedWidth())
            {
                m_tabMenue.Show(this, e.Location);
                return;
            }
        }
        else
        {
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    var advancedTabItem2 = Items[i] as OwnerDrawBase;
                    if (advancedTabItem2 != null)
                    {
                        Rectangle bounds2 = advancedTabItem2.Bounds;
                        // Close-box hit area at the item's right edge. Example: Right 200, icon
                        // width 16 and offset 4 give x 180, width 20 and height icon height + 4.
                        var rectangle2 = new Rectangle(bounds2.Right - OwnerDrawBase.m_iconWidth - OwnerDrawBase.LeftImageOffset, advancedTabItem2.Bounds.Top, OwnerDrawBase.m_iconWidth + OwnerDrawBase.LeftImageOffset, OwnerDrawBase.m_iconHeight + OwnerDrawBase.LeftImageOffset);
                        if (advancedTabItem2.IsFixedWidth() && rectangle2.Contains(e.Location))
                        {
                            // When a handler exists, it decides how to remove the tab; without
                            // one, the strip removes the item itself. The loop stops in both
                            // cases.
                            if (CloseRequested != null)
                            {
                                CloseRequested(this, new StatusEventArgs(string.Empty, advancedTabItem2));
                                break;
                            }
                            Items.Remove(advancedTabItem2);
                            break;
                        }
                        else
                        {
                            Rectangle bounds3 = advancedTabItem2.Bounds;
                            var B = new Rectangle(bounds3.Left, advancedTabItem2.Bounds.Top, advancedTabItem2.Bounds.Width, advancedTabItem2.Bounds.Height + 6);
                            // Items with IsAddButton set never become selected by a click, so the add
                            // button runs its Click handler instead.
                            if (GetSelectedTab() != advancedTabItem2 && B.Contains(e.Location) && !advancedTabItem2.IsAddButton)
                            {
                                // The old selection is read before SetSelectedTab replaces it. The
                                // list order [previous, new] is what AdvancedTabControl.SelectTab
                                // reads by index.
                                OwnerDrawBase activeAdvancedTabItem = GetSelectedTab();
                                SetSelectedTab(advancedTabItem2);
                                var list = new List<object>(2);
                                list.Add(activeAdvancedTabItem);
                                list.Add(advancedTabItem2);
                                // The loop stops only when a SelectionChanged handler was called.
                                if (SelectionChanged != null)
                                {
                                    SelectionChanged(this, new StatusEventArgs(string.Empty, list));
                                    break;
                                }
                            }
                        }
                    }
                }
                // Repaints after any left click, whether or not anything changed.
                Invalidate();
            }
        }
    }

    protected override void OnMouseHover(EventArgs e)
    {
        base.OnMouseHover(e);
        Invalidate();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        // Recomputes every tab's hover and close-hover flags from the pointer position, using the
        // same extended bounds and close-box rectangle as OnMouseClick.
        for (int i = 0; i < Items.Count; i++)
        {
            if (Items[i] is OwnerDrawBase)
            {
                var advancedTabItem = (OwnerDrawBase)Items[i];
                Rectangle bounds = advancedTabItem.Bounds;
                var rectangle = new Rectangle(bounds.Left, advancedTabItem.Bounds.Top, advancedTabItem.Bounds.Width, advancedTabItem.Bounds.Height + 6);
                advancedTabItem.IsMouseOverVisible = rectangle.Contains(e.Location);
                Rectangle bounds2 = advancedTabItem.Bounds;
                var rectangle2 = new Rectangle(bounds2.Right - OwnerDrawBase.m_iconWidth - OwnerDrawBase.LeftImageOffset, advancedTabItem.Bounds.Top, OwnerDrawBase.m_iconWidth + OwnerDrawBase.LeftImageOffset, OwnerDrawBase.m_iconHeight + OwnerDrawBase.LeftImageOffset);
                // The add button never shows a hovered close box.
                advancedTabItem.m_closeMouseOver = !advancedTabItem.IsAddButton && rectangle2.Contains(e.Location);
            }
        }
        // Invalidates on every move so hover changes appear at once.
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // Vertical gradient background, then a dark line and a light line along the top edge.
        using (LinearGradientBrush brush = new LinearGradientBrush(Bounds, Color.FromArgb(197, 198, 197), Color.FromArgb(158, 158, 158), LinearGradientMode.Vertical)) e.Graphics.FillRectangle(brush, Bounds);
        using (Pen pen = new Pen(Color.FromArgb(158, 158, 158))) e.Graphics.DrawLine(pen, Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Top);
        using (Pen pen = new Pen(Color.FromArgb(240, 240, 240))) e.Graphics.DrawLine(pen, Bounds.Left, Bounds.Top + 1, Bounds.Right, Bounds.Top + 1);
        foreach (ToolStripItem c in Items)
        {
            var advancedTabItem = c as OwnerDrawBase;
            if (advancedTabItem != null)
            {
                // Each tab paints itself, told whether it is the selected tab and whether the
                // pointer is over the strip.
                advancedTabItem.PaintTab(e.Graphics, Bounds, Width, Items.Count, advancedTabItem == GetSelectedTab(), m_mouseIsOver);
            }
        }
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        m_mouseIsOver = true;
        base.OnMouseEnter(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        // Clears strip hover and repaints so the hover look goes away.
        m_mouseIsOver = false;
        base.OnMouseLeave(e);
        Invalidate();
    }

    protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
    {
        // Unchecks and resets the font of every other tab and marks the clicked one, with a layout
        // suspension around each item.
        for (int i = 0; i < this.Items.Count; i++)
        {
            var tabItem = this.Items[i] as OwnerDrawBase;
            this.SuspendLayout();
            if (tabItem != null)
            {
                if (tabItem != e.ClickedItem)
                {
                    tabItem.Checked = false;
                    tabItem.Font = this.Font;
                    tabItem.IsSelectedTab = false;

                }
                else
                {
                    tabItem.IsSelectedTab = true;
                }
            }
            this.ResumeLayout();
        }

        // Clicking the add button changes the visual flags but never the selection.
        if (e.ClickedItem is OwnerDrawBase && !((OwnerDrawBase)e.ClickedItem).IsAddButton)
        {
            SetSelectedTab(e.ClickedItem as OwnerDrawBase);
        }

        base.OnItemClicked(e);
    }

    protected override void SetDisplayedItems()
    {
        // After the base list is built, the selected tab is appended again if it is displayed, so
        // it appears a second time after all other displayed items.
        base.SetDisplayedItems();
        for (int i = 0; i < DisplayedItems.Count; i++)
        {
            if (DisplayedItems[i] == GetSelectedTab())
            {
                DisplayedItems.Add(GetSelectedTab());
                break;
            }
        }
    }

    public override Size GetPreferredSize(Size constrainingSize)
    {
        Size empty = Size.Empty;
        // Padding is removed from the constraint, the largest item size plus item padding is kept,
        // and padding is added back. Example: strip padding (0,3,0,0) and items 99x23 and 37x20
        // give 99x26.
        constrainingSize -= this.Padding.Size;
        foreach (ToolStripItem current in this.Items)
        {
            empty = RectangleMath.MaxSize(empty, current.GetPreferredSize(constrainingSize) + current.Padding.Size);
        }
        return empty + this.Padding.Size;
    }

    /// <summary>
    /// Overflow is off, so items are never moved into an overflow menu.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.BackColor = Color.FromArgb(191, 219, 255);
        this.CanOverflow = false;
        this.GripStyle = ToolStripGripStyle.Hidden;
        this.Size = new Size(100, 26);
        this.ResumeLayout(false);

    }
}
