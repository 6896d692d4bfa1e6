using System;

/// <summary>
/// Carries one transfer's progress; the constructor stores the values as given and does not check
/// that transferred plus remaining equals total.
/// </summary>
public class TransferProgressEventArgs: EventArgs 
{
    public TransferProgressEventArgs(int index, long transferred, long remaining, long total, TimeSpan elapsed)
    {
        Index = index;
        Total = total;
        Transferred = transferred;
        Remaining = remaining;
        Elapsed = elapsed;
    }

    public int Index { get; private set; }
    
    public long Total { get; private set; }
    
    public long Transferred { get; private set; }
    
    public long Remaining { get; private set; }
    
    public TimeSpan Elapsed { get; private set; }
}
