/*
 * A single chart bar holds a value, caption, base color and bounds, and paints itself onto a
 * Graphics in a style chosen by its owning series. Setting the base color derives a fill and an
 * outline color and rebuilds the solid fill brush. Setting the bounds rebuilds a white highlight
 * gradient over the bar's left half. Setting the value flags the owning series' cached totals as
 * stale. Draw stacks up to four layers in order: a fill, a radial gradient rebuilt from the
 * current bounds, the highlight strip, and an outline.
 */
using System;

public class Bar : ICloneable
{
	private System.Drawing.Color surroundColor;
	private System.Drawing.Color highlightStartColor;
	private System.Drawing.Color highlightEndColor;
	private System.Drawing.Color fillColor;
	private System.Drawing.Color outlineColor;

	/// <summary>
	/// Solid brush in the derived fill color. Each SetBaseColor call disposes it and creates a new
	/// one; it stays null until SetBaseColor first runs.
	/// </summary>
	private System.Drawing.SolidBrush fillBrush = null;

	private System.Drawing.PointF radialCenter = System.Drawing.PointF.Empty;
	private System.Drawing.Color[] surroundColors = null;
	private System.Drawing.Drawing2D.PathGradientBrush radialBrush = null;
	private System.Drawing.RectangleF radialBounds = System.Drawing.RectangleF.Empty;
	private System.Drawing.Drawing2D.GraphicsPath radialPath = null;

