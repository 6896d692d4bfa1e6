/// <summary>
/// A storage item whose contents are counted as they are listed. The versions pane lists the
/// versions of such items: each source hands them over at once (ListsVersionsAtOnce) or page by page to the
/// handlers added with AddPageReceived, and each version tells its number and whether it is the current one.
/// </summary>
// ReSharper disable once CheckNamespace
public class CountedItem : FileItem2
{
    private bool m_skipped;
    private PageReceivedHandler m_pageReceived;

    /// <summary>
    /// How many items it holds, as counted so far.
    /// </summary>
    public int HostedElementsCount { get; set; }

    /// <summary>
    /// The address anyone can read it at, when it has one.
    /// </summary>
    public string PublicUrl { get; set; }

    /// <summary>
    /// True when the listing passed over it; such rows are drawn grey.
    /// </summary>
    public bool Skipped()
    {
        return m_skipped;
    }

    public void SetSkipped(bool value)
    {
        m_skipped = value;
    }

    /// <summary>
    /// Adds a handler for the pages of versions as they arrive.
    /// </summary>
    public void AddPageReceived(PageReceivedHandler handler)
    {
        m_pageReceived += handler;
    }

    public void RemovePageReceived(PageReceivedHandler handler)
    {
        m_pageReceived -= handler;
    }

    /// <summary>
    /// True while a handler listens for pages.
    /// </summary>
    public bool HasPageReceivedHandlers()
    {
        return m_pageReceived != null;
    }

    /// <summary>
    /// True when GetVersions returns the whole list; otherwise GetVersions hands it on in pages.
    /// </summary>
    public virtual bool ListsVersionsAtOnce()
    {
        return true;
    }

    /// <summary>
    /// The item's versions, newest first.
    /// </summary>
    public virtual StorageItem[] GetVersions(ILoadContext context)
    {
        throw new System.NotSupportedException(NotSupported("list the versions of"));
    }

    /// <summary>
    /// Forgets the versions listed so far, so the next GetVersions lists them from the start.
    /// </summary>
    public virtual void ResetVersions()
    {
        // An item that lists no versions keeps none.
    }

    /// <summary>
    /// The version's number, the oldest being 1; 0 for an item that is not one version.
    /// </summary>
    public virtual int GetVersionNumber()
    {
        return 0;
    }

    /// <summary>
    /// True for the current version.
    /// </summary>
    public virtual bool IsCurrentVersion()
    {
        return true;
    }
}
