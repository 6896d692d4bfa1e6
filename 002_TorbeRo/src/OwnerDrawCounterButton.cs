using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.ComponentModel.Design.Serialization;
using TorbeRo.Explorer.Console.Properties;
using TextData;

/// <summary>
/// Owner-drawn tab showing processed count over total, an error count when there are errors, and a
/// close image at the right edge.
/// </summary>
public class OwnerDrawCounterButton : OwnerDrawBase
{
    private int _itemCount;
    private int _errorCount;
    private int _warningCount;
    private int _infoCount;
    private System.ComponentModel.IContainer components;

    public OwnerDrawCounterButton()
    {
        InitializeComponent();
    }

    public OwnerDrawCounterButton(System.ComponentModel.IContainer container)
    {
        //Required for Windows.Forms Class Composition Designer support
        container.Add(this);

        InitializeComponent();
    }

    public int ItemCount
    {
        get
        {
            return _itemCount;
        }
    }

    public void SetItemCount(int value)
    {
        _itemCount = value;
    }

    public int ErrorCount
    {
        get
        {
            return _errorCount;
        }
    }

    public void SetErrorCount(int value)
    {
        _errorCount = value;
    }

    public int WarningCount
    {
        get
        {
            return _warningCount;
        }
    }

    public void SetWarningCount(int value)
    {
        _warningCount = value;
    }

    public int InfoCount
    {
        get
        {
            return _infoCount;
        }
    }

    public void SetInfoCount(int value)
    {
        _infoCount = value;
    }

