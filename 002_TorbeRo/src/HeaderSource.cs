/// <summary>
/// A file whose HTTP headers and versions can be read; IsCurrentVersion is true for its current version.
/// </summary>
// ReSharper disable once CheckNamespace
public interface HeaderSource
{
    bool IsCurrentVersion();
}

public delegate void PageReceivedHandler(object sender, PageReceivedEventArgs e);

/// <summary>
/// One page of a listing: its items (GetItems) and whether it is the last (IsLast).
/// </summary>
public class PageReceivedEventArgs : System.EventArgs
{
    private readonly StorageItem[] m_items;
    private readonly bool m_last;

    public PageReceivedEventArgs(StorageItem[] items, bool last)
    {
        m_items = items;
        m_last = last;
    }

    public StorageItem[] GetItems()
    {
        return m_items;
    }

    public bool IsLast()
    {
        return m_last;
    }
}
