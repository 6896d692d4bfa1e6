namespace TorbeRo.Base.Net
{
    /// <summary>
    /// The local end of a transfer.
    /// </summary>
    public class LocalEndpoint : StorageItem
    {
    }
}
