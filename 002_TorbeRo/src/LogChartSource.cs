/*
 * Fills one row of the chart table, with one column for each day. Request mode counts the records
 * per day, and Traffic mode sums their BytesSent. Refresh rebuilds the columns and recomputes
 * every day from the whole RecordSource. AddRecords adds new records on top of the values already
 * in the cells, without rebuilding. Both methods hold the base class's syncRoot, so a refresh and
 * an addition never interleave. Chart modes other than these two leave the table as RebuildColumns
 * left it.
 */
using System;
using TorbeRo.S3Client.Log;
using System.Collections.Generic;
using System.Runtime;
using System.Data;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Controls.LogViewer;

internal class LogChartSource : ChartDataBase
{
    private RecordList<LogRecord> records;

	public LogChartSource(RecordList<LogRecord> collection):base()
	{
	    RecordSource = collection;
	}

    /// <summary>
    /// The start is inclusive and the end is exclusive, so a record stamped exactly at endDate
    /// falls outside.
    /// </summary>
    protected bool IsInRange(LogRecord item)
    {
        return item.Time >= this.startDate && item.Time < this.endDate;
    }

    public RecordList<LogRecord> RecordSource
    {
        get { return records; }
        set { records = value; }
    }

	public override void Refresh()
	{
		lock(this.syncRoot)
		{
            this.RebuildColumns();
            
            // When the source is null or empty, the columns are still rebuilt but no cell values
            // are written.
            if (this.RecordSource != null && this.RecordSource.Count > 0)
		{
                // The records are copied into a new list, and the loops below walk that list.
                List<LogRecord> items = new List<LogRecord>(this.RecordSource);
                switch (this.chartMode)
                {
                    case LogViewerChartMode.Request:

                        // Every day from DateRange is first set to 0, so a day with no records
                        // still charts as zero. The ContainsKey check below then drops records
                        // from days outside the range.
                        Dictionary<string,double> days = new Dictionary<string,double>();
		                foreach (DateTime d in this.DateRange())
		                {
		                    // Dictionary.Add throws if two dates from DateRange format to the same
		                    // day key.
		                    days.Add(BrowserLauncher.FormatDay(d), 0.0);    
		                }

                        foreach (LogRecord item in items)
                        {
						    if (days.ContainsKey(BrowserLauncher.FormatDay(item.Time)))
                            {
							    days[BrowserLauncher.FormatDay(item.Time)]++;
                            }
                        }

                        foreach (KeyValuePair<string,double> pair in days)
                        {
                            // A day key with no matching column is skipped, and only row 0 is
                            // written.
                            DataColumn column = this.FindColumn(pair.Key);
                            if (column != null)
                            {
                                this.Table().Rows[0][column.Ordinal] = pair.Value;
                            }
                        }

                        break;
                    case LogViewerChartMode.Traffic:

                        Dictionary<string,double> bytes = new Dictionary<string,double>();
		                foreach (DateTime d in this.DateRange())
		                {
		                    bytes.Add(BrowserLauncher.FormatDay(d), 0.0);    
		                }

                        foreach (LogRecord item in items)
                        {
                            double val;
                            // BytesSent is text. A value that parses, such as "2048", adds 2048 to
                            // its day, and one that does not parse adds nothing.
                            var valParsed = double.TryParse(item.BytesSent, out val);
						    if (bytes.ContainsKey(BrowserLauncher.FormatDay(item.Time)) )
                            {
                                if (valParsed == true)
                                {
								    bytes[BrowserLauncher.FormatDay(item.Time)] += val;
                                }
                            }
                        }

                        foreach (KeyValuePair<string,double> pair in bytes)
                        {
                            DataColumn column = this.FindColumn(pair.Key);
                            if (column != null)
                            {
                                this.Table().Rows[0][column.Ordinal] = pair.Value;
                            }
                        }

                        break;
                }
            }
		}
	}

    public void AddRecords(IEnumerable<TorbeRo.Client.Log.BaseLogRecord> data)
    {
		lock(this.syncRoot)
		{
			List<LogRecord> localItems = new List<LogRecord>();
			// The foreach casts each BaseLogRecord to LogRecord, so an element of another type
			// throws InvalidCastException.
			foreach (LogRecord item in data)
			{
                // This uses the same half-open range as IsInRange, read through StartDate() and
                // EndDate().
                if (item.Time >= base.StartDate() && item.Time < this.EndDate())
                {
                    localItems.Add(item);
                }
            }

            switch (this.chartMode)
			{
                case LogViewerChartMode.Request:
                    foreach (LogRecord item in localItems)
                    {
                        DataColumn column = this.FindDateColumn(item.Time);
                        if (column != null)
                        {
                            // The new count is added to the value already in the cell, so the cell
                            // must already hold a boxed double; the cast fails on DBNull.
                            this.Table().Rows[0][column.Ordinal] = ((double)this.Table().Rows[0][column.Ordinal]) + 1;
                        }
                    }
                    break;
                case LogViewerChartMode.Traffic:
                    foreach (LogRecord item in localItems)
                    {
                        DataColumn column = this.FindDateColumn(item.Time);
                        double val;
                        // A record is skipped when its day has no column or its BytesSent does not
                        // parse.
                        if (column != null && double.TryParse(item.BytesSent, out val))
                        {
                            this.Table().Rows[0][column.Ordinal] = ((double)this.Table().Rows[0][column.Ordinal]) + val;
                        }
                    }
                    break;
            }
		}
    }
}
