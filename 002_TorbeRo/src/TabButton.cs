/*
 * Draws tool-strip tabs by hand. Each tab shows an image, a path label, a compare or arrow glyph,
 * an optional icon, a caption and a close button, or a single new-tab glyph instead. The full
 * labels live in LeftText and RightText. FitLabels shortens them into Path and Caption to fit the
 * current Width, and ReloadLabels copies them back and sets IsTabWide so the next PaintTab sizes
 * the tab to its text. PaintTab may also rewrite Width before drawing, so fitting depends on the
 * width set by the last paint. ReportTabButton is a one-label variant with its own paint and fit
 * logic.
 */
#region Using

using System;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing;

using System.Windows.Forms;
using System.Collections.Generic;
using TorbeRo.Explorer.Console.Properties;
using System.Windows.Forms.VisualStyles;

using System.IO;



#endregion

/// <summary>
/// Keeps two label pairs: the untruncated LeftText and RightText, used for the tooltip and for wide
/// layout, and the displayed Path and Caption, which FitLabels may shorten.
/// </summary>
[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
public class TabButton : OwnerDrawBase
{
  #region Variables

  #region Protected

  /// <summary>
  /// Full left label, never null once written through a setter. It is protected so that
  /// ReportTabButton's hiding properties can write it directly.
  /// </summary>
  protected string LeftLabelText;
  protected string RightLabelText;

  #endregion

  #region Private

  /// <summary>
  /// Backing fields of the displayed labels Path (strLeft) and Caption (strRight).
  /// </summary>
  private string strLeft;
  private string strRight;
  private System.Drawing.Image imgIcon;
  private System.ComponentModel.IContainer components;
  /// <summary>
  /// Selects which glyph PaintTab draws between the path text and the icon.
  /// </summary>
  private bool compareMode;
  /// <summary>
  /// Pixel allowance for images and gaps. Wide layout adds it to the text widths, and FitLabels
  /// subtracts it from Width to get the text budget.
  /// </summary>
  private const int minWidth = 96;

  #endregion

  /// <summary>
  /// Wide width from the last MeasureWidth call, without the left margin.
  /// </summary>
  public int TabWidth;
  public TabPair Tracker;
  public Control ParentControl;
  #endregion

  #region Properties

  public bool Compared
  {
    get
    {
      return compareMode;
    }
    set
    {
      compareMode = value;
    }
  }
  public string LeftText
  {
    get
    {
      return LeftLabelText;
    }
    set
    {
      LeftLabelText = value != null ? value : string.Empty;
      // Both setters rebuild the tooltip from both full labels. The tooltip therefore shows
      // untruncated text even when the tab shows shortened labels, and setting the sides in either
      // order gives the same final tooltip.
      this.ToolTipText = LeftLabelText + TextData.StringTable.ToolTipSeparator() + RightLabelText;
    }
  }
  public string RightText
  {
    get
    {
      return RightLabelText;
    }
    set
    {
      RightLabelText = value != null ? value : string.Empty;
      this.ToolTipText = LeftLabelText + TextData.StringTable.ToolTipSeparator() + RightLabelText;
    }
  }

  /// <summary>
  /// Only the new-tab marker changes the tooltip here, to the new-tab resource string. Any other
  /// value leaves the tooltip built by LeftText and RightText.
  /// </summary>
  public string Path
  {
    get
    {
      return strLeft;
    }
    set
    {
      strLeft = value != null ? value : string.Empty;

      if (value == TextData.StringTable.NewTabMarker())
        this.ToolTipText = TorbeRo.Explorer.Console.Properties.Resources.strNewTab;
    }
  }

  public string Caption
  {
    get
    {
      return strRight;
    }
    set
    {
      strRight = value != null ? value : string.Empty;
    }
  }
  public System.Drawing.Image Icon
  {
    get
    {
      return imgIcon;
    }
    set
    {
      imgIcon = value;
    }
  }

  #endregion


  public override void PaintTab(Graphics g, Rectangle r, int AvailWidth, int MaxTabPerRow, bool Selected, bool Over)
  {
    Pen blackPen = new Pen(Color.FromArgb(0x60, 0x60, 0x60));
    Pen whitePen = new Pen(Color.FromArgb(0xFF, 0xFF, 0xFF));
    GraphicsPath path = new GraphicsPath();
    SizeF textSize = g.MeasureString(Path, this.Font), textLeftSize = g.MeasureString(Caption, this.Font);

    if (!this.IsSelectedTabCloseVisible)
    {
      // Narrow mode splits the row evenly. For example, AvailWidth 810 and MaxTabPerRow 4 give
      // (810 - 10) / 4 - 6 = 194. Wide mode uses 96 plus both text widths, so widths of 120 and 60
      // give 276.
      this.Width = IsTabWide ? (minWidth + (int)textSize.Width + (int)textLeftSize.Width) : (AvailWidth - 2 * 5) / MaxTabPerRow - 3 * 2;
    }

    // Open outline with 2-pixel chamfered top corners. Both sides run 7 pixels past Bounds.Bottom
    // and no bottom edge is added.
    path.AddLine(this.Bounds.Left, this.Bounds.Bottom + 7, this.Bounds.Left, this.Bounds.Top + 2);
    path.AddLine(this.Bounds.Left, this.Bounds.Top + 2, this.Bounds.Left + 2, this.Bounds.Top);
    path.AddLine(this.Bounds.Left + 2, this.Bounds.Top, this.Bounds.Right - 2, this.Bounds.Top);
    path.AddLine(this.Bounds.Right - 2, this.Bounds.Top, this.Bounds.Right, this.Bounds.Top + 2);
    path.AddLine(this.Bounds.Right, this.Bounds.Top + 2, this.Bounds.Right, this.Bounds.Bottom + 7);
    path.FillMode = FillMode.Winding;

    // Fill choice: a light gradient when selected, a middle one when hovered (needs
    // IsMouseOverVisible, Enabled and Over), otherwise the darkest.
    if (Selected)
    {
      using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(this.Bounds.Left, this.Bounds.Top, this.Bounds.Right, this.Bounds.Bottom + 5), Color.FromArgb(0xe5, 0xe6, 0xE5), Color.FromArgb(0xFF, 0xFF, 0xFF), LinearGradientMode.Vertical)) g.FillPath(brush, path);
    }
    else if (IsMouseOverVisible && this.Enabled && Over != false)
    {
      using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(r.Left, r.Top, r.Right, r.Bottom - 1), Color.FromArgb(0xb5, 0xb5, 0xb5), Color.FromArgb(0xda, 0xda, 0xda), LinearGradientMode.Vertical)) g.FillPath(brush, path);
    }
    else
    {
      using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(r.Left, r.Top, r.Right, r.Bottom - 1), Color.FromArgb(0x9e, 0x9e, 0x9e), Color.FromArgb(0xc5, 0xc6, 0xc5), LinearGradientMode.Vertical)) g.FillPath(brush, path);
    }

    g.DrawPath(blackPen, path);

    // White highlight inset one pixel inside the dark outline.
    GraphicsPath path2 = new GraphicsPath();

    path2.AddLine(this.Bounds.Left + 1, this.Bounds.Bottom + 6, this.Bounds.Left + 1, this.Bounds.Top + 3);
    path2.AddLine(this.Bounds.Left + 1, this.Bounds.Top + 3, this.Bounds.Left + 3, this.Bounds.Top + 1);
    path2.AddLine(this.Bounds.Left + 3, this.Bounds.Top + 1, this.Bounds.Right - 3, this.Bounds.Top + 1);
    path2.AddLine(this.Bounds.Right - 3, this.Bounds.Top + 1, this.Bounds.Right - 1, this.Bounds.Top + 3);
    path2.AddLine(this.Bounds.Right - 1, this.Bounds.Top + 2, this.Bounds.Right - 1, this.Bounds.Bottom + 6);

    g.DrawPath(whitePen, path2);
    // The pens and paths are disposed here by hand. The brushes above are released by their using
    // blocks.
    blackPen.Dispose();
    whitePen.Dispose();
    path.Dispose();
    path2.Dispose();

    // Centres icons in a band 6 pixels taller than the bounds. For example, Height 23 and a
    // 16-pixel icon give (23 + 6 - 16) / 2 = 6 with integer division.
    int y = this.Bounds.Top + (this.Bounds.Height + 6 - m_iconHeight) / 2;

    // Text is centred vertically in the same enlarged band as the icons.
    SizeF mesSzTxtLeft = g.MeasureString(Path, this.Font, new SizeF(this.Bounds.Width, this.Bounds.Height + 6));
    float yTxt = this.Bounds.Top + (float)(this.Bounds.Height + 6 - mesSzTxtLeft.Height) / 2;

    // Each element is drawn only if Width leaves room for it plus about one more icon slot. The
    // checks are independent, so a narrow tab can show an element to the right while dropping one
    // to its left.
    if (!IsSelectedTabCloseVisible)
    {
      int x = 2 + LeftImageOffset;
      // For example, LeftImageOffset 4 and a 16-pixel icon give x = 6, so the image needs Width of
      // at least 6 + 32 + 2 + 4 = 44.
      if (Width >= x + 2 * m_iconWidth + 2 + LeftImageOffset)
        g.DrawImage(this.Image, this.Bounds.Left + x, y, m_iconWidth, m_iconHeight);

      // The glyph follows the image and the path text. With a 16-pixel icon, offset 4 and text 100
      // wide: 2 + 16 + 100 + 12 = 130.
      int xIcon = (int)(2 + m_iconWidth + textSize.Width + 3 * LeftImageOffset);

      if (Width >= xIcon + 2 * m_iconWidth + 2 + LeftImageOffset)
      {
        using (Bitmap icon = Compared ? Resources.compare_small : Resources.arrow)
        {
          // Centres a glyph of a different height inside the icon row.
          int yIcon = (m_iconHeight - icon.Height) / 2;
          g.DrawImage(icon, this.Bounds.Left + xIcon, y + yIcon, icon.Width, icon.Height);
        }
      }

      // One icon width and one offset past the glyph: 150 in the same example. Nothing is drawn
      // when Icon is null.
      int xRightIcon = (int)(2 + 2 * m_iconWidth + textSize.Width + 4 * LeftImageOffset);

      if (Width >= xRightIcon + 2 * m_iconWidth + 2 + LeftImageOffset && this.Icon != null)
        g.DrawImage(this.Icon, this.Bounds.Left + xRightIcon, y, m_iconWidth, m_iconHeight);

      int xPosLeft = 2 + m_iconWidth + 2 * LeftImageOffset;

      if (Width >= xPosLeft + textSize.Width + m_iconWidth + 2 + LeftImageOffset)
        g.DrawString(Path, this.Font, SystemBrushes.ControlText, this.Bounds.Left + xPosLeft, yTxt);

      // Caption starts after the image, glyph and icon: 2 + 48 + 100 + 20 = 170 in the same
      // example.
      int xPos = (int)(2 + 3 * m_iconWidth + textSize.Width + 5 * LeftImageOffset);

      if (Width >= xPos + textLeftSize.Width + m_iconWidth + 2 + LeftImageOffset)
        g.DrawString(Caption, this.Font, SystemBrushes.ControlText, this.Bounds.Left + xPos, yTxt);

      // The close button appears only when more than three tabs fit per row. If the tab is too
      // narrow for the inset, the button sits flush against the right edge.
      if (MaxTabPerRow > 3)
      {
        int xClose = this.Bounds.Right - 2 - LeftImageOffset - m_iconWidth;
        if (Width < 2 + LeftImageOffset + m_iconWidth)
          xClose = this.Bounds.Right - m_iconWidth;

        if (m_closeMouseOver)
          using (Bitmap image = TorbeRo.Explorer.Console.Properties.Resources.close_over) g.DrawImage(image, xClose, y, m_iconWidth, m_iconHeight);
        else
          using (Bitmap image = TorbeRo.Explorer.Console.Properties.Resources.close) g.DrawImage(image, xClose, y, m_iconWidth, m_iconHeight);
      }
    }
    else
    {
      // The new-tab state shows only the new-tab bitmap, centred horizontally.
      using (Bitmap image = TorbeRo.Explorer.Console.Properties.Resources.new_tab) g.DrawImage(image, this.Bounds.Left + (this.Bounds.Width - m_iconWidth) / 2, y, m_iconWidth, m_iconHeight);
    }
  }

  #region Constructors

  public TabButton()
  {
    InitializeComponent();
  }
  #endregion

  #region Methods

  public override int MeasureWidth(Graphics g)
  {
    SizeF mesLeftText = g.MeasureString(LeftText, this.Font);
    SizeF mesRightText = g.MeasureString(RightText, this.Font);

    if (!IsSelectedTabCloseVisible)
    {
      // This uses the same minWidth allowance as PaintTab. It measures the full LeftText and
      // RightText, not the shortened Path and Caption.
      TabWidth = minWidth + (int)mesLeftText.Width + (int)mesRightText.Width;
      // Margin.Left is added to the returned value but not to TabWidth. For example, 96 + 150 + 80
      // = 326 is stored, and 332 is returned with the default margin of 6.
      return TabWidth + this.Margin.Left;
    }
    else
      return base.MeasureWidth(g);
  }

  public override void ReloadLabels()
  {
    // IsTabWide is set even for the new-tab state, but the labels are copied only for a normal
    // tab, so its Path keeps the marker.
    IsTabWide = true;
    if (!IsSelectedTabCloseVisible)
    {
      Path = LeftText;
      Caption = RightText;
    }
  }

  public override void FitLabels(Graphics g)
  {
    // IsTabWide is cleared before the early return, so the next PaintTab uses the even-split width
    // in either case.
    IsTabWide = false;
    // The budget is the tab width less the minWidth allowance that PaintTab keeps for icons and
    // gaps.
    int avalWid = this.Width - minWidth;

    if (IsSelectedTabCloseVisible)
      return;


    string strPath = LeftText ?? string.Empty;
    string strLabel = RightText ?? string.Empty;

    // First pass: drop three characters, then append the ellipsis text if more than one character
    // remains. Strings of three characters or fewer are kept whole.
    if (strPath.Length > 3)
      strPath = strPath.Remove(strPath.Length - 3);

    if (strLabel.Length > 3)
      strLabel = strLabel.Remove(strLabel.Length - 3);

    if (strPath.Length > 1)
      strPath += TextData.StringTable.EllipsisText();

    if (strLabel.Length > 1)
      strLabel += TextData.StringTable.EllipsisText();

    SizeF szTxtLeft = g.MeasureString(strPath, this.Font);
    SizeF szTxtRight = g.MeasureString(strLabel, this.Font);

    // When Width is 96 or less the budget is not positive, so the loop is skipped and the
    // first-pass labels are kept.
    while (avalWid > 0 && (szTxtLeft.Width + szTxtRight.Width) > avalWid)
    {
      // Each pass shortens both sides. Above four characters it removes the fourth character from
      // the end, keeping the last three. For example, "abcdefgh" becomes "abcdfgh". Shorter
      // strings lose their last character and finally become empty.
      if (strPath.Length > 4)
        strPath = strPath.Remove(strPath.Length - 4, 1);
      else
        if (strPath.Length > 1)
          strPath = strPath.Remove(strPath.Length - 1, 1);
        else
          strPath = string.Empty;

      if (strLabel.Length > 4)
        strLabel = strLabel.Remove(strLabel.Length - 4, 1);
      else
        if (strLabel.Length > 1)
          strLabel = strLabel.Remove(strLabel.Length - 1, 1);
        else
          strLabel = string.Empty;

      szTxtLeft = g.MeasureString(strPath, this.Font);
      szTxtRight = g.MeasureString(strLabel, this.Font);
    }

    // Only the displayed labels change. LeftText and RightText stay whole for ReloadLabels and the
    // tooltip.
    Path = strPath;
    Caption = strLabel;
  }

  /// <summary>
  /// The left margin of 6 is what MeasureWidth adds to its result. CheckOnClick makes a click
  /// toggle the tab's checked state.
  /// </summary>
  private void InitializeComponent()
  {
    this.AutoSize = false;
    this.BackColor = Color.Transparent;
    this.CheckOnClick = true;
    this.ForeColor = Color.FromArgb(44, 90, 154);
    this.Margin = new Padding(6, 1, 0, 2);
    this.Size = new Size(60, 23);
  }

  #endregion
}

