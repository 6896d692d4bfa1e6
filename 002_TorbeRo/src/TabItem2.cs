/*
 * Draws a tab button with a variable width. PaintTab may first resize the tab from its measured
 * Path and Caption text. It then builds an outline with clipped top corners and fills it with a
 * gradient chosen by selected and hover state. Next it strokes a dark border and a white inner
 * highlight. Last it draws the icon and the Path text, each only when the current Width leaves
 * room for it.
 */
using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public class TabItem2 : ReportTabButton {
    private System.ComponentModel.IContainer components;

    public TabItem2() {
        InitializeComponent();
    }

    public TabItem2(System.ComponentModel.IContainer container) {
        // Adding the tab to the container means the container's disposal also disposes this tab.
        container.Add(this);

        InitializeComponent();
    }

    /// <summary>
    /// Reports the tab as not fixed-width, which fits PaintTab assigning Width itself below.
    /// </summary>
    public override bool IsFixedWidth() {
        return false;
    }

    public override void PaintTab(Graphics graphics, Rectangle area, int totalWidth, int tabCount, bool selected, bool hovered) {

        // The pens and paths created here are disposed by hand after both outlines are drawn,
        // while the gradient brushes use using blocks.
        Pen borderPen = new Pen(Color.FromArgb(96, 96, 96));
        Pen highlightPen = new Pen(Color.FromArgb(255, 255, 255));
        GraphicsPath outerPath = new GraphicsPath();
        // captionSize measures Path and extraSize measures Caption; both feed the wide-tab width,
        // and captionSize also decides below whether the text fits.
        SizeF captionSize = graphics.MeasureString(this.Path, this.Font);
        SizeF extraSize = graphics.MeasureString(this.Caption, this.Font);
        int fixedPart;
        // Width is recomputed only when Path has text and differs from the string-table entry;
        // otherwise the tab keeps its current Width.
        if (!string.IsNullOrEmpty(this.Path) && !this.Path.Equals(TextData.StringTable.rJ()))
        {
            fixedPart = 56;
            // When IsTabWide is set the tab grows to fit its caption: e.g. captions 80 and 20 wide give
            // 56 + 80 + 20 = 156. Otherwise the strip width less 10 is shared, e.g. 610 wide with
            // 3 tabs gives 200 - 6 = 194.
            this.Width = IsTabWide ? fixedPart + (int)captionSize.Width + (int)extraSize.Width : (totalWidth - 10)/tabCount - 6;
        }
        // The outline is open at the bottom and reaches 7 pixels below Bounds.Bottom. It cuts
        // 2-pixel diagonal corners at the top left and top right.
        outerPath.AddLine(Bounds.Left, Bounds.Bottom + 7, Bounds.Left, Bounds.Top + 2);
        outerPath.AddLine(Bounds.Left, Bounds.Top + 2, Bounds.Left + 2, Bounds.Top);
        outerPath.AddLine(Bounds.Left + 2, Bounds.Top, Bounds.Right - 2, Bounds.Top);
        outerPath.AddLine(Bounds.Right - 2, Bounds.Top, Bounds.Right, Bounds.Top + 2);
        outerPath.AddLine(Bounds.Right, Bounds.Top + 2, Bounds.Right, Bounds.Bottom + 7);
        outerPath.FillMode = FillMode.Winding;

        // A selected tab gets the lightest gradient. A hovered tab is shaded only if
        // IsMouseOverVisible and Enabled are also true. Every other tab gets the darkest gradient.
        if (selected)
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom + 5), Color.FromArgb(229, 230, 229), Color.FromArgb(255, 255, 255), LinearGradientMode.Vertical)) graphics.FillPath(brush, outerPath);
        else if (IsMouseOverVisible && Enabled && hovered != false)
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(area.Left, area.Top, area.Right, area.Bottom - 1), Color.FromArgb(181, 181, 181), Color.FromArgb(218, 218, 218), LinearGradientMode.Vertical)) graphics.FillPath(brush, outerPath);
        else
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(area.Left, area.Top, area.Right, area.Bottom - 1), Color.FromArgb(158, 158, 158), Color.FromArgb(197, 198, 197), LinearGradientMode.Vertical)) graphics.FillPath(brush, outerPath);

        graphics.DrawPath(borderPen, outerPath);
        GraphicsPath innerPath = new GraphicsPath();
        // The inner path runs one pixel inside the outer outline, so the white stroke sits just
        // within the dark border.
        innerPath.AddLine(Bounds.Left + 1, Bounds.Bottom + 6, Bounds.Left + 1, Bounds.Top + 3);
        innerPath.AddLine(Bounds.Left + 1, Bounds.Top + 3, Bounds.Left + 3, Bounds.Top + 1);
        innerPath.AddLine(Bounds.Left + 3, Bounds.Top + 1, Bounds.Right - 3, Bounds.Top + 1);
        innerPath.AddLine(Bounds.Right - 3, Bounds.Top + 1, Bounds.Right - 1, Bounds.Top + 3);
        innerPath.AddLine(Bounds.Right - 1, Bounds.Top + 2, Bounds.Right - 1, Bounds.Bottom + 6);
        
        graphics.DrawPath(highlightPen, innerPath);
        borderPen.Dispose();
        highlightPen.Dispose();
        outerPath.Dispose();
        innerPath.Dispose();
        {
            // Centring uses Bounds.Height + 6. For example, a height of 20 and an icon height of
            // 16 give Top + (26 - 16) / 2 = Top + 5.
            var imageTop = Bounds.Top + (Bounds.Height + 6 - OwnerDrawBase.m_iconHeight)/2;
            var textSize = graphics.MeasureString(this.Path, Font, new SizeF(Bounds.Width, Bounds.Height + 6));
            var textTop = Bounds.Top + (Bounds.Height + 6 - textSize.Height)/2;
            const int imageLeft = 2 + OwnerDrawBase.LeftImageOffset;
            // The icon is drawn only if Width leaves room for it at imageLeft plus a second icon
            // width and margins; otherwise it is skipped.
            if (Width >= imageLeft + 2*OwnerDrawBase.m_iconWidth + 2 + OwnerDrawBase.LeftImageOffset)
            {
                graphics.DrawImage(Image, Bounds.Left + imageLeft, imageTop, OwnerDrawBase.m_iconWidth, OwnerDrawBase.m_iconHeight);
            }

            const int textLeft = 2 + OwnerDrawBase.m_iconWidth + 2*OwnerDrawBase.LeftImageOffset;
            // The text starts right of the icon slot. If Path plus the trailing margin does not
            // fit, no text is drawn at all.
            if (Width >= textLeft + captionSize.Width + OwnerDrawBase.m_iconWidth + 2 + OwnerDrawBase.LeftImageOffset)
            {
                graphics.DrawString(Path, Font,
                    SystemBrushes.ControlText,
                    Bounds.Left + textLeft, textTop);
            }
        }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
        // The components container is released only on an explicit dispose, and base.Dispose runs
        // in both cases.
        if (disposing)
        {
            if (components != null)
                components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
    }
    #endregion
}
