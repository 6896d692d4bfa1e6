using System.Collections.Generic;

/// <summary>
/// Counts of requests per client: those in progress and those refused as not authorized.
/// </summary>
public class RequestCounters
{
    private static RequestCounters s_instance;
    private readonly Dictionary<string, RequestCounter> m_counters = new Dictionary<string, RequestCounter>();

    public static RequestCounters GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new RequestCounters();
        }
        return s_instance;
    }

    /// <summary>
    /// A snapshot of every client's counts.
    /// </summary>
    public IDictionary<string, RequestCounter> Resume()
    {
        lock (m_counters)
        {
            return new Dictionary<string, RequestCounter>(m_counters);
        }
    }
}

public class RequestCounter
{
    public long RequestProgressCount { get; set; }
    public long NotAuthorizedRequestCount { get; set; }
}
