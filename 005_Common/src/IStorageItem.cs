using System.Globalization;
using TorbeRo.Client;

/// <summary>
/// A file of a storage whose items say themselves how they are shown (display name, breadcrumb,
/// size text) and which account instance they belong to.
/// </summary>
// ReSharper disable once CheckNamespace
public abstract class IStorageItem : FileItem2
{
    /// <summary>
    /// The account the item belongs to.
    /// </summary>
    public abstract ICloudInstance GetCloudInstance();

    protected abstract void InitializeACL();

    /// <summary>
    /// Opens the item; false when the storage cannot.
    /// </summary>
    public abstract bool Execute();

    /// <summary>
    /// Where the item is, as the address bar shows it.
    /// </summary>
    public abstract string BreadCrumb { get; }

    public abstract string DisplayName { get; }

    public abstract string FullName { get; }

    /// <summary>
    /// The size as the file list shows it: the byte count.
    /// </summary>
    public virtual string SizeString
    {
        get { return Size.ToString("N0", CultureInfo.CurrentCulture); }
    }

    /// <summary>
    /// The size of the content before the storage stored it.
    /// </summary>
    public abstract long OriginalSize { get; }
}
