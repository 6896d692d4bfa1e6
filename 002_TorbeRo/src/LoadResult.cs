using System.Collections.Generic;

/// <summary>
/// Result of loading a distribution and its key pairs in the background
/// </summary>
public class LoadResult
{
    private Distribution2 m_Value;

    private Dictionary<string, KeyPair> m_Value2;

    /// <summary>
    /// Ctor that wraps up the loaded distribution and key pairs
    /// </summary>
    /// <param name="info">Loaded distribution</param>
    /// <param name="distributions">Loaded key pairs</param>
    public LoadResult(Distribution2 info, Dictionary<string, KeyPair> distributions)
    {
        // Either argument may be null; the control treats null key pairs as an empty signer list.
        SetDistributionConfig(info);
        SetKeyPairs(distributions);
    }

    #region Public properties

    /// <summary>
    /// Gets distribution associated with this background job
    /// </summary>
    public Distribution2 GetDistributionConfig()
    {
        return m_Value;
    }

    /// <summary>
    /// Sets distribution associated with this background job
    /// </summary>
    public void SetDistributionConfig(Distribution2 value)
    {
        m_Value = value;
    }

    /// <summary>
    /// Gets key pairs associated with this background job
    /// </summary>
    public Dictionary<string, KeyPair> GetKeyPairs()
    {
        return m_Value2;
    }

    /// <summary>
    /// Sets key pairs associated with this background job
    /// </summary>
    public void SetKeyPairs(Dictionary<string, KeyPair> value)
    {
        m_Value2 = value;
    }

    #endregion Public properties
}
