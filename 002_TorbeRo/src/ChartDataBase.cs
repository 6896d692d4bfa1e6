/*
 * Holds chart data as a single-row DataTable. In Traffic and Request modes it has one double
 * column per calendar day from the start date to the end date, each named by
 * BrowserLauncher.FormatDay. Subclasses set the mode, caption and dates, call RebuildColumns to
 * reshape the table under syncRoot, and locate day columns with FindDateColumn. Handlers for mode
 * and data changes are stored through lock-free add and remove methods.
 */
using TorbeRo.Explorer.Console;
using TorbeRo.Explorer.Console.Controls.LogViewer;
using System;
using System.Collections.Generic;
using System.Data;

public class ChartDataBase
{
	/// <summary>
	/// Carries the chart mode, which is set only through the constructor.
	/// </summary>
	public class ModeChangedEventArgs : EventArgs
	{
		private LogViewerChartMode mode;

		public ModeChangedEventArgs(LogViewerChartMode e)
		{
			SetMode(e);
		}

		public LogViewerChartMode Mode()
		{
			return mode;
		}

		private void SetMode(LogViewerChartMode e)
		{
			mode = e;
		}
	}

	public class DataTableEventArgs : EventArgs
	{
		public DataTable Table;

		public DataTableEventArgs(DataTable e)
		{
			Table = e;
		}
	}

	protected LogViewerChartMode chartMode;

	protected string caption;

	/// <summary>
	/// The same table instance lasts for the object's lifetime. RebuildColumns clears and refills
	/// it in place, so a reference returned by Table sees the new columns.
	/// </summary>
	private readonly DataTable table = new DataTable();

	/// <summary>
	/// Both dates start at construction time, so until the setters run the range covers a single
	/// day.
	/// </summary>
	protected DateTime startDate = DateTime.Now;

	protected DateTime endDate = DateTime.Now;

	/// <summary>
	/// Protected so that subclasses can lock the same object RebuildColumns uses.
	/// </summary>
	protected object syncRoot = new object();

	private EventHandler<ModeChangedEventArgs> modeChanged;

	private EventHandler<DataTableEventArgs> dataChanged;

	public void AddModeChanged(EventHandler<ModeChangedEventArgs> e)
	{
		// Reads the current list, builds a combined one, and swaps it in only if the field still
		// holds what was read. If another thread changed the field meanwhile, CompareExchange
		// returns that newer list and the loop retries from it, so no handler is lost.
		EventHandler<ModeChangedEventArgs> eventHandler = modeChanged;
		EventHandler<ModeChangedEventArgs> value;
		do
		{
			value = eventHandler;
			EventHandler<ModeChangedEventArgs> value2 = (EventHandler<ModeChangedEventArgs>)Delegate.Combine(value, e);
			eventHandler = System.Threading.Interlocked.CompareExchange(ref modeChanged, value2, value);
		}
		while (eventHandler != value);
	}

	/// <summary>
	/// Uses the same retry loop as AddModeChanged. Removing a handler that is not subscribed leaves
	/// the list unchanged.
	/// </summary>
	public void RemoveModeChanged(EventHandler<ModeChangedEventArgs> e)
	{
		EventHandler<ModeChangedEventArgs> eventHandler = modeChanged;
		EventHandler<ModeChangedEventArgs> value;
		do
		{
			value = eventHandler;
			EventHandler<ModeChangedEventArgs> value2 = (EventHandler<ModeChangedEventArgs>)Delegate.Remove(value, e);
			eventHandler = System.Threading.Interlocked.CompareExchange(ref modeChanged, value2, value);
		}
		while (eventHandler != value);
	}

	/// <summary>
	/// Uses the same compare-and-swap loop, here for the data-changed handlers.
	/// </summary>
	public void AddDataChanged(EventHandler<DataTableEventArgs> e)
	{
		EventHandler<DataTableEventArgs> eventHandler = dataChanged;
		EventHandler<DataTableEventArgs> value;
		do
		{
			value = eventHandler;
			EventHandler<DataTableEventArgs> value2 = (EventHandler<DataTableEventArgs>)Delegate.Combine(value, e);
			eventHandler = System.Threading.Interlocked.CompareExchange(ref dataChanged, value2, value);
		}
		while (eventHandler != value);
	}

