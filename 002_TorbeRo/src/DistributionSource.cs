using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Amazon.S3.Model;
using Microsoft.Data.Sqlite;
using TorbeRo.Client.Log;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.S3Client.Log;

/// <summary>
/// The access log of a bucket: the files its logging writes into a log bucket under a prefix.
/// Init reads them for a date range: what logs.db already holds first, then each log file not read
/// before, which is kept there; the records are handed on in batches with the progress, each
/// record once. Distributions read their own logs the same way (CloudFrontDistribution).
/// </summary>
// ReSharper disable once CheckNamespace
public class DistributionSource
{
	private readonly CloudSession m_session;
	private readonly string m_bucketName;
	private readonly HashSet<long> m_delivered = new HashSet<long>();
	private EventHandler<LogRecordsEventArgs> m_recordsReceived;
	private EventHandler<LogProgress> m_progressChanged;
	private volatile bool m_stopped;

	public DistributionSource(CloudSession session, string bucketName)
	{
		m_session = session;
		m_bucketName = bucketName;
	}

	public CloudSession GetSession()
	{
		return m_session;
	}

	public virtual string GetBucketName()
	{
		return m_bucketName;
	}

	public void RegisterHandler(EventHandler<LogRecordsEventArgs> handler)
	{
		m_recordsReceived += handler;
	}

	public void RegisterHandler(EventHandler<LogProgress> handler)
	{
		m_progressChanged += handler;
	}

	/// <summary>
	/// Stops a running Init before its next log file.
	/// </summary>
	public void StopProcess()
	{
		m_stopped = true;
	}

	/// <summary>
	/// The bucket the log files are in and the start of their keys; null when logging is off.
	/// </summary>
	protected virtual string[] GetLogLocation()
	{
		var logging = m_session.Client.GetBucketLogging(new GetBucketLoggingRequest { BucketName = m_bucketName }).BucketLoggingConfig;
		if (logging == null || string.IsNullOrEmpty(logging.TargetBucketName))
			return null;
		return new[] { logging.TargetBucketName, logging.TargetPrefix ?? string.Empty };
	}

	/// <summary>
	/// The record of a log line, read with the columns of its file's "#Fields:" line (null when the
	/// file has none); null when the line is no record.
	/// </summary>
	protected virtual BaseLogRecord ParseRecord(string line, string fields)
	{
		return LogRecord.Parse(line);
	}

	public void Init(DateTime start, DateTime end)
	{
		m_stopped = false;
		OnProgress(new LogProgress(0, 0, LogState.PreparingToListingFiles));
		string[] location = GetLogLocation();
		if (location == null)
		{
			OnProgress(new LogProgress(0, 0, LogState.DownloadCompleted));
			return;
		}
		string source = location[0] + "/" + location[1];
		using (SqliteConnection db = OpenDatabase())
		{
			OnProgress(new LogProgress(0, 0, LogState.FileLoading));
			Deliver(db, source, null, start, end);

			OnProgress(new LogProgress(0, 0, LogState.ScanningForLogs));
			var files = new List<S3Object>();
			var request = new ListObjectsV2Request { BucketName = location[0], Prefix = location[1] };
			ListObjectsV2Response response;
			do
			{
				response = m_session.Client.ListObjectsV2(request);
				foreach (S3Object file in response.S3Objects)
				{
					// A file written before the range began holds no request of it.
					if (file.LastModified >= start && !IsRead(db, source, file.Key))
						files.Add(file);
				}
				request.ContinuationToken = response.NextContinuationToken;
			}
			while (response.IsTruncated);
			OnProgress(new LogProgress(0, files.Count, LogState.ScanningForLogs));

			for (int i = 0; i < files.Count; i++)
			{
				if (m_stopped)
				{
					OnProgress(new LogProgress(i, files.Count, LogState.WaitingForRequest));
					return;
				}
				Store(db, source, location[0], files[i].Key);
				Deliver(db, source, files[i].Key, start, end);
				OnProgress(new LogProgress(i + 1, files.Count, LogState.ListingFiles));
			}
		}
		OnProgress(new LogProgress(0, 0, LogState.DownloadCompleted));
	}

