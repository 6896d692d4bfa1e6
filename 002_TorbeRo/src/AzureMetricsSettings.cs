using Microsoft.Azure.Storage.Shared.Protocol;

/// <summary>
/// The service properties of an Azure storage account's blob service that its logging and metrics
/// pages edit: which requests are logged, the hour metrics, and how long each is kept.
/// </summary>
// ReSharper disable once CheckNamespace
public class AzureMetricsSettings
{
    public AzureMetricsSettings(ServiceProperties properties)
    {
        Properties = properties;
        LogProperties = new AzureLoggingProperties(properties.Logging);
        Metrics = new AzureHourMetrics(properties.HourMetrics);
    }

    public ServiceProperties Properties { get; private set; }

    public AzureLoggingProperties LogProperties { get; private set; }

    public AzureHourMetrics Metrics { get; private set; }
}

/// <summary>
/// Whether read, write and delete requests are logged, and for how long logs are kept.
/// </summary>
// ReSharper disable once CheckNamespace
public class AzureLoggingProperties
{
    private readonly LoggingProperties m_logging;

    public AzureLoggingProperties(LoggingProperties logging)
    {
        m_logging = logging;
        RetentionProperties = new AzureRetentionProperties(() => logging.RetentionDays, days => logging.RetentionDays = days);
    }

    public bool Read
    {
        get { return (m_logging.LoggingOperations & LoggingOperations.Read) != 0; }
        set { Set(LoggingOperations.Read, value); }
    }

    public bool Write
    {
        get { return (m_logging.LoggingOperations & LoggingOperations.Write) != 0; }
        set { Set(LoggingOperations.Write, value); }
    }

    public bool Delete
    {
        get { return (m_logging.LoggingOperations & LoggingOperations.Delete) != 0; }
        set { Set(LoggingOperations.Delete, value); }
    }

    public AzureRetentionProperties RetentionProperties { get; private set; }

    private void Set(LoggingOperations operation, bool on)
    {
        m_logging.LoggingOperations = on ? m_logging.LoggingOperations | operation : m_logging.LoggingOperations & ~operation;
    }
}

/// <summary>
/// The hour metrics: on or off, with the APIs or not, and for how long they are kept.
/// </summary>
// ReSharper disable once CheckNamespace
public class AzureHourMetrics
{
    private readonly MetricsProperties m_metrics;

    public AzureHourMetrics(MetricsProperties metrics)
    {
        m_metrics = metrics;
        RetentionProperties = new AzureRetentionProperties(() => metrics.RetentionDays, days => metrics.RetentionDays = days);
    }

    public bool Enabled
    {
        get { return m_metrics.MetricsLevel != MetricsLevel.None; }
        set { m_metrics.MetricsLevel = value ? (IncludeApis ? MetricsLevel.ServiceAndApi : MetricsLevel.Service) : MetricsLevel.None; }
    }

    public bool IncludeApis
    {
        get { return m_metrics.MetricsLevel == MetricsLevel.ServiceAndApi; }
        set { m_metrics.MetricsLevel = Enabled ? (value ? MetricsLevel.ServiceAndApi : MetricsLevel.Service) : MetricsLevel.None; }
    }

    public AzureRetentionProperties RetentionProperties { get; private set; }
}

/// <summary>
/// How many days logs or metrics are kept; without retention, for ever. The days stay as they
/// were set while retention is off.
/// </summary>
// ReSharper disable once CheckNamespace
public class AzureRetentionProperties
{
    private readonly System.Func<int?> m_get;
    private readonly System.Action<int?> m_set;
    private int m_days;

    public AzureRetentionProperties(System.Func<int?> get, System.Action<int?> set)
    {
        m_get = get;
        m_set = set;
        m_days = get() ?? 1;
    }

    public bool Enabled
    {
        get { return m_get() != null; }
        set { m_set(value ? (int?)m_days : null); }
    }

    public int Days
    {
        get { return m_get() ?? m_days; }
        set
        {
            m_days = value;
            if (Enabled)
                m_set(value);
        }
    }
}
