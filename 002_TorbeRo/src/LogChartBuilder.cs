/*
 * Turns log records into chart values held in row 0 of the base class's table, in one of three
 * modes: request counts per day, byte totals per day, or request counts per location. Refresh
 * rebuilds the columns and feeds every record from the bound list through AddRecords. AddRecords
 * can also be called on its own, and it then adds to the existing totals. Both take syncRoot, so a
 * refresh and an add do not interleave.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using TorbeRo.Client.Log;
using TorbeRo.S3Client.Log;
using TorbeRo.WalrusClient.Walrus;
using TorbeRo.Explorer.Console.Controls.LogViewer;
using TextData;

internal class LogChartBuilder : ChartDataBase {
	private IBindingList _logStorage;
	private DataColumn _emptyColumn;

	public LogChartBuilder(IBindingList logBindingList) {
		LogBindingList = logBindingList;
	}

	/// <summary>
	/// The range is half-open: a record at exactly startDate is included, and one at exactly
	/// endDate is excluded.
	/// </summary>
	protected bool IsInRange(BaseLogRecord record) {
		return record.Time >= startDate && record.Time < endDate;
	}

	public IBindingList LogBindingList {
		get { return _logStorage; }
		set { _logStorage = value; }
	}

	/// <summary>
	/// Records are copied into a list inside the lock, and AddRecords takes the same lock again,
	/// which works because C# locks are reentrant on one thread.
	/// </summary>
	public override void Refresh() {
		lock (syncRoot) {
			RebuildColumns();
			if (LogBindingList != null && LogBindingList.Count > 0) {
				var newMessages = new List<BaseLogRecord>();
				foreach (BaseLogRecord message in LogBindingList) {
					newMessages.Add(message);
				}

				AddRecords(newMessages);
			}
		}
	}

	/// <summary>
	/// Only the two distribution record types give a location or a byte count. Any other record
	/// type throws here and in GetChartValue, and that ends AddRecords with the exception.
	/// </summary>
	private static string FormatChartItem(BaseLogRecord r) {
		if(r is DistributionLogRecord)
			return ((DistributionLogRecord)r).Location;
		else if (r is StreamingDistributionLogRecord)
			return ((StreamingDistributionLogRecord)r).Location;
		throw new Exception(StringTable.CachedString2557());
	}

	private static double GetChartValue(BaseLogRecord r) {
		if (r is DistributionLogRecord)
			return ((DistributionLogRecord)r).Bytes;
		else if (r is StreamingDistributionLogRecord)
			return ((StreamingDistributionLogRecord)r).Bytes;
		throw new Exception(StringTable.CachedString2557());
	} 

	/// <summary>
	/// Writes the records to the chart table.
	/// </summary>
	/// <param name="messages">The messages.</param>
	public void AddRecords(IEnumerable<BaseLogRecord> messages) {
		lock (syncRoot) {
			List<BaseLogRecord> filteredMessages = new List<BaseLogRecord>();

			foreach (BaseLogRecord m in messages) {
				if(IsInRange(m))
					filteredMessages.Add(m);
			}

			// process charts
			DataTable charts = Table();

            // Assumes the table already has a row at index 0, because every mode writes its totals
            // into that single row.
            charts.Rows[0].BeginEdit();

			switch (chartMode) {
				case LogViewerChartMode.Location:
					{
						// Example: in-range records at locations A, A and B add 2 to column A and
						// 1 to column B, and a column is created the first time a location
						// appears.
						var map = new Dictionary<string, double>();

						foreach (BaseLogRecord message in filteredMessages) {
							if (IsInRange(message)) {

								if (!map.ContainsKey(FormatChartItem(message)))
									map.Add(FormatChartItem(message), 0);

								map[FormatChartItem(message)] = map[FormatChartItem(message)] + 1;
							}
						}

						foreach (KeyValuePair<string, double> item in map) {
							DataColumn column = FindColumn(item.Key);
							if (column == null) {
								column = charts.Columns.Add(item.Key, typeof(double));

								charts.Rows[0][column.Ordinal] = item.Value;
							}
							else {
								charts.Rows[0][column.Ordinal] = (double)charts.Rows[0][column.Ordinal] + item.Value;
							}
						}

						 // Keeps a single column with an empty name after the location columns.
						 if (_emptyColumn == null || _emptyColumn.Table != charts)
							 _emptyColumn = charts.Columns.Add(string.Empty, typeof(double));
						 else
							 _emptyColumn.SetOrdinal(charts.Columns.Count - 1);
						break;
					}
				case LogViewerChartMode.Request:
					{
						var map = new Dictionary<string, double>();

						// Each day from DateRange gets a zero entry first, and Add throws if two
						// dates format to the same day key. A record whose formatted day is not a
						// key is not counted.
						foreach (DateTime key in DateRange()) {
							map.Add(BrowserLauncher.FormatDay(key), 0);
						}

						foreach (BaseLogRecord message in filteredMessages) {
							if (map.ContainsKey(BrowserLauncher.FormatDay(message.Time)))
								map[BrowserLauncher.FormatDay(message.Time)] = map[BrowserLauncher.FormatDay(message.Time)] + 1;
						}

						foreach (KeyValuePair<string, double> item in map) {
							DataColumn column = FindColumn(item.Key);
							// Only existing day columns with a nonzero count change, and no column
							// is created here. For example, three in-range records on one day add
							// 3 to that day's column.
							if (column != null && item.Value != 0) {
								charts.Rows[0][column.Ordinal] = ((double)charts.Rows[0][column.Ordinal]) + item.Value;
							}
						}
						break;
					}
				case LogViewerChartMode.Traffic:
					{
						var map = new Dictionary<string, double>();

						foreach (DateTime key in DateRange()) {
							map.Add(BrowserLauncher.FormatDay(key), 0);
						}

						// Uses the same day keys as the request mode, but each record adds its
						// byte count; records of 100 and 250 bytes on one day add 350.
						foreach (BaseLogRecord message in filteredMessages) {
							if (map.ContainsKey(BrowserLauncher.FormatDay(message.Time)))
								map[BrowserLauncher.FormatDay(message.Time)] = map[BrowserLauncher.FormatDay(message.Time)] + GetChartValue(message);
						}

						foreach (KeyValuePair<string, double> item in map) {
							DataColumn column = FindColumn(item.Key);
							if (column != null && item.Value != 0) {
								charts.Rows[0][column.Ordinal] = ((double)charts.Rows[0][column.Ordinal]) + item.Value;
							}
						}
						break;
					}
			}

            charts.Rows[0].EndEdit();
		}
	}
}
