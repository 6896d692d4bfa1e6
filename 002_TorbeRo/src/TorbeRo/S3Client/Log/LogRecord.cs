using System;
using System.Globalization;
using System.Text.RegularExpressions;
using TorbeRo.Client.Log;

namespace TorbeRo.S3Client.Log
{
	/// <summary>
	/// One line of a bucket's server access log: owner, bucket, [time], remote IP, requester,
	/// request id, operation, key, "request URI", status, error code, bytes sent, object size, ...
	/// </summary>
	public class LogRecord : BaseLogRecord
	{
		private static readonly Regex Line = new Regex(
			@"^(\S+) (\S+) \[([^\]]+)\] (\S+) (\S+) (\S+) (\S+) (\S+) ""([^""]*)"" (\S+) (\S+) (\S+) (\S+)");

		private DateTime m_time;

		public string Bucket { get; private set; }

		public override DateTime Time
		{
			get { return m_time; }
		}

		public string RemoteIP { get; private set; }

		public string Operation { get; private set; }

		public string Key { get; private set; }

		public string Request { get; private set; }

		public string HTTPStatus { get; private set; }

		/// <summary>
		/// The bytes sent as the log writes them: a number, or "-" when none were.
		/// </summary>
		public string BytesSent { get; private set; }

		/// <summary>
		/// The record of a log line; null when the line is not one.
		/// </summary>
		public static LogRecord Parse(string line)
		{
			Match m = Line.Match(line);
			if (!m.Success)
				return null;
			return new LogRecord
			{
				Bucket = m.Groups[2].Value,
				m_time = DateTimeOffset.ParseExact(m.Groups[3].Value, "dd/MMM/yyyy:HH:mm:ss zzz", CultureInfo.InvariantCulture).LocalDateTime,
				RemoteIP = m.Groups[4].Value,
				Operation = m.Groups[7].Value,
				Key = m.Groups[8].Value,
				Request = m.Groups[9].Value,
				HTTPStatus = m.Groups[10].Value,
				BytesSent = m.Groups[12].Value
			};
		}
	}
}
