/*
 * Holds the font, color, mode and enabled flag for chart text, plus a FontSize value that can
 * drive font rebuilding. Every path that replaces the font disposes the previous one. SetFont
 * stores a copy of the given font and syncs FontSize to it, and SetFontSize resizes the held font
 * without touching FontSize. RebuildFont goes the other way, recreating the font from FontSize
 * while keeping its family and style. The default family name is read from TextData.StringTable.
 */
using System.Drawing;
using System.ComponentModel;

[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
public class TextStyle
{
    private float fontSize = 7f;
    [System.ComponentModel.Browsable(false)]
    public float FontSize
    {
        get { return fontSize; }
        set { fontSize = value; }
    }

    public enum TextMode
    {
        Default,
        Custom
    };

    private bool enabled = true;
    [System.Runtime.CompilerServices.SpecialName]
    public bool GetEnabled()
    {
        return enabled;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    private System.Drawing.Font font;
    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.Font GetFont()
    {
        return font;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetFont(System.Drawing.Font value)
    {
        // A copy is kept, so the caller still owns the font it passed.
        ApplyFont(value);
        if (font != null)
        {
            fontSize = font.Size;
        }
    }

    private System.Drawing.Color textColor;
    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.Color GetTextColor()
    {
        return textColor;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetTextColor(System.Drawing.Color value)
    {
        textColor = value;
    }

    private TextStyle.TextMode mode = TextStyle.TextMode.Default;
    [System.Runtime.CompilerServices.SpecialName]
    public TextStyle.TextMode GetMode()
    {
        return mode;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetMode(TextStyle.TextMode value)
    {
        mode = value;
    }

    public TextStyle()
    {
        SetMode(TextStyle.TextMode.Default);
        FontSize = 7;
        // This font uses the regular style, while SetFontSize and RebuildFont default to bold when
        // no font exists.
        SetFont(new System.Drawing.Font(TextData.StringTable.CachedString6(), FontSize));
        SetTextColor(System.Drawing.Color.FromArgb(255, 255, 255, 255));
        SetEnabled(true);
    }

    public void ApplyFont(System.Drawing.Font value)
    {
        if (font != null)
        {
            font.Dispose();
            font = null;
        }

        // Copying the prototype with its own style duplicates the font as a whole.
        font = new System.Drawing.Font(value, value.Style);
    }

    /// <summary>
    /// Leaves the FontSize field unchanged, so a later RebuildFont resizes the font back to
    /// FontSize. With no font yet, it creates a bold font in the default family.
    /// </summary>
    public void SetFontSize(float size)
    {
        if (font == null)
        {
            font = new System.Drawing.Font(TextData.StringTable.CachedString6(), size, System.Drawing.FontStyle.Bold);
        }
        else
        {//we need to recreate the font
            if (font.Size == size)
            {//specified size as the current
                return;
            }

            System.Drawing.Font previous = font;

            // The new font is built before the old one is disposed, because its family and style
            // are read from the old one.
            font = new System.Drawing.Font(previous.FontFamily, size, previous.Style);

            previous.Dispose();
            previous = null;
        }
    }

    /// <summary>
    /// Does nothing when the font's size already equals FontSize. Otherwise it keeps the current
    /// font's family and style, or uses the default family in bold when there is no font.
    /// </summary>
    public void RebuildFont()
    {
        string familyName = TextData.StringTable.CachedString6();
        System.Drawing.FontStyle style = System.Drawing.FontStyle.Bold;

        if (font != null)
        {
            if (font.Size == fontSize)
            {
                return;
            }
            if (font.Name != familyName)
            {
                familyName = font.Name;
            }
            if (font.Style != style)
            {
                style = font.Style;
            }

            font.Dispose();
            font = null;
        }

        // Font rejects non-positive sizes, so the style is left with no font instead.
        if (FontSize <= 0)
        {
            font = null;
            return;
        }

        font = new System.Drawing.Font(familyName, FontSize, style);
    }
}
