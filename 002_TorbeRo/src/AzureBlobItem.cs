using TorbeRo.AzureClient.Azure;

/// <summary>
/// How a block blob is stored: its access tier.
/// </summary>
public enum StorageTier
{
    Hot,
    Premium,
    Cool,
    Archive
}

/// <summary>
/// An item that knows the access tier it is stored in.
/// </summary>
public interface IShellFolder
{
    StorageTier AzureStorageType();
}

/// <summary>
/// A blob of an Azure container, with its kind and access tier.
/// </summary>
public class AzureBlobItem : FileItem2, IShellFolder
{
    private readonly BlobType m_blobType;
    private readonly StorageTier m_tier;

    public AzureBlobItem(BlobType blobType, StorageTier tier)
    {
        m_blobType = blobType;
        m_tier = tier;
    }

    public BlobType BlobType()
    {
        return m_blobType;
    }

    public StorageTier AzureStorageType()
    {
        return m_tier;
    }
}

namespace TorbeRo.AzureClient.Azure
{
    public enum BlobType
    {
        BlockBlob,
        PageBlob,
        AppendBlob
    }
}
