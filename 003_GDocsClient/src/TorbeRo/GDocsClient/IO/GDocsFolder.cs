using System.Collections.Generic;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.GDocsClient.GDocs;
using TorbeRo.GDocsClient.Interfaces;

namespace TorbeRo.GDocsClient.IO
{
    /// <summary>
    /// A folder (collection) on Google Docs, or the account's root. Its path is the titles from the
    /// root down, joined by '/'.
    /// </summary>
    public class GDocsFolder : Bucket, IGDocsItem
    {
        private const string RootId = "folder:root";

        /// <summary>
        /// The account's root folder.
        /// </summary>
        public GDocsFolder(Settings settings)
            : this(settings, null, RootId, settings.Name)
        {
            ItemType = ObjectType.Root;
        }

        public GDocsFolder(Settings settings, GDocsFolder parent, string resourceId, string name)
        {
            Initialize(settings);
            ParentItem = parent;
            ResourceId = resourceId;
            Name = name;
            Path = parent == null ? string.Empty : parent.ChildPath(name);
            ItemType = ObjectType.Folder;
        }

        public bool IsRoot
        {
            get { return ResourceId == RootId; }
        }

        public string ResourceId { get; private set; }

        /// <summary>
        /// A folder has no content to download.
        /// </summary>
        public string Href
        {
            get { return null; }
        }

        public string DownloadFormat
        {
            get { return string.Empty; }
        }

        internal string ChildPath(string name)
        {
            return Path.Length == 0 ? name : Path + "/" + name;
        }

        public override List<StorageItem> GetItems()
        {
            GDocsConnection connection = GDocsConnection.Create((GDocsSettings)GetStorage());
            var items = new List<StorageItem>(connection.ListFolders(this, null));
            foreach (GDocsFileInfo info in connection.ListFiles(this, null, null))
                items.Add(GDocsFileFactory.Create(GetStorage(), this, info));
            return items;
        }

        public override Bucket CreateFolder(string name)
        {
            return GDocsConnection.Create((GDocsSettings)GetStorage()).CreateFolder(this, name, null);
        }

        /// <summary>
        /// The file of that name in this folder, to test whether it exists or to upload to.
        /// </summary>
        public override StorageItem CreateItem(string name)
        {
            string path = ChildPath(name);
            return new GDocsFile(GetStorage(), path) { ParentItem = this, Path = path };
        }
    }
}