	private static SqliteConnection OpenDatabase()
	{
		var db = new SqliteConnection("Data Source=" + OptionsFactory.LogDatabaseConnectionString.Replace('\\', Path.DirectorySeparatorChar));
		db.Open();
		Execute(db, "CREATE TABLE IF NOT EXISTS LogFiles (Source TEXT, FileKey TEXT, Fields TEXT, PRIMARY KEY (Source, FileKey));" +
			"CREATE TABLE IF NOT EXISTS Records (Source TEXT, FileKey TEXT, LogTime INTEGER, Line TEXT);" +
			"CREATE INDEX IF NOT EXISTS RecordsByTime ON Records (Source, LogTime)");
		return db;
	}

	private static SqliteCommand Command(SqliteConnection db, string sql, params object[] values)
	{
		SqliteCommand command = db.CreateCommand();
		command.CommandText = sql;
		for (int i = 0; i < values.Length; i++)
			command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
		return command;
	}

	private static void Execute(SqliteConnection db, string sql, params object[] values)
	{
		using (SqliteCommand command = Command(db, sql, values))
			command.ExecuteNonQuery();
	}

	private static bool IsRead(SqliteConnection db, string source, string fileKey)
	{
		using (SqliteCommand command = Command(db, "SELECT COUNT(*) FROM LogFiles WHERE Source = @p0 AND FileKey = @p1", source, fileKey))
			return (long)command.ExecuteScalar() > 0;
	}

	/// <summary>
	/// Reads a log file (gzip-compressed when its name says so) into the database.
	/// </summary>
	private void Store(SqliteConnection db, string source, string logBucket, string fileKey)
	{
		string fields = null;
		using (GetObjectResponse file = m_session.Client.GetObject(logBucket, fileKey))
		using (Stream stream = fileKey.EndsWith(".gz") ? new GZipStream(file.ResponseStream, CompressionMode.Decompress) : file.ResponseStream)
		using (var reader = new StreamReader(stream))
		using (SqliteTransaction transaction = db.BeginTransaction())
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				if (line.StartsWith("#Fields:"))
					fields = line.Substring("#Fields:".Length).Trim();
				if (line.StartsWith("#"))
					continue;
				BaseLogRecord record = ParseRecord(line, fields);
				if (record != null)
					Execute(db, "INSERT INTO Records (Source, FileKey, LogTime, Line) VALUES (@p0, @p1, @p2, @p3)", source, fileKey, record.Time.Ticks, line);
			}
			Execute(db, "INSERT INTO LogFiles (Source, FileKey, Fields) VALUES (@p0, @p1, @p2)", source, fileKey, fields);
			transaction.Commit();
		}
	}

	/// <summary>
	/// Hands on the records of the range (of one file, or all) that were not handed on before.
	/// </summary>
	private void Deliver(SqliteConnection db, string source, string fileKey, DateTime start, DateTime end)
	{
		var records = new List<BaseLogRecord>();
		using (SqliteCommand command = Command(db, "SELECT r.rowid, r.Line, f.Fields FROM Records r JOIN LogFiles f ON f.Source = r.Source AND f.FileKey = r.FileKey " +
			"WHERE r.Source = @p0 AND (@p1 IS NULL OR r.FileKey = @p1) AND r.LogTime >= @p2 AND r.LogTime <= @p3", source, fileKey, start.Ticks, end.Ticks))
		using (SqliteDataReader reader = command.ExecuteReader())
		{
			while (reader.Read())
			{
				if (m_delivered.Add(reader.GetInt64(0)))
					records.Add(ParseRecord(reader.GetString(1), reader.IsDBNull(2) ? null : reader.GetString(2)));
			}
		}
		if (records.Count > 0 && m_recordsReceived != null)
			m_recordsReceived(this, new LogRecordsEventArgs(records));
	}

	private void OnProgress(LogProgress progress)
	{
		if (m_progressChanged != null)
			m_progressChanged(this, progress);
	}
}
