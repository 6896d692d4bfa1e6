using System;
using System.Globalization;
using TorbeRo.Client.Log;

namespace TorbeRo.S3Client.Log
{
	/// <summary>
	/// One line of a streaming distribution's access log, its columns named by the file's
	/// "#Fields:" line (date time x-edge-location c-ip x-event sc-bytes ... x-sname ...).
	/// </summary>
	public class StreamingDistributionLogRecord : BaseLogRecord
	{
		private DateTime m_time;

		public override DateTime Time
		{
			get { return m_time; }
		}

		public string Location { get; private set; }

		public string IP { get; private set; }

		public string Event { get; private set; }

		public long Bytes { get; private set; }

		public string StreamName { get; private set; }

		/// <summary>
		/// The record of a tab-separated line whose columns are the given fields.
		/// </summary>
		public static StreamingDistributionLogRecord Parse(string line, string[] fields)
		{
			var record = new StreamingDistributionLogRecord();
			string[] values = line.Split('\t');
			string date = null, time = null;
			for (int i = 0; i < fields.Length && i < values.Length; i++)
			{
				switch (fields[i])
				{
					case "date": date = values[i]; break;
					case "time": time = values[i]; break;
					case "x-edge-location": record.Location = values[i]; break;
					case "c-ip": record.IP = values[i]; break;
					case "x-event": record.Event = values[i]; break;
					case "sc-bytes": record.Bytes = long.Parse(values[i], CultureInfo.InvariantCulture); break;
					case "x-sname": record.StreamName = Uri.UnescapeDataString(values[i]); break;
				}
			}
			DateTime.TryParseExact(date + " " + time, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture,
				DateTimeStyles.AssumeUniversal, out record.m_time);
			return record;
		}
	}
}
