using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// A tool strip painted with a vertical gradient and a border line under it.
	/// </summary>
	public class CustomToolStrip : ToolStrip
	{
		public Color BorderColor { get; set; }

		public Color GradientStartColor { get; set; }

		public Color GradientEndColor { get; set; }

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (Width > 0 && Height > 0)
				using (var brush = new LinearGradientBrush(ClientRectangle, GradientStartColor, GradientEndColor, LinearGradientMode.Vertical))
					e.Graphics.FillRectangle(brush, ClientRectangle);
			using (var pen = new Pen(BorderColor))
				e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
		}
	}
}
