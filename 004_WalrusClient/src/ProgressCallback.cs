using System;

/// <summary>
/// What a long operation reports its progress to, and asks whether it was cancelled. Handlers
/// added here hear each report and the cancellation.
/// </summary>
public class ProgressCallback
{
    private event EventHandler<ProgressEventArgs> m_progress;
    private event EventHandler m_cancelled;

    public bool Cancelled { get; private set; }

    public void AddProgressHandler(EventHandler<ProgressEventArgs> handler)
    {
        m_progress += handler;
    }

    public void AddCancelHandler(EventHandler handler)
    {
        m_cancelled += handler;
    }

    public void Cancel()
    {
        Cancelled = true;
        if (m_cancelled != null)
            m_cancelled(this, EventArgs.Empty);
    }

    /// <summary>
    /// Reports how many bytes are done so far.
    /// </summary>
    public void ReportProgress(long processedBytes)
    {
        ReportProgress(ProgressEventArgs.Create(0, processedBytes, 0));
    }

    public virtual void ReportProgress(ProgressEventArgs progress)
    {
        if (m_progress != null)
            m_progress(this, progress);
    }
}

/// <summary>
/// A progress callback that remembers the last report's byte counts.
/// </summary>
public class ProgressReporter : ProgressCallback
{
    public long ProcessedBytes { get; private set; }

    public long TotalBytes { get; private set; }

    public override void ReportProgress(ProgressEventArgs progress)
    {
        ProcessedBytes = progress.ProcessedBytes;
        TotalBytes = progress.TotalBytes;
        base.ReportProgress(progress);
    }
}

/// <summary>
/// One progress report: percent done, bytes done, and bytes in all (0 when unknown).
/// </summary>
public class ProgressEventArgs : EventArgs
{
    public int Percent { get; private set; }

    public long ProcessedBytes { get; private set; }

    public long TotalBytes { get; private set; }

    public static ProgressEventArgs Create(int percent, long processedBytes, long totalBytes)
    {
        return new ProgressEventArgs { Percent = percent, ProcessedBytes = processedBytes, TotalBytes = totalBytes };
    }
}