    protected int TotalCount
    {
        // Sum of all four counters; with 3 items, 1 error, 0 warnings and 2 infos the text reads 3
        // of 6.
        get
        {
            return ItemCount + ErrorCount + WarningCount + InfoCount;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    public override void PaintTab(Graphics g, Rectangle rectangle, int columns, int column, bool enable, bool hasFocus)
    {
        // Turns on fit-to-content sizing, so the Width line below always takes the measured width
        // and never the column split.
        IsTabWide = true;
        int rightMargin = 2;
        int colonMargin = 3;
        int imageMargin = rightMargin + colonMargin;

        Pen borderPen = new Pen(System.Drawing.Color.FromArgb(96, 96, 96));
        Pen highlightPen = new Pen(System.Drawing.Color.FromArgb(255, 255, 255));

        string plainText = string.Format(Resources.str0of1, ItemCount, TotalCount);
        GraphicsPath graphicsPath = new GraphicsPath();
        SizeF plainTextSize = g.MeasureString(plainText, Font);
        // Zero width when there are no errors, so that text adds nothing to the width.
        SizeF errorsSize = (ErrorCount > 0) ? g.MeasureString(ErrorCount.ToString(), Font) : new SizeF(0, 0);

        // Adds room for a third image and a second margin only when the error section is drawn;
        // the xJ factor is 3 in both cases.
        int pathPixelWidth = OwnerDrawBase.m_iconWidth * ((ErrorCount > 0) ? 3 : 2) + OwnerDrawBase.LeftImageOffset * ((ErrorCount > 0) ? 3 : 3) + imageMargin * ((ErrorCount > 0) ? 2 : 1);

        // Width is set during painting, so the item resizes itself to fit the text each time it is
        // drawn.
        Width = IsTabWide ? pathPixelWidth + (int)plainTextSize.Width + (int)errorsSize.Width : (columns - 10) / column - 6;

        // The outline starts and ends 7 pixels below the bounds and leaves the bottom open, so the
        // tab seems to run into the strip below.
        graphicsPath.AddLine(Bounds.Left, Bounds.Bottom + 7, Bounds.Left, Bounds.Top + 2);
        graphicsPath.AddLine(Bounds.Left, Bounds.Top + 2, Bounds.Left + 2, Bounds.Top);
        graphicsPath.AddLine(Bounds.Left + 2, Bounds.Top, Bounds.Right - 2, Bounds.Top);
        graphicsPath.AddLine(Bounds.Right - 2, Bounds.Top, Bounds.Right, Bounds.Top + 2);
        graphicsPath.AddLine(Bounds.Right, Bounds.Top + 2, Bounds.Right, Bounds.Bottom + 7);

        // Winding fill fills the whole open outline as one shape.
        graphicsPath.FillMode = FillMode.Winding;

        LinearGradientBrush linearGradientBrush;

        // A lighter gradient is used when enable is true, a mid-grey one when IsMouseOverVisible, Enabled and
        // focus are all set, and a darker one otherwise.
        if (enable)
        {
            linearGradientBrush = new LinearGradientBrush(new Rectangle(Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom + 5), System.Drawing.Color.FromArgb(229, 230, 229), System.Drawing.Color.FromArgb(255, 255, 255), LinearGradientMode.Vertical);
            g.FillPath(linearGradientBrush, graphicsPath);
        }
        else if (IsMouseOverVisible && Enabled && hasFocus == true)
        {
            linearGradientBrush = new LinearGradientBrush(new Rectangle(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom - 1), System.Drawing.Color.FromArgb(181, 181, 181), System.Drawing.Color.FromArgb(218, 218, 218), LinearGradientMode.Vertical);
            g.FillPath(linearGradientBrush, graphicsPath);
        }
        else
        {
            linearGradientBrush = new LinearGradientBrush(new Rectangle(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom - 1), System.Drawing.Color.FromArgb(158, 158, 158), System.Drawing.Color.FromArgb(197, 198, 197), LinearGradientMode.Vertical);
            g.FillPath(linearGradientBrush, graphicsPath);
        }

        g.DrawPath(borderPen, graphicsPath);

        GraphicsPath graphicsPathHighlight = new GraphicsPath();

        graphicsPathHighlight.AddLine(Bounds.Left + 1, Bounds.Bottom + 6, Bounds.Left + 1, Bounds.Top + 3);
        graphicsPathHighlight.AddLine(Bounds.Left + 1, Bounds.Top + 3, Bounds.Left + 3, Bounds.Top + 1);
        graphicsPathHighlight.AddLine(Bounds.Left + 3, Bounds.Top + 1, Bounds.Right - 3, Bounds.Top + 1);
        graphicsPathHighlight.AddLine(Bounds.Right - 3, Bounds.Top + 1, Bounds.Right - 1, Bounds.Top + 3);
        graphicsPathHighlight.AddLine(Bounds.Right - 1, Bounds.Top + 2, Bounds.Right - 1, Bounds.Bottom + 6);
        g.DrawPath(highlightPen, graphicsPathHighlight);

        // Centres the images over the height plus the 6 extra pixels that the outline reaches
        // below.
        int imageTopOffset = Bounds.Top + (Bounds.Height + 6 - OwnerDrawBase.m_iconHeight) / 2;
        SizeF textSize = g.MeasureString(StringTable.Ev(), Font, new SizeF(Bounds.Width, Bounds.Height + 6));
        float textTopOffset = Bounds.Top + (Bounds.Height + 6 - textSize.Height) / 2;

        int leftOffset = 2 + OwnerDrawBase.LeftImageOffset;

        // Each part is drawn only if the part and room for the close image still fit in Width, so
        // a narrow tab drops parts from the right first.
        if (Width >= leftOffset + OwnerDrawBase.m_iconWidth * 2 + 2 + OwnerDrawBase.LeftImageOffset)
        {
            g.DrawImage(Resources.ok, Bounds.Left + leftOffset, imageTopOffset, OwnerDrawBase.m_iconWidth, OwnerDrawBase.m_iconHeight);
        }

        int leftTextOffset = leftOffset + OwnerDrawBase.m_iconWidth + rightMargin;
        if (Width >= leftTextOffset + plainTextSize.Width + OwnerDrawBase.m_iconWidth + 2 + OwnerDrawBase.LeftImageOffset)
        {
            g.DrawString(plainText, Font, new SolidBrush(System.Drawing.SystemColors.ControlText), Bounds.Left + leftTextOffset, textTopOffset);
        }

        if (ErrorCount > 0)
        {
            // The error section starts right after the measured count text plus the colon margin.
            int leftErrorOffset = (int)(leftTextOffset + plainTextSize.Width + colonMargin);
            if (Width >= leftErrorOffset + OwnerDrawBase.m_iconWidth * 2 + 2 + OwnerDrawBase.LeftImageOffset)
            {
                g.DrawImage(Resources.error1, Bounds.Left + leftErrorOffset, imageTopOffset, OwnerDrawBase.m_iconWidth, OwnerDrawBase.m_iconHeight);
            }

            int leftErrorTextOffset = leftErrorOffset + OwnerDrawBase.m_iconWidth + rightMargin;
            if (Width >= leftErrorTextOffset + errorsSize.Width + OwnerDrawBase.m_iconWidth + 2 + OwnerDrawBase.LeftImageOffset)
            {
                g.DrawString(ErrorCount.ToString(), Font, new SolidBrush(System.Drawing.SystemColors.ControlText), Bounds.Left + leftErrorTextOffset, textTopOffset);
            }
        }

        int pixelRightOffset = Bounds.Right - 2 - OwnerDrawBase.LeftImageOffset - OwnerDrawBase.m_iconWidth;
        // When the tab is narrower than the close image and its padding, the image is pinned flush
        // to the right edge.
        if (Width < 2 + OwnerDrawBase.LeftImageOffset + OwnerDrawBase.m_iconWidth)
        {
            pixelRightOffset = Bounds.Right - OwnerDrawBase.m_iconWidth;
        }
        // m_closeMouseOver chooses the hover image for the close button.
        if (m_closeMouseOver)
        {
            g.DrawImage(Resources.close_over, pixelRightOffset, imageTopOffset, OwnerDrawBase.m_iconWidth, OwnerDrawBase.m_iconHeight);
        }
        else
        {
            g.DrawImage(Resources.close, pixelRightOffset, imageTopOffset, OwnerDrawBase.m_iconWidth, OwnerDrawBase.m_iconHeight);
        }
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        AutoSize = false;
        BackColor = System.Drawing.Color.Transparent;
        CheckOnClick = true;
        ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
        Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
        Size = new System.Drawing.Size(60, 18);
    }

    #endregion
}
