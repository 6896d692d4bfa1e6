/*
 * Grows or shrinks a rectangle by a padding on each side, and combines two sizes by taking the
 * larger width and the larger height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal static class RectangleMath
{
    public static Rectangle Inflate(Rectangle b, Padding c)
    {
        // Example: (10,10,100,50) with Padding(2,3,4,5) gives (8,7,106,58); b is a struct copy, so
        // the caller's rectangle is unchanged.
        b.X -= c.Left;
        b.Y -= c.Top;
        b.Width += c.Horizontal;
        b.Height += c.Vertical;
        return b;
    }

    public static Rectangle Deflate(Rectangle b, Padding c)
    {
        b.X += c.Left;
        b.Y += c.Top;
        b.Width -= c.Horizontal;
        b.Height -= c.Vertical;
        return b;
    }

    public static Size MaxSize(Size a, Size b)
    {
        return new Size(Math.Max(a.Width, b.Width), Math.Max(a.Height, b.Height));
    }
}
