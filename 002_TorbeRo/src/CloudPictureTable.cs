/*
 * Keeps static, process-wide lookups for cloud types: a lazily created CloudType-to-ExplorerItem
 * dictionary, a shared ImageList, an initialized flag and a pluggable delegate that turns a type
 * into an index. Callers fill GetInfoByType() and assign resolver before using FindInfo or
 * ResolveIndex.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TorbeRo.Base;
using TorbeRo.Client.Options;
using TextData;

public class ExplorerItem
{
	private string FolderOpenImageID;

    public string Name
    {
        get { return FolderOpenImageID; }
        set { FolderOpenImageID = value; }
    }

}

public class CloudTypeRegistry
{
	private static Dictionary<CloudType, ExplorerItem> descriptions;
    public delegate int IndexResolver(CloudType type);
    public static IndexResolver resolver;
    private static ImageList imageList;
    private static bool cloudImageOnAccountLevelOnly;

    /// <summary>
    /// Returns null and logs a warning when the type has no entry, so callers must check for null
    /// instead of catching an exception.
    /// </summary>
    public static ExplorerItem FindInfo(CloudType cloudType)
    {
        if (!GetInfoByType().ContainsKey(cloudType))
        {
            AccountFilterSettings.GetLogger().Warn(StringTable.CachedString293());
            return null;
        }
        return GetInfoByType()[cloudType];
    }

    public static Dictionary<CloudType, ExplorerItem> GetInfoByType()
    {
        return descriptions ?? (descriptions = new Dictionary<CloudType, ExplorerItem>());
    }

    public static ImageList GetIcons()
    {
        return imageList;
    }

    public static void SetIcons(ImageList value)
    {
        imageList = value;
    }

    public static bool IsInitialized()
    {
        return cloudImageOnAccountLevelOnly;
    }

    public static void SetInitialized(bool value)
    {
        cloudImageOnAccountLevelOnly = value;
    }

    /// <summary>
    /// The flag starts true before any other member runs, so IsInitialized reports true until
    /// SetInitialized(false) is called.
    /// </summary>
    static CloudTypeRegistry()
    {
        SetInitialized(true);
    }

    /// <summary>
    /// Throws InvalidOperationException until resolver is assigned; after that the delegate alone
    /// decides the index.
    /// </summary>
    public static int ResolveIndex(CloudType cloudType)
    {
        if (resolver == null)
            throw new InvalidOperationException(StringTable.CachedString294());

        return resolver(cloudType);
    }
}
