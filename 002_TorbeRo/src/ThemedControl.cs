/*
 * Paints a Button entirely by hand according to a three-value state that mouse and focus events
 * move between Normal, Focused and Push. Each assignment to ButtonState invalidates the control,
 * and OnPaint then picks a painter for the state. Every painter fills the background, strokes two
 * chamfered outlines from GetButtonPath and GetInnerButtonPath, and calls PaintContent to place
 * the text and image. The static colours are shared by all instances, while the instance colours
 * can differ per button. Subclasses may override the virtual painters or the mouse handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

public class ThemedControl : Button
{
    #region ButtonStates

    public enum ButtonStates
    {
        Normal,
        Push,
        Focused
    }
    #endregion

    private System.ComponentModel.Container components;

    /// <summary>
    /// The gradient colours are per instance. The static border and highlight colours are shared,
    /// so changing one recolours every button.
    /// </summary>
    /// <summary>
    /// The gradient of a themed block (ThemedDropDown's background), shared by every block.
    /// </summary>
    public static Color BlockColorStart = Color.FromArgb(244, 218, 83);
    public static Color BlockColorEnd = Color.FromArgb(249, 246, 156);
    public Color NormalGradientStart = Color.FromArgb(244, 218, 83);
    public Color NormalGradientEnd = Color.FromArgb(249, 246, 156);
    public static Color BorderColor = Color.FromArgb(188, 188, 188);
    public static Color InnerBorderColor = Color.FromArgb(223, 223, 224);
    public static Color OuterBorderColor = Color.FromArgb(192, 190, 190);
    public static Color HighlightColor = Color.FromArgb(255, 255, 255);
    private Color buttonNormalBoldInnerBorderColorLT1 = Color.FromArgb(121, 121, 121);
    private Color buttonNormalInnerBlackBorderColorLT1 = Color.FromArgb(244, 228, 139);
    public Color ErrorColor = Color.Red;
    public Color IdleBackground = Color.WhiteSmoke;
    public Color PushGradientStart = Color.FromArgb(246, 178, 0);
    public Color PushGradientEnd = Color.FromArgb(253, 227, 119);
    protected Color DisabledBorderColor = Color.FromArgb(188, 188, 188);
    protected Color DisabledInnerBorderColor = Color.FromArgb(223, 223, 224);
    protected Color FocusInnerBorderColor = Color.FromArgb(214, 212, 214);
    protected Color DisabledBorder = Color.FromArgb(192, 190, 190);
    protected Color TextColor = Color.Black;
    protected Color PushTextColor = Color.Black;
    protected Color DisabledTextColor = Color.FromArgb(121, 120, 120);

    protected bool mouseOver;

    #region Constructors

    public ThemedControl()
    {
        InitializeComponent();

        // UserPaint makes OnPaint draw the whole control. DoubleBuffer together with
        // AllPaintingInWmPaint paints off-screen in one pass to avoid flicker.
        this.SetStyle(ControlStyles.DoubleBuffer, true);
        this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        this.SetStyle(ControlStyles.UserPaint, true);
        this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        this.SetStyle(ControlStyles.StandardDoubleClick, false);
        this.SetStyle(ControlStyles.Selectable, true);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        // components is never assigned in this class, so only a subclass or designer code can make
        // this branch run.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Method required for supporting the Designer. Do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThemedControl));

        this.BackColor = System.Drawing.SystemColors.Control;
        resources.ApplyResources(this, "button1");

        this.Font = new Font(TorbeRo.Explorer.Console.Properties.Resources.strTimesNewRomanConst, 8.25f, FontStyle.Underline);
        this.ForeColor = Color.Black;
        this.UseVisualStyleBackColor = false;
        this.ResumeLayout(false);

    }

    /// <summary>
    /// Builds a new StringFormat on each text change and disposes the old one. HotkeyPrefix.Show
    /// makes DrawString underline the mnemonic character instead of printing the ampersand. Until
    /// the first text change, textFormat is still null.
    /// </summary>
    protected override void OnTextChanged(EventArgs e)
    {
        if (textFormat != null) { textFormat.Dispose(); }

        textFormat = new StringFormat();
        textFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

        base.OnTextChanged(e);
    }



    /// <summary>
    /// The border paths are computed from Width and Height, so any resize requires a full repaint.
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
        this.Invalidate();
        base.OnSizeChanged(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        ButtonState = ButtonStates.Push;
        base.OnMouseDown(e);
    }

    /// <summary>
    /// Releasing over the button returns it to Focused (hover look), and releasing elsewhere
    /// returns it to Normal.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
        if (mouseOver)
            ButtonState = ButtonStates.Focused;
        else
            ButtonState = ButtonStates.Normal;

        base.OnMouseUp(e);
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        mouseOver = true;

        // Only a Normal button turns Focused, so entering while the mouse is held keeps the Push
        // look.
        if (ButtonState == ButtonStates.Normal)
            ButtonState = ButtonStates.Focused;

        base.OnMouseEnter(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        mouseOver = false;

        // A pushed button keeps Push after leaving and is only reset by the mouse-up.
        if (ButtonState == ButtonStates.Focused)
            ButtonState = ButtonStates.Normal;

        base.OnMouseLeave(e);

    }

    /// <summary>
    /// Keyboard focus follows the same rule as hovering: it lifts Normal to Focused and never
    /// overrides Push.
    /// </summary>
    protected override void OnGotFocus(EventArgs e)
    {
        if (ButtonState == ButtonStates.Normal)
            ButtonState = ButtonStates.Focused;

        base.OnGotFocus(e);

    }

    protected override void OnLostFocus(EventArgs e)
    {
        if (ButtonState == ButtonStates.Focused)
            ButtonState = ButtonStates.Normal;

        base.OnLostFocus(e);
    }

    /// <summary>
    /// PaintContent positions the image differently when the parent is a ThemedControl, so a new
    /// parent needs a repaint.
    /// </summary>
    protected override void OnParentChanged(EventArgs e)
    {
        this.Invalidate();
        base.OnParentChanged(e);
    }

    #endregion
    protected StringFormat textFormat;

    #region Protected Methods

    /// <summary>
    /// A new white brush is stored in backBrush on every paint, before any painter runs.
    /// PaintDisabled relies on this because it does not check for null.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.GammaCorrected;

        // Set bg colour
        backBrush = new SolidBrush(Color.White);

        if (this.Enabled)
        {
            //Base button for draw borders

            PaintNormal(e);
            PaintContent(e, TextColor, this.Font);

            // The state painters for Push and Focused fill the clip rectangle with backBrush
            // first, so they cover the base pass drawn just above.
            switch (ButtonState)
            {

                case ButtonStates.Normal:   //Normal button state
                    //Base button for draw borders

                    PaintNormal(e);
                    PaintContent(e, TextColor, this.Font);

                    break;

                case ButtonStates.Push:     //Pushed button state
                    PaintPushed(e);
                    break;

                case ButtonStates.Focused:  //Focused button state
                    PaintFocused(e);
                    break;

                default:
                    break;
            }
        } /* END IF  */
        else
        {
            PaintNormal(e);
            PaintDisabled(e);
        }

    }
    #endregion

    #region Properties

    /// <summary>
    /// The setter invalidates on every assignment, even when the value does not change.
    /// </summary>
    public ButtonStates ButtonState
    {
        get { return m_State; }
        set
        {
            m_State = value;
            Invalidate();
        }
    }

    /// <summary>
    /// Returns null until the first OnPaint has run.
    /// </summary>
    public Brush BackBrush
    {
        get { return backBrush; }
    }

    #endregion
    protected Brush backBrush;
    /// <summary>
    /// Fills only the clip rectangle, then strokes the outer outline and, one pixel inside it, the
    /// highlight outline.
    /// </summary>
    protected virtual void PaintNormal(PaintEventArgs pevent)
    {
        if (backBrush != null)
            pevent.Graphics.FillRectangle(backBrush, pevent.ClipRectangle);

        pevent.Graphics.DrawPath(new Pen(OuterBorderColor), GetButtonPath());
        pevent.Graphics.DrawPath(new Pen(HighlightColor), GetInnerButtonPath());

    }

    protected void PaintFocused(PaintEventArgs pevent)
    {
        if (backBrush != null)
            pevent.Graphics.FillRectangle(backBrush, pevent.ClipRectangle);

        // The gradient spans the whole control from top to bottom, while FillPath limits it to the
        // inner outline, leaving the one-pixel outer ring unfilled.
        Brush br = new LinearGradientBrush(
            new Rectangle(Point.Empty, this.Size),
            NormalGradientStart,
            NormalGradientEnd,
            LinearGradientMode.Vertical);

        pevent.Graphics.FillPath(br, GetInnerButtonPath());

        pevent.Graphics.DrawPath(new Pen(OuterBorderColor), GetButtonPath());
        pevent.Graphics.DrawPath(new Pen(HighlightColor), GetInnerButtonPath());

        PaintContent(pevent, TextColor, this.Font);

    }

    /// <summary>
    /// Works like PaintFocused but uses the push gradient, darker border pens and PushTextColor.
    /// PaintContent adds the pressed offset because ButtonState is Push here.
    /// </summary>
    protected virtual void PaintPushed(PaintEventArgs pevent)
    {
        if (backBrush != null)
            pevent.Graphics.FillRectangle(backBrush, pevent.ClipRectangle);

        Brush br = new LinearGradientBrush(
            new Rectangle(Point.Empty, this.Size),
            PushGradientStart,
            PushGradientEnd,
            LinearGradientMode.Vertical);

        pevent.Graphics.FillPath(br, GetInnerButtonPath());

        pevent.Graphics.DrawPath(new Pen(buttonNormalBoldInnerBorderColorLT1), GetButtonPath());
        pevent.Graphics.DrawPath(new Pen(buttonNormalInnerBlackBorderColorLT1), GetInnerButtonPath());

        PaintContent(pevent, PushTextColor, this.Font);

    }

    protected virtual void PaintDisabled(PaintEventArgs pevent)
    {
        pevent.Graphics.FillRectangle(backBrush, pevent.ClipRectangle);

        pevent.Graphics.DrawPath(new Pen(DisabledBorder), GetButtonPath());
        pevent.Graphics.DrawPath(new Pen(FocusInnerBorderColor), GetInnerButtonPath());

        PaintContent(pevent, DisabledTextColor, this.Font);
    }

    protected virtual void PaintContent(PaintEventArgs pevent, Color textColor, Font font)
    {

        float textWidth;
        float textHeight;
        //Set button text and text position
        if (!string.IsNullOrEmpty(this.Text))
        {
            // The text is measured after replacing Resources.strStartingAmpersand with
            // Resources.strAmpersand, but it is drawn from the unmodified Text with textFormat.
            SizeF szMeasureString = pevent.Graphics.MeasureString(this.Text.Replace(TorbeRo.Explorer.Console.Properties.Resources.strStartingAmpersand, TorbeRo.Explorer.Console.Properties.Resources.strAmpersand), font);
            textWidth = szMeasureString.Width;
            textHeight = pevent.Graphics.MeasureString(this.Text.Replace(TorbeRo.Explorer.Console.Properties.Resources.strStartingAmpersand, TorbeRo.Explorer.Console.Properties.Resources.strAmpersand), font).Height;

            float imageWidth = 0;
            if (this.Image != null)
                imageWidth = this.Image.Width;

            // With exactly one child control, the child's width is also taken out of the space
            // used for centring. For example, Width 100, image 16, text 40 and child 20 give x =
            // (100-16-40-20)/2 + 16 = 28. Without the child, x = (100-16-40)/2 + 16 = 38.
            if (this.Controls.Count == 1)
            {
                PointF p;

                // The pressed state shifts the text 2 px right and down so the button looks sunk.
                if (ButtonState == ButtonStates.Push)
                    p = new PointF(((this.Width - imageWidth - textWidth - this.Controls[0].Width) / 2) + imageWidth + 2, ((this.Height - textHeight) / 2) + 2);
                else
                    p = new PointF(((this.Width - imageWidth - textWidth - this.Controls[0].Width) / 2) + imageWidth, ((this.Height - textHeight) / 2));

                pevent.Graphics.DrawString(this.Text, font, new SolidBrush(textColor), p, textFormat);

            }
            else
            {
                if (ButtonState == ButtonStates.Push)
                    pevent.Graphics.DrawString(this.Text, font, new SolidBrush(textColor),
                        new PointF(((this.Width - imageWidth - textWidth) / 2) + imageWidth + 2, ((this.Height - textHeight) / 2) + 2), textFormat);
                else
                    pevent.Graphics.DrawString(this.Text, font, new SolidBrush(textColor),
                        new PointF(((this.Width - imageWidth - textWidth) / 2) + imageWidth, ((this.Height - textHeight) / 2)), textFormat);
            }
        }

        //Set button image and image position
        if (this.Image != null)
        {
            // Inside another ThemedControl the image is centred on both axes, with a 2 px shift
            // when pushed.
            if (this.Parent != null && this.Parent is ThemedControl)
            {
                PointF ptiButton;
                if (ButtonState == ButtonStates.Push)
                    ptiButton = new PointF((this.Width - this.Image.Width) / 2 + 2, (this.Height - this.Image.Height) / 2 + 2);
                else
                    ptiButton = new PointF((this.Width - this.Image.Width) / 2, (this.Height - this.Image.Height) / 2);
                pevent.Graphics.DrawImage(this.Image, ptiButton.X, ptiButton.Y, this.Image.Width, this.Image.Height);
            }
            else
            {
                // Otherwise the image sits at the left, with the vertical margin reused as the
                // left inset. For example, Height 24 and a 16 px image give (4,4), or (5,5) when
                // pushed. The integer division drops odd remainders.
                int margin = (this.Height - this.Image.Height) / 2;
                PointF ptImage;

                if (ButtonState == ButtonStates.Push)
                    ptImage = new PointF(margin + 1, margin + 1);
                else
                    ptImage = new PointF((this.Height - this.Image.Height) / 2, margin);

                // Disabled images are faded on a copy, so the original Image is left unchanged.
                // Every pixel that is not fully transparent keeps its RGB but gets alpha 100, and
                // fully transparent pixels stay invisible.
                if (!this.Enabled)
                {
                    Bitmap tempImage = new Bitmap(Image);
                    for (int i = 0; i < Image.Width; i++)
                        for (int j = 0; j < Image.Height; j++)
                        {
                            Color col = tempImage.GetPixel(i, j);
                            Color newCol = Color.FromArgb(100, col);
                            if (col.A != 0)
                                tempImage.SetPixel(i, j, newCol);
                        }

                    pevent.Graphics.DrawImage(tempImage, ptImage.X, ptImage.Y, Image.Width, Image.Height);
                }
                else
                    pevent.Graphics.DrawImage(this.Image, ptImage.X, ptImage.Y, Image.Width, Image.Height);
            }
        }
    }


    #region Fields
    /// <summary>
    /// Starts at Normal, the enum's zero value.
    /// </summary>
    private ButtonStates m_State;
    #endregion

    #region Get Graphics Path
    /// <summary>
    /// The path traces the rectangle from (0,0) to (Width-1, Height-1) with 3 px diagonal chamfers.
    /// The gaps between the four edge segments are joined automatically within the open figure, and
    /// CloseFigure joins the last edge to the first. For Width 80 and Height 24, the top edge runs
    /// from (3,0) to (76,0) and the right edge from (79,3) to (79,20).
    /// </summary>
    private GraphicsPath GetButtonPath()
    {

        int offset = 3;
        int width = this.Width - 1;
        int height = this.Height - 1;
        int x = 0;

        //Set outside boder path
        GraphicsPath bp = new GraphicsPath();

        bp.StartFigure();

        //Left - Right
        bp.AddLine(offset, x, width - offset, x);
        //Top - Down
        bp.AddLine(width, offset, width, height - offset);
        //Right - Left
        bp.AddLine(width - offset, height, offset, height);
        //Down - Top
        bp.AddLine(x, height - offset, x, offset);

        bp.CloseFigure();
        return bp;
    }

    /// <summary>
    /// This path is the same chamfered outline inset by one pixel on every side. For Width 80, the
    /// top edge runs from (3,1) to (75,1).
    /// </summary>
    private GraphicsPath GetInnerButtonPath()
    {

        int offset = 3;
        int width = this.Width - 2;
        int height = this.Height - 2;
        int x = 1;

        //Set inner border path
        GraphicsPath ibp = new GraphicsPath();

        ibp.StartFigure();
        //Left - Right
        ibp.AddLine(offset, x, width - offset, x);
        //Top - Down
        ibp.AddLine(width, offset, width, height - offset);
        //Right - Left
        ibp.AddLine(width - offset, height, offset, height);
        //Down - Top
        ibp.AddLine(x, height - offset, x, offset);

        ibp.CloseFigure();
        return ibp;

    }

    #endregion
}