/// <summary>
/// Single-label tab: the right text is discarded, Caption is always empty and the tooltip is the
/// left text alone. These properties hide rather than override, so code holding a TabButton
/// reference still reaches the base versions.
/// </summary>
public class ReportTabButton : TabButton
{
  /// <summary>
  /// Created in InitializeComponent and released in Dispose.
  /// </summary>
  private System.ComponentModel.IContainer components = null;

  #region Properties

  #region LeftText
  public new string LeftText
  {
    get
    {
      return LeftLabelText;
    }
    set
    {
      LeftLabelText = value != null ? value : string.Empty;
      this.ToolTipText = LeftLabelText;
    }
  }
  #endregion

  #region RightText
  public new string RightText
  {
    get
    {
      return string.Empty;
    }
    set
    {
      // The incoming value is ignored, and any right label already stored is cleared.
      RightLabelText = string.Empty;
      this.ToolTipText = LeftLabelText;
    }
  }
  #endregion

  #region Caption
  public new string Caption
  {
    get
    {
      return string.Empty;
    }
  }
  #endregion

  #endregion

  #region Constructors

  public ReportTabButton()
  {
    InitializeComponent();
  }

  public ReportTabButton(System.ComponentModel.IContainer container)
  {
    // The container must be non-null, since the button adds itself to it before initializing.
    container.Add(this);
    InitializeComponent();
  }
  #endregion