	public void RemoveDataChanged(EventHandler<DataTableEventArgs> e)
	{
		EventHandler<DataTableEventArgs> eventHandler = dataChanged;
		EventHandler<DataTableEventArgs> value;
		do
		{
			value = eventHandler;
			EventHandler<DataTableEventArgs> value2 = (EventHandler<DataTableEventArgs>)Delegate.Remove(value, e);
			eventHandler = System.Threading.Interlocked.CompareExchange(ref dataChanged, value2, value);
		}
		while (eventHandler != value);
	}

	public DateTime StartDate()
	{
		return startDate;
	}

	public void SetStartDate(DateTime e)
	{
		startDate = e;
	}

	public DateTime EndDate()
	{
		return endDate;
	}

	public void SetEndDate(DateTime e)
	{
		endDate = e;
	}

	public LogViewerChartMode ChartMode()
	{
		return chartMode;
	}

	public void SetChartMode(LogViewerChartMode e)
	{
		chartMode = e;
	}

	public string Caption()
	{
		return caption;
	}

	public void SetCaption(string e)
	{
		caption = e;
	}

	public DataTable Table()
	{
		return table;
	}

	public ChartDataBase()
	{
		// Starts with one empty row, so the table has a row before RebuildColumns first runs.
		table.Rows.Add(table.NewRow());
	}

	protected DataColumn FindColumn(string e)
	{
		foreach (DataColumn item in table.Columns)
		{
			// The comparison is culture-aware and case-sensitive. The method returns null when no
			// column has the name.
			if (string.Compare(e, item.ColumnName) == 0)
			{
				return item;
			}
		}
		return null;
	}

	protected DataColumn FindDateColumn(DateTime e)
	{
		foreach (DataColumn item in table.Columns)
		{
			// Column names come from BrowserLauncher.FormatDay, so lookups must use the same formatting as
			// RebuildColumns.
			if (string.Compare(BrowserLauncher.FormatDay(e), item.ColumnName) == 0)
			{
				return item;
			}
		}
		return null;
	}

	protected IEnumerable<DateTime> DateRange()
	{
		List<DateTime> list = new List<DateTime>();
		// Truncates the start to midnight, and the do-while always yields at least that day, even
		// when endDate is earlier. Example: a start on day D at 15:00 and an end on D+2 at 10:00
		// give D, D+1 and D+2 at midnight; D+3 is past the end, so the loop stops.
		DateTime dateTime = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
		do
		{
			list.Add(dateTime);
			dateTime = dateTime.AddDays(1.0);
		}
		while (!(dateTime > endDate));
		return list;
	}

	private IEnumerable<DateTime> DaysInRange()
	{
		List<DateTime> list = new List<DateTime>();
		// Gives the same result as DateRange but reads through the accessors; this is the method
		// RebuildColumns uses.
		DateTime dateTime = StartDate();
		DateTime dateTime2 = new DateTime(dateTime.Year, StartDate().Month, StartDate().Day, 0, 0, 0);
		do
		{
			list.Add(dateTime2);
			dateTime2 = dateTime2.AddDays(1.0);
		}
		while (!(dateTime2 > EndDate()));
		return list;
	}

	protected void RebuildColumns()
	{
		object obj = syncRoot;
		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter(obj, ref lockTaken);
			table.Clear();
			table.Columns.Clear();
			// Any other mode adds no columns, so the table ends with one row and no columns.
			switch (chartMode)
			{
			case LogViewerChartMode.Traffic:
			case LogViewerChartMode.Request:
				foreach (DateTime item in DaysInRange())
				{
					table.Columns.Add(BrowserLauncher.FormatDay(item), typeof(double));
				}
				break;
			}
			// Leaves exactly one row, with every day column set to 0 rather than DBNull.
			DataRow dataRow = table.NewRow();
			for (int i = 0; i < table.Columns.Count; i++)
			{
				dataRow[i] = 0;
			}
			table.Rows.Add(dataRow);
		}
		finally
		{
			// Exits only if Enter actually took the lock, so a failure inside Enter does not
			// release a lock that was never held.
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(obj);
			}
		}
	}

	/// <summary>
	/// Empty in the base class and virtual, so a derived class can supply its own refresh.
	/// </summary>
	public virtual void Refresh()
	{
	}
}
