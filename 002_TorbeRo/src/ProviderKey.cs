/// <summary>
/// Names one of the S3 regions a session offers: the region's system name, such as us-east-1.
/// </summary>
// ReSharper disable once CheckNamespace
public class ProviderKey
{
    public ProviderKey(string systemName)
    {
        SystemName = systemName;
    }

    public string SystemName { get; private set; }

    public override bool Equals(object obj)
    {
        var other = obj as ProviderKey;
        return other != null && other.SystemName == SystemName;
    }

    public override int GetHashCode()
    {
        return SystemName.GetHashCode();
    }
}
