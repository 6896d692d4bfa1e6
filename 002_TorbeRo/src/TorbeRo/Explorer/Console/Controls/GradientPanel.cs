using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// A panel painted with a vertical gradient (or a bitmap), with a border line at its top or
	/// bottom as asked.
	/// </summary>
	public class GradientPanel : Panel
	{
		public GradientPanel(IContainer container)
		{
			container.Add(this);
			ResizeRedraw = true;
		}

		public Bitmap BackgroundBitmap { get; set; }

		public Color BorderColor { get; set; }

		public Color GradientStartColor { get; set; }

		public Color GradientEndColor { get; set; }

		public bool DrawTopBorder { get; set; }

		public bool DrawBottomBorder { get; set; }

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (BackgroundBitmap != null)
				e.Graphics.DrawImage(BackgroundBitmap, ClientRectangle);
			else if (Width > 0 && Height > 0)
				using (var brush = new LinearGradientBrush(ClientRectangle, GradientStartColor, GradientEndColor, LinearGradientMode.Vertical))
					e.Graphics.FillRectangle(brush, ClientRectangle);
			using (var pen = new Pen(BorderColor))
			{
				if (DrawTopBorder)
					e.Graphics.DrawLine(pen, 0, 0, Width, 0);
				if (DrawBottomBorder)
					e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
			}
		}
	}
}
