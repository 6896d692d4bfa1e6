using System;

/// <summary>
/// Adds up the bytes and seconds of a run of commands: the speed so far, the time taken and the
/// time left for the bytes still to go.
/// </summary>
// ReSharper disable once CheckNamespace
public class SpeedCounter
{
    private readonly long m_totalBytes;
    private long m_processedBytes;
    private double m_finishedSeconds;
    private double m_currentSeconds;

    public SpeedCounter(long totalBytes)
    {
        m_totalBytes = totalBytes;
    }

    /// <summary>
    /// Bytes per second over the whole run.
    /// </summary>
    public int Speed
    {
        get
        {
            double seconds = m_finishedSeconds + m_currentSeconds;
            return seconds > 0 ? (int)Math.Min(int.MaxValue, m_processedBytes / seconds) : 0;
        }
    }

    public long ProcessedBytes
    {
        get { return m_processedBytes; }
    }

    public TimeSpan Time
    {
        get { return TimeSpan.FromSeconds(m_finishedSeconds + m_currentSeconds); }
    }

    /// <summary>
    /// Zero when the total is unknown or already reached.
    /// </summary>
    public TimeSpan EstimatedTime
    {
        get
        {
            int speed = Speed;
            if (speed == 0 || m_totalBytes <= m_processedBytes)
                return TimeSpan.Zero;
            return TimeSpan.FromSeconds((m_totalBytes - m_processedBytes) / (double)speed);
        }
    }

    /// <summary>
    /// Bytes moved by the running command, which has run for seconds; the first report of a
    /// command starts its time, the last one adds it to the run's.
    /// </summary>
    public void AddProcceeded(long bytes, double seconds, bool firstUpdate, bool lastUpdate)
    {
        m_processedBytes += bytes;
        m_currentSeconds = seconds;
        if (lastUpdate)
        {
            m_finishedSeconds += seconds;
            m_currentSeconds = 0;
        }
    }

    /// <summary>
    /// A command that reports no bytes ran for seconds.
    /// </summary>
    public void AddProcceeded(double seconds)
    {
        m_finishedSeconds += seconds;
    }
}