	private BarSeries series;
	[System.Runtime.CompilerServices.SpecialName]
	public BarSeries GetSeries()
	{
		return series;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetSeries(BarSeries value)
	{
		series = value;
	}

	private System.Drawing.Drawing2D.LinearGradientBrush highlightBrush = null;
	private System.Drawing.RectangleF highlightBounds = System.Drawing.RectangleF.Empty;
	protected System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;
	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.RectangleF GetBounds()
	{
		return bounds;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetBounds(System.Drawing.RectangleF value)
	{
		bounds = value;
		// Rebuilds the highlight brush for the new rectangle, which may also raise a non-positive
		// height to 1.
		UpdateHighlight();
	}

	public System.Drawing.RectangleF labelArea = new System.Drawing.RectangleF(0, 0, 0, 0);

	public System.Drawing.RectangleF barArea = System.Drawing.RectangleF.Empty;
	public System.Drawing.RectangleF captionArea = System.Drawing.RectangleF.Empty;

	protected System.Drawing.Color baseColor = System.Drawing.Color.Empty;
	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.Color GetBaseColor()
	{
		return baseColor;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetBaseColor(System.Drawing.Color value)
	{
		baseColor = value;
		// Both colors come from ShiftColor, with 85 for the fill and 100 for the outline.
		fillColor = ShiftColor(GetBaseColor(), 85);
		outlineColor = ShiftColor(GetBaseColor(), 100);

		if (fillBrush != null)
		{
			fillBrush.Dispose();
			fillBrush = null;
		}
		fillBrush = new System.Drawing.SolidBrush(fillColor);
	}

	protected string caption = string.Empty;
	[System.ComponentModel.Localizable(true)]
	public string Caption
	{
		get { return caption; }
		set { caption = value; }
	}

	protected double value = 0;
	[System.Runtime.CompilerServices.SpecialName]
	public double GetValue()
	{
		return value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetValue(double newValue)
	{
		value = newValue;
		if (GetSeries() != null)
		{
			// Series totals are computed lazily, so only a flag is set here; the next statistic
			// query on the series recalculates them.
			GetSeries().TotalsStale = true;
		}
	}

	private bool showOutline = true;
	[System.Runtime.CompilerServices.SpecialName]
	public bool GetShowOutline()
	{
		return showOutline;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetShowOutline(bool show)
	{
		showOutline = show;
	}

	/// <summary>
	/// Subtracts amount from each RGB channel, makes a negative result positive, and returns an
	/// opaque color. Example with amount 85: (200, 50, 0) gives 115, -35 → 35 and -85 → 85, so the
	/// result is (115, 35, 85).
	/// </summary>
	private System.Drawing.Color ShiftColor(System.Drawing.Color color, byte amount)
	{
		int red = color.R - amount;
		int green = color.G - amount;
		int blue = color.B - amount;
		if (red > 255 || red < 0)
		{
			red *= -1;
		}
		if (green > 255 || green < 0)
		{
			green *= -1;
		}
		if (blue > 255 || blue < 0)
		{
			blue *= -1;
		}
		return System.Drawing.Color.FromArgb(255, (int)(byte)red, (int)(byte)green, (int)(byte)blue);
	}

	public Bar(double value,
				string caption,
				System.Drawing.Color baseColor,
				System.Drawing.RectangleF bounds,
				System.Drawing.RectangleF labelArea,
				BarSeries series)
		: this(value, caption, baseColor, bounds, labelArea)
	{
		// Only records the series reference. The bar is not added to that series' list, and the
		// series' totals are not flagged stale.
		SetSeries(series);
	}

	public Bar(double value,
				string caption,
				System.Drawing.Color baseColor,
				System.Drawing.RectangleF bounds,
				System.Drawing.RectangleF labelArea)
		: this(value, caption, baseColor, bounds)
	{
		// The bounds set by the chained constructor are kept, and labelArea is stored in its own
		// field.
		this.labelArea = labelArea;
	}

	public Bar(double value,
				string caption,
				System.Drawing.Color baseColor,
				System.Drawing.RectangleF bounds)
		: this(value, caption, baseColor)
	{
		this.bounds = bounds;
	}

	public Bar(double value,
				string caption,
				System.Drawing.Color baseColor)
		: this()
	{
		// Runs after this(), so SetValue sees the null series left by the parameterless
		// constructor and flags nothing.
		SetValue(value);
		Caption = caption;
		// Going through SetBaseColor also derives the fill and outline colors and creates
		// fillBrush.
		SetBaseColor(baseColor);
	}

	public Bar()
	{
		// The field is set directly, so fillColor, outlineColor and fillBrush stay unset until
		// SetBaseColor is called.
		baseColor = System.Drawing.Color.Empty;
		SetValue(0);
		Caption = string.Empty;
		SetSeries(null);
		// The radial brush fades to this translucent black (alpha 80) at its edge, through the
		// one-entry array below.
		surroundColor = System.Drawing.Color.FromArgb(80, 0, 0, 0);
		surroundColors = new System.Drawing.Color[1] { surroundColor };

		SetShowOutline(true);
		// Empty bounds have height 0, so UpdateHighlight raises the height to 1 and builds a
		// highlight brush even for this empty bar.
		SetBounds(System.Drawing.RectangleF.Empty);
		labelArea = new System.Drawing.RectangleF(0, 0, 0, 0);
	}

	object ICloneable.Clone()
	{
		// The copy is built without a series, so it counts toward no series' totals; Duplicate
		// builds the same copy.
		return new Bar(GetValue(), Caption, GetBaseColor(), GetBounds(), labelArea);
	}

	public object Duplicate()
	{
		return new Bar(GetValue(),
						Caption,
						GetBaseColor(),
						GetBounds(),
						labelArea);
	}

	/// <summary>
	/// Builds a path gradient over an ellipse twice the bar's size, shifted left by an eighth of
	/// the width and up by half the height. Its center sits at the middle of the bar's right edge.
	/// Example: bounds (10, 20, 40, 100) give ellipse (5, -30, 80, 200) and center (50, 70). The
	/// path is reused across calls, while the brush is disposed and recreated each time.
	/// </summary>
	private void UpdateRadialBrush()
	{
		if (radialPath == null)
		{
			radialPath = new System.Drawing.Drawing2D.GraphicsPath();
		}
		if (radialBrush != null)
		{
			radialBrush.Dispose();
			radialBrush = null;
		}

		radialBounds.X = bounds.Left - (bounds.Width / 8);
		radialBounds.Y = bounds.Top - (bounds.Height / 2);

		radialBounds.Width = (bounds.Width * 2);
		radialBounds.Height = (bounds.Height * 2);

		radialCenter.X = bounds.Right;
		radialCenter.Y = bounds.Top + (bounds.Height / 2);

		radialPath.Reset();
		radialPath.AddEllipse(radialBounds);
		radialBrush = new System.Drawing.Drawing2D.PathGradientBrush(radialPath);

		radialBrush.CenterPoint = radialCenter;
		radialBrush.CenterColor = GetBaseColor();
		radialBrush.SurroundColors = surroundColors;
	}

	/// <summary>
	/// Prepares a white gradient over the bar's left half whose alpha grows with bar width. Example
	/// for width 24: end alpha is 185 + 5*24/24 = 190 and start alpha is 10 + 4*24/24 = 14. End
	/// alpha reaches 255 at width 336.
	/// </summary>
	private void UpdateHighlight()
	{
		// This writes to the stored bounds themselves, not only to the highlight.
		if (bounds.Height <= 0)
		{
			bounds.Height = 1;
		}

		int endAlpha = (int)(185f + 5f * GetBounds().Width / 24f);
		int startAlpha = (int)(10f + 4f * GetBounds().Width / 24f);

		if (endAlpha > 255)
			endAlpha = 255;
		else if (endAlpha < 0)
			endAlpha = 0;

		if (startAlpha > 255)
			startAlpha = 255;
		else if (startAlpha < 0)
			startAlpha = 0;

		highlightStartColor = System.Drawing.Color.FromArgb(startAlpha, 255, 255, 255);
		highlightEndColor = System.Drawing.Color.FromArgb(endAlpha, 255, 255, 255);

		if (highlightBrush != null)
		{
			highlightBrush.Dispose();
			highlightBrush = null;
		}

		highlightBounds = new System.Drawing.RectangleF(bounds.Left, bounds.Top, bounds.Width / 2, bounds.Height);
		// The gradient runs from the start color just right of the strip to the end color just
		// left of it, so the strip is most opaque at the bar's left edge.
		highlightBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
            new System.Drawing.PointF(highlightBounds.Right + 1, highlightBounds.Top),
            new System.Drawing.PointF(highlightBounds.Left - 1, highlightBounds.Top),
            highlightStartColor, highlightEndColor);
	}

	public void Draw(System.Drawing.Graphics graphics)
	{
		System.Drawing.RectangleF area = GetBounds();

		// A zero or negative size draws nothing, not even the outline.
		if (area.Width <= 0
			|| GetBounds().Height <= 0)
		{
			return;
		}

		// A bar that has no series is filled with its solid base color.
		if (series == null || series.FillMode == BarSeries.BarFillMode.Solid)
		{
			graphics.FillRectangle(new System.Drawing.SolidBrush(GetBaseColor()), GetBounds());
		}
		else
		{
			// Default and Radial modes start from the derived fill color held in fillBrush.
			graphics.FillRectangle(fillBrush, GetBounds());
		}

		// Radial and Default both lay the radial gradient over the fill; only Default then adds
		// the highlight strip.
		if (series != null && (series.FillMode == BarSeries.BarFillMode.Default
			|| series.FillMode == BarSeries.BarFillMode.Radial))
		{
			// The radial brush is rebuilt on every draw, so it follows the current bounds. The
			// highlight brush follows bounds only through SetBounds.
			UpdateRadialBrush();
			graphics.FillRectangle(radialBrush, GetBounds());
		}
		if (series != null && series.FillMode == BarSeries.BarFillMode.Default)
		{
			graphics.FillRectangle(highlightBrush, highlightBounds);
		}

		if (GetShowOutline())
		{
			// A 1-pixel outline in the color derived by SetBaseColor, drawn over the full bounds.
			graphics.DrawRectangle(new System.Drawing.Pen(outlineColor, 1), bounds.Left, bounds.Top, bounds.Width, bounds.Height);
		}
	}
}
