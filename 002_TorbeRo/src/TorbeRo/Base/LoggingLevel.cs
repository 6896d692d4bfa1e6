namespace TorbeRo.Base
{
    /// <summary>
    /// How much the program logs, from least to most. The order matters: LoggingOptions compares
    /// levels with &gt;.
    /// </summary>
    public enum LoggingLevel
    {
        Low,
        Normal,
        Debug
    }
}
