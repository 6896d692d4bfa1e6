/// <summary>
/// A file whose HTTP headers and versions can be read; HI is true for its current version.
/// </summary>
// ReSharper disable once CheckNamespace
public interface HeaderSource
{
    bool HI();
}

public delegate void PageReceivedHandler(object sender, PageReceivedEventArgs e);

/// <summary>
/// One page of a listing: its items (a) and whether it is the last (B).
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

    public StorageItem[] a()
    {
        return m_items;
    }

    public bool B()
    {
        return m_last;
    }
}
