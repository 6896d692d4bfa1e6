using TorbeRo.Client.Options;

/// <summary>
/// A file, folder or container of an account; knows the settings of the account it belongs to.
/// </summary>
// ReSharper disable once CheckNamespace
public class StorageItem
{
    private Settings m_storage;

    public void Initialize(Settings storage)
    {
        m_storage = storage;
    }

    public Settings GetStorage()
    {
        return m_storage;
    }
}
