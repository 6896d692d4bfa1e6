/// <summary>
/// A storage item whose contents are counted as they are listed.
/// </summary>
// ReSharper disable once CheckNamespace
public class CountedItem : StorageItem
{
    private bool m_skipped;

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
}
