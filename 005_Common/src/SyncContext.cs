using System;

/// <summary>
/// Passed into long storage calls: they report the bytes they move and stop when it is cancelled.
/// </summary>
// ReSharper disable once CheckNamespace
public class SyncContext
{
    private volatile bool m_cancelled;

    public event EventHandler Canceled;

    public bool IsCancelled
    {
        get { return m_cancelled; }
    }

    public virtual void Cancel()
    {
        m_cancelled = true;
        if (Canceled != null)
            Canceled(this, EventArgs.Empty);
    }

    /// <summary>
    /// Called as bytes are moved, with the count moved since the last call.
    /// </summary>
    public virtual void Processed(long bytes)
    {
    }
}

/// <summary>
/// The context a command hands to the storage it writes to or deletes from.
/// </summary>
// ReSharper disable once CheckNamespace
public class DeleteResourceOptions : SyncContext
{
}
