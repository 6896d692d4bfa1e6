using System.Linq;

/// <summary>
/// How a listing picks nodes: by name prefix.
/// </summary>
public enum SearchType
{
    Prefix
}

/// <summary>
/// What a paged listing is asked for: a filter on node names, and the marker and state it goes on
/// from (none for a listing from the start).
/// </summary>
public class ListOptions
{
    private readonly string m_filter;
    private readonly SearchType m_searchType;
    private readonly string m_marker;
    private readonly object m_state;

    public ListOptions(string filter, SearchType searchType)
    {
        m_filter = filter;
        m_searchType = searchType;
    }

    /// <summary>
    /// The nodes whose names start with the filter; all of them without a filter.
    /// </summary>
    public FileSystemEntry[] Filter(FileSystemEntry[] nodes)
    {
        if (string.IsNullOrEmpty(m_filter))
            return nodes;
        return nodes.Where(node => node.DisplayName != null && node.DisplayName.StartsWith(m_filter)).ToArray();
    }

    public string GetMarker()
    {
        return m_marker;
    }

    public object GetState()
    {
        return m_state;
    }
}
