using TorbeRo.Client.IO;
using TorbeRo.Client.Options;

namespace TorbeRo.GDocsClient.IO
{
    /// <summary>
    /// Makes the file items of a folder's listing.
    /// </summary>
    public static class GDocsFileFactory
    {
        public static IStorageItem Create(Settings settings, IStorageFolder parent, GDocsFileInfo info)
        {
            var folder = (GDocsFolder)parent;
            string path = folder.ChildPath(info.Title);
            return new GDocsFile(settings, path, info.Title)
            {
                ResourceId = info.ResourceID,
                Href = info.Href,
                DocsItemType = info.ItemType,
                Size = info.Size,
                TimeStamp = info.Updated,
                ParentItem = folder,
                Path = path
            };
        }
    }
}
