using System;
using System.Collections.Generic;
using TorbeRo.Client.Log;

/// <summary>
/// A batch of access log records a log source has read.
/// </summary>
// ReSharper disable once CheckNamespace
public class LogRecordsEventArgs : EventArgs
{
	private readonly List<BaseLogRecord> m_records;

	public LogRecordsEventArgs(List<BaseLogRecord> records)
	{
		m_records = records;
	}

	public IEnumerable<BaseLogRecord> GetLogRecords()
	{
		return m_records;
	}
}