  #region Methods

  #region ToolStripItem Members

  #region PaintTab(Graphics g, Rectangle r, int AvailWidth, int MaxTabPerRow, bool Selected, bool Over)
  public override void PaintTab(Graphics g, Rectangle r, int AvailWidth, int MaxTabPerRow, bool Selected, bool Over)
  {
    Pen blackPen = new Pen(Color.FromArgb(0x60, 0x60, 0x60));
    Pen whitePen = new Pen(Color.FromArgb(0xFF, 0xFF, 0xFF));
    GraphicsPath path = new GraphicsPath();
    SizeF textSize = g.MeasureString(Path, this.Font), textLeftSize = g.MeasureString(Caption, this.Font);

    // Resizing is skipped for an empty Path as well as for the new-tab marker. The wide allowance
    // here is the local 56, not the class constant of 96.
    if (!string.IsNullOrEmpty(Path) && !Path.Equals(TextData.StringTable.NewTabMarker()))
    {
      int minWidth = 56;

      this.Width = IsTabWide ? (minWidth + (int)textSize.Width + (int)textLeftSize.Width) : (AvailWidth - 2 * 5) / MaxTabPerRow - 3 * 2;
    }

    path.AddLine(this.Bounds.Left, this.Bounds.Bottom + 7, this.Bounds.Left, this.Bounds.Top + 2);
    path.AddLine(this.Bounds.Left, this.Bounds.Top + 2, this.Bounds.Left + 2, this.Bounds.Top);
    path.AddLine(this.Bounds.Left + 2, this.Bounds.Top, this.Bounds.Right - 2, this.Bounds.Top);
    path.AddLine(this.Bounds.Right - 2, this.Bounds.Top, this.Bounds.Right, this.Bounds.Top + 2);
    path.AddLine(this.Bounds.Right, this.Bounds.Top + 2, this.Bounds.Right, this.Bounds.Bottom + 7);
    path.FillMode = FillMode.Winding;

    if (Selected)
    {
      using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(this.Bounds.Left, this.Bounds.Top, this.Bounds.Right, this.Bounds.Bottom + 5), Color.FromArgb(0xe5, 0xe6, 0xE5), Color.FromArgb(0xFF, 0xFF, 0xFF), LinearGradientMode.Vertical)) g.FillPath(brush, path);
    }
    else if (IsMouseOverVisible && this.Enabled && Over != false)
    {
      using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(r.Left, r.Top, r.Right, r.Bottom - 1), Color.FromArgb(0xb5, 0xb5, 0xb5), Color.FromArgb(0xda, 0xda, 0xda), LinearGradientMode.Vertical)) g.FillPath(brush, path);
    }
    else
    {
      using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(r.Left, r.Top, r.Right, r.Bottom - 1), Color.FromArgb(0x9e, 0x9e, 0x9e), Color.FromArgb(0xc5, 0xc6, 0xc5), LinearGradientMode.Vertical)) g.FillPath(brush, path);
    }

    g.DrawPath(blackPen, path);

    GraphicsPath path2 = new GraphicsPath();

    path2.AddLine(this.Bounds.Left + 1, this.Bounds.Bottom + 6, this.Bounds.Left + 1, this.Bounds.Top + 3);
    path2.AddLine(this.Bounds.Left + 1, this.Bounds.Top + 3, this.Bounds.Left + 3, this.Bounds.Top + 1);
    path2.AddLine(this.Bounds.Left + 3, this.Bounds.Top + 1, this.Bounds.Right - 3, this.Bounds.Top + 1);
    path2.AddLine(this.Bounds.Right - 3, this.Bounds.Top + 1, this.Bounds.Right - 1, this.Bounds.Top + 3);
    path2.AddLine(this.Bounds.Right - 1, this.Bounds.Top + 2, this.Bounds.Right - 1, this.Bounds.Bottom + 6);

    g.DrawPath(whitePen, path2);
    blackPen.Dispose();
    whitePen.Dispose();
    path.Dispose();
    path2.Dispose();

    int y = this.Bounds.Top + (this.Bounds.Height + 6 - m_iconHeight) / 2;

    SizeF mesSzTxtLeft = g.MeasureString(Path, this.Font, new SizeF(this.Bounds.Width, this.Bounds.Height + 6));
    float yTxt = this.Bounds.Top + (float)(this.Bounds.Height + 6 - mesSzTxtLeft.Height) / 2;

    // The branch is chosen from the Path value, not from IsSelectedTabCloseVisible as in the base
    // class. Only the image and the path text are laid out.
    if (Path != TextData.StringTable.NewTabMarker())
    {
      int x = 2 + LeftImageOffset;
      if (Width >= x + 2 * m_iconWidth + 2 + LeftImageOffset)
        g.DrawImage(this.Image, this.Bounds.Left + x, y, m_iconWidth, m_iconHeight);

      int xPos = (2 + m_iconWidth + 2 * LeftImageOffset);
      if (Width >= xPos + textSize.Width + m_iconWidth + 2 + LeftImageOffset)
        g.DrawString(Path, this.Font, SystemBrushes.ControlText, this.Bounds.Left + xPos, yTxt);

      if (MaxTabPerRow > 3)
      {
        int xClose = this.Bounds.Right - 2 - LeftImageOffset - m_iconWidth;
        if (Width < 2 + LeftImageOffset + m_iconWidth)
          xClose = this.Bounds.Right - m_iconWidth;

        if (m_closeMouseOver)
          using (Bitmap image = TorbeRo.Explorer.Console.Properties.Resources.close_over) g.DrawImage(image, xClose, y, m_iconWidth, m_iconHeight);
        else
          using (Bitmap image = TorbeRo.Explorer.Console.Properties.Resources.close) g.DrawImage(image, xClose, y, m_iconWidth, m_iconHeight);
      }
    }
    else
    {
      using (Bitmap image = TorbeRo.Explorer.Console.Properties.Resources.new_tab) g.DrawImage(image, this.Bounds.Left + (this.Bounds.Width - m_iconWidth) / 2, y, m_iconWidth, m_iconHeight);
    }
  }
  #endregion

  #region FitLabels(Graphics g)

  public override void FitLabels(Graphics g)
  {
    IsTabWide = false;
    // The budget reserves 50 pixels rather than 96, and this method has no early return for the
    // new-tab state.
    int avalWid = this.Width - 50;

    string strLeft = LeftText ?? string.Empty;
    string strRight = RightText ?? string.Empty;

    if (strLeft.Length > 3)
      strLeft = strLeft.Remove(strLeft.Length - 3);

    // RightText always yields an empty string here, so strRight stays empty and adds nothing to
    // the measured width.
    if (strRight.Length > 3)
      strRight = strRight.Remove(strRight.Length - 3);

    if (strLeft.Length > 1)
      strLeft += TextData.StringTable.EllipsisText();

    if (strRight.Length > 1)
      strRight += TextData.StringTable.EllipsisText();

    SizeF szTxtLeft = g.MeasureString(strLeft, this.Font);
    SizeF szTxtRight = g.MeasureString(strRight, this.Font);

    // Only the left label is shortened each pass, using the same fourth-from-end rule as the base
    // class.
    while (avalWid > 0 && (szTxtLeft.Width + szTxtRight.Width) > avalWid)
    {
      if (strLeft.Length > 4)
        strLeft = strLeft.Remove(strLeft.Length - 4, 1);
      else
        if (strLeft.Length > 1)
          strLeft = strLeft.Remove(strLeft.Length - 1, 1);
        else
          strLeft = string.Empty;

      szTxtLeft = g.MeasureString(strLeft, this.Font);
      szTxtRight = g.MeasureString(strRight, this.Font);
    }

    // Only Path is written. Caption is fixed empty by its hiding property.
    Path = strLeft;
  }

  #endregion

  #endregion

  protected override void Dispose(bool disposing)
  {
    // Releases the container created in InitializeComponent before the base class disposes.
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }
  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
  }

  #endregion
}
