using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Client.Log;

namespace TorbeRo.Explorer.Console.Controls.LogViewer
{
	/// <summary>
	/// A bar chart of an access log: one bar per column of its chart data's row (per day for
	/// requests and traffic, per edge location for locations), under a header naming the bucket.
	/// </summary>
	public class LogViewerChartControl : UserControl
	{
		private const int HeaderHeight = 20;
		private const int CaptionHeight = 16;
		private ChartDataBase m_chartData;
		private LogViewerChartMode m_mode;
		private DateTime m_start = DateTime.Now.AddDays(-7);
		private DateTime m_end = DateTime.Now;
		private bool m_collapsed;
		private bool m_showHeader = true;

		public LogViewerChartControl()
		{
			DoubleBuffered = true;
			ResizeRedraw = true;
		}

		public string Bucket { get; set; }

		public bool ShowHeader
		{
			get { return m_showHeader; }
			set { m_showHeader = value; Invalidate(); }
		}

		public ChartDataBase ChartData
		{
			get { return m_chartData; }
			set { m_chartData = value; Rebuild(); }
		}

		public LogViewerChartMode GetChartMode()
		{
			return m_mode;
		}

		/// <summary>
		/// Charts the mode, rebuilt from all the records the chart data holds.
		/// </summary>
		public void SetChartMode(LogViewerChartMode mode)
		{
			m_mode = mode;
			Rebuild();
		}

		/// <summary>
		/// Charts the days from start to end.
		/// </summary>
		public void DisplayRange(DateTime start, DateTime end)
		{
			m_start = start;
			m_end = end;
			Rebuild();
		}

		/// <summary>
		/// Adds newly read records to the bars.
		/// </summary>
		public void AddRecords(IEnumerable<BaseLogRecord> records)
		{
			if (m_chartData is LogChartBuilder)
				((LogChartBuilder)m_chartData).AddRecords(records);
			else if (m_chartData is LogChartSource)
				((LogChartSource)m_chartData).AddRecords(records);
			Invalidate();
		}

		public bool IsCollapsed()
		{
			return m_collapsed;
		}

		/// <summary>
		/// A collapsed chart shows its header only.
		/// </summary>
		public void SetCollapsed(bool collapsed)
		{
			m_collapsed = collapsed;
			Invalidate();
		}

		private void Rebuild()
		{
			if (m_chartData != null)
			{
				m_chartData.SetChartMode(m_mode);
				m_chartData.SetStartDate(m_start);
				m_chartData.SetEndDate(m_end);
				m_chartData.Refresh();
			}
			Invalidate();
		}

		/// <summary>
		/// The bars of the chart data's row, each with its column's name and value.
		/// </summary>
		private BarSeries GetBars()
		{
			var bars = new BarSeries();
			if (m_chartData == null)
				return bars;
			DataTable table = m_chartData.Table();
			if (table.Rows.Count == 0)
				return bars;
			foreach (DataColumn column in table.Columns)
			{
				object value = table.Rows[0][column];
				bars.Add(new Bar(value is double ? (double)value : 0, column.ColumnName, Color.SteelBlue, RectangleF.Empty, RectangleF.Empty, bars));
			}
			return bars;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int top = 0;
			if (m_showHeader)
			{
				e.Graphics.DrawString(Bucket + " - " + m_mode, Font, SystemBrushes.ControlText, 4, 4);
				top = HeaderHeight;
			}
			BarSeries bars = GetBars();
			if (m_collapsed || bars.Count == 0)
				return;
			float width = (float)Width / bars.Count;
			float height = Height - top - CaptionHeight - 4;
			double max = Math.Max(bars.MaxValue(), 1);
			for (int i = 0; i < bars.Count; i++)
			{
				float barHeight = (float)(height * bars[i].GetValue() / max);
				bars[i].SetBounds(new RectangleF(i * width + 2, top + height - barHeight, width - 4, barHeight));
				bars[i].Draw(e.Graphics);
				e.Graphics.DrawString(bars[i].Caption, Font, SystemBrushes.ControlText, new RectangleF(i * width, Height - CaptionHeight, width, CaptionHeight));
			}
		}
	}
}
