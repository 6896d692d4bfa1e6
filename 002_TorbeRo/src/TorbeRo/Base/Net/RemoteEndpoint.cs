namespace TorbeRo.Base.Net
{
    /// <summary>
    /// The remote end of a transfer.
    /// </summary>
    public class RemoteEndpoint : StorageItem
    {
    }
}
