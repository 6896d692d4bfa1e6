/*
 * Paints a soft edge around a rectangle as a stack of 1-pixel outlines, each one pixel further in,
 * with alpha stepping across the configured width. SetBounds stores the shadow rectangle when
 * target is 0 and the glow rectangle for any other target; Draw then paints according to Kind. The
 * shadow fades inward from the shadow color's alpha toward transparent. The glow first draws a
 * solid band in the caller's color, then fades in from transparent. One gradient pen serves both
 * effects, and its color is rewritten before each use.
 */
using System.Windows.Forms;
using System.Windows;
using System.Drawing;
using System.ComponentModel;

[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
public class DropShadow
{
    private int glowWidth = 5;
    private int shadowWidth = 5;
    private System.Drawing.Color glowColor = System.Drawing.Color.FromArgb(100, 0, 0, 0);
    private System.Drawing.Color shadowColor = System.Drawing.Color.FromArgb(100, 0, 0, 0);
    private System.Drawing.Pen gradientPen = null;
    private System.Drawing.Pen glowPen = null;
    
    [System.ComponentModel.Browsable(true)]
    public System.Drawing.Color GlowColor
    {
        get { return glowColor; }
        set { glowColor = value; }
    }

    [System.ComponentModel.Browsable(true)]
    public System.Drawing.Color ShadowColor
    {
        get { return shadowColor; }
        set { shadowColor = value; }
    }

    [System.ComponentModel.Browsable(true)]
    public int GlowWidth
    {
        get { return glowWidth; }
        set { glowWidth = value; }
    }

    [System.ComponentModel.Browsable(true)]
    public int ShadowWidth
    {
        get { return shadowWidth; }
        set { shadowWidth = value; }
    }

    public enum ShadowKind
    {
        None,
        Shadow,
        Glow,
        ShadowAndGlow
    }

    private System.Drawing.RectangleF shadowBounds = System.Drawing.RectangleF.Empty;
    private System.Drawing.RectangleF glowBounds = System.Drawing.RectangleF.Empty;
    private DropShadow.ShadowKind kind = DropShadow.ShadowKind.Shadow;
    [System.ComponentModel.Browsable(true)]
    public DropShadow.ShadowKind Kind
    {
        get { return kind; }
        set { kind = value; }
    }

    public void SetBounds(System.Drawing.RectangleF bounds, int target)
    {
        SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height, target);
    }

    public void SetBounds(float x, float y, float width, float height, int target)
    {
        // Zero selects the shadow rectangle; every other value writes the glow rectangle.
        if (target == 0)
        {
            shadowBounds.X = x;
            shadowBounds.Y = y;
            shadowBounds.Width = width;
            shadowBounds.Height = height;
        }
        else
        {
            glowBounds.X = x;
            glowBounds.Y = y;
            glowBounds.Width = width;
            glowBounds.Height = height;
        }
    }

    public void Draw(System.Drawing.Graphics graphics, System.Drawing.Color color)
    {
        if (kind == DropShadow.ShadowKind.None)
        {
            return;
        }

        // When both are requested, the glow is painted before the shadow.
        if (kind == DropShadow.ShadowKind.Glow || kind == DropShadow.ShadowKind.ShadowAndGlow)
        {
            // A width above the color's alpha would make the per-ring alpha step zero. Returning
            // here leaves Draw entirely, so with ShadowAndGlow an invalid glow setting also
            // suppresses the shadow.
            if (glowWidth <= 0 || glowWidth > glowColor.A)
            {
                return;
            }

            DrawGlow(graphics, color);
        }

        if (kind == DropShadow.ShadowKind.Shadow || kind == DropShadow.ShadowKind.ShadowAndGlow)
        {
            if (shadowWidth <= 0 || shadowWidth > shadowColor.A)
            {
                return;
            }

            DrawShadow(graphics);
        }
    }

    private void DrawShadow(System.Drawing.Graphics graphics)
    {
        // An all-zero rectangle means no shadow bounds were set.
        if (shadowBounds == System.Drawing.Rectangle.Empty)
        {
            return;
        }

        if (gradientPen == null)
        {
            gradientPen = new System.Drawing.Pen(shadowColor);
        }

        if (gradientPen.Color != shadowColor)
        {
            gradientPen.Color = shadowColor;
        }

        // Insets the first ring by half the pen width so the 1-pixel stroke lies inside the
        // bounds; the int casts truncate the half pixel.
        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(
                                        (int)(shadowBounds.X + gradientPen.Width / 2),
                                        (int)(shadowBounds.Y + gradientPen.Width / 2),
                                        (int)(shadowBounds.Width - gradientPen.Width),
                                        (int)(shadowBounds.Height - gradientPen.Width));

        // Example: alpha 100 and width 5 give step 20, so rings are drawn at alpha 100, 80, 60, 40
        // and 20, each shrunk by one pixel per side.
        int step = (shadowColor.A) / shadowWidth;
        if (step <= 0)
        {
            step = 1;
        }
        int alpha = shadowColor.A;
        while (alpha > 0)
        {
            // Only the alpha changes; the pen keeps the shadow color's RGB.
            gradientPen.Color = System.Drawing.Color.FromArgb(alpha, gradientPen.Color);
            graphics.DrawRectangle(gradientPen, rect);
            rect.Inflate(-1, -1);

            alpha -= step;
        }
    }

    private void DrawGlow(System.Drawing.Graphics graphics, System.Drawing.Color color)
    {
        if (glowBounds == System.Drawing.Rectangle.Empty)
        {
            return;
        }

        // The glow pen is recreated whenever its width, or the color passed in, differs from the
        // one it holds.
        if (glowPen == null || glowPen.Width != glowWidth || glowPen.Color != color)
        {
            glowPen = new System.Drawing.Pen(color, glowWidth);
        }

        // The solid band is inset by half the pen width, so the whole stroke falls inside
        // glowBounds.
        graphics.DrawRectangle(glowPen, new System.Drawing.Rectangle(
                                        (int)(glowBounds.X + glowPen.Width / 2),
                                        (int)(glowBounds.Y + glowPen.Width / 2),
                                        (int)(glowBounds.Width - glowPen.Width),
                                        (int)(glowBounds.Height - glowPen.Width)));

        // gradientPen may already exist from DrawShadow, so its color is reset to glowColor here.
        if (gradientPen == null)
        {
            gradientPen = new System.Drawing.Pen(glowColor, 1);
        }
        if (gradientPen.Color != glowColor)
        {
            gradientPen.Color = glowColor;
        }
        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(
                                            (int)(glowBounds.X + gradientPen.Width / 2),
                                            (int)(glowBounds.Y + gradientPen.Width / 2),
                                            (int)(glowBounds.Width - gradientPen.Width),
                                            (int)(glowBounds.Height - gradientPen.Width));

        int step = (glowColor.A) / glowWidth;
        if (step <= 0)
        {
            step = 1;
        }

        // Counts up from transparent: alpha 100 and width 5 give rings at 0, 20, 40, 60 and 80.
        // The first ring is invisible, and each later one is a pixel further in.
        int alpha = 0;
        while (alpha < glowColor.A)
        {
            gradientPen.Color = System.Drawing.Color.FromArgb(alpha, gradientPen.Color);
            graphics.DrawRectangle(gradientPen, rect);
            rect.Inflate(-1, -1);

            alpha += step;
        }
    }
}
