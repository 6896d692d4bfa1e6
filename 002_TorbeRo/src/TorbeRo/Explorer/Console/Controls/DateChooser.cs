using System;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// The days a log view shows: two date pickers; a change of either raises ChooseDate with the
	/// range, from the start day's first moment to the end day's last.
	/// </summary>
	public class DateChooser : UserControl
	{
		private readonly DateTimePicker m_start = new DateTimePicker();
		private readonly DateTimePicker m_end = new DateTimePicker();

		public event EventHandler<DateRangeEventArgs> ChooseDate;

		public DateChooser()
		{
			m_start.Format = m_end.Format = DateTimePickerFormat.Short;
			m_start.SetBounds(4, 4, 110, 20);
			m_end.SetBounds(120, 4, 110, 20);
			m_start.ValueChanged += OnValueChanged;
			m_end.ValueChanged += OnValueChanged;
			Controls.Add(m_start);
			Controls.Add(m_end);
		}

		public DateTime StartTime
		{
			get { return m_start.Value.Date; }
			set { m_start.Value = value; }
		}

		public DateTime EndTime
		{
			get { return m_end.Value.Date.AddDays(1).AddTicks(-1); }
			set { m_end.Value = value; }
		}

		private void OnValueChanged(object sender, EventArgs e)
		{
			if (ChooseDate != null)
				ChooseDate(this, new DateRangeEventArgs(StartTime, EndTime));
		}
	}

	/// <summary>
	/// The range a DateChooser shows.
	/// </summary>
	public class DateRangeEventArgs : EventArgs
	{
		public DateRangeEventArgs(DateTime startTime, DateTime endTime)
		{
			StartTime = startTime;
			EndTime = endTime;
		}

		public DateTime StartTime { get; private set; }

		public DateTime EndTime { get; private set; }
	}
}
