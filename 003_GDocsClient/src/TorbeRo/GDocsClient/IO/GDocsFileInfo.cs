using System;
using TorbeRo.GDocsClient.Data;

namespace TorbeRo.GDocsClient.IO
{
    /// <summary>
    /// What a feed entry tells of a file: its id, title, where it downloads from, its size, when
    /// it changed and its kind.
    /// </summary>
    public class GDocsFileInfo
    {
        private const string KindScheme = "http://schemas.google.com/g/2005#kind";
        private const string KindPrefix = "http://schemas.google.com/docs/2007#";

        public GDocsFileInfo(feedEntry entry)
        {
            ResourceID = entry.resourceId;
            Title = entry.title;
            Href = entry.content == null ? null : entry.content.src;
            Size = entry.quotaBytesUsed;
            Updated = entry.updated.ToUniversalTime();
            switch (Kind(entry))
            {
                case "document":
                    ItemType = GDocsItemType.Document;
                    break;
                case "drawing":
                    ItemType = GDocsItemType.Drawing;
                    break;
                case "presentation":
                    ItemType = GDocsItemType.Presentation;
                    break;
                case "spreadsheet":
                    ItemType = GDocsItemType.SpreadSheet;
                    break;
                default:
                    ItemType = GDocsItemType.File;
                    break;
            }
        }

        public string ResourceID { get; private set; }

        public string Title { get; private set; }

        public string Href { get; private set; }

        public long Size { get; private set; }

        /// <summary>
        /// UTC.
        /// </summary>
        public DateTime Updated { get; private set; }

        public GDocsItemType ItemType { get; private set; }

        internal static bool IsFolder(feedEntry entry)
        {
            return Kind(entry) == "folder";
        }

        /// <summary>
        /// The kind the entry's kind category names, such as "file" or "folder"; null when it has
        /// none.
        /// </summary>
        private static string Kind(feedEntry entry)
        {
            if (entry.category != null)
            {
                foreach (feedEntryCategory category in entry.category)
                {
                    if (category.scheme == KindScheme && category.term != null && category.term.StartsWith(KindPrefix))
                        return category.term.Substring(KindPrefix.Length);
                }
            }
            return null;
        }
    }
}
