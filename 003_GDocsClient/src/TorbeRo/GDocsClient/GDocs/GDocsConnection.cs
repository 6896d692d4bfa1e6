using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TorbeRo.Base;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.GDocsClient.Data;
using TorbeRo.GDocsClient.Interfaces;
using TorbeRo.GDocsClient.IO;

namespace TorbeRo.GDocsClient.GDocs
{
    /// <summary>
    /// The calls on one Google Docs account: listing, folders, downloads, uploads (whole or in a
    /// resumable session), deleting and moving. A response with an error status is thrown as an
    /// exception: Status404Exception, Status410Exception, or ClientLibException.
    /// </summary>
    public class GDocsConnection
    {
        private const string NextRel = "next";

        private readonly GDocsSettings m_settings;
        private readonly GDocsClient m_client;

        private GDocsConnection(GDocsSettings settings)
        {
            m_settings = settings;
            // One token a user and way of signing in, shared by all connections of the process.
            m_client = new GDocsClient(settings.AuthenticationType + ":" + settings.UserName, settings.UserName, settings.Password,
                                       settings.AuthenticationType, settings.AccountType, GDocsClient.DefaultRootUri);
        }

        public static GDocsConnection Create(GDocsSettings settings)
        {
            return new GDocsConnection(settings);
        }

        public IList<GDocsFolder> ListFolders(GDocsFolder folder, SyncContext sync)
        {
            var folders = new List<GDocsFolder>();
            foreach (feedEntry entry in ReadFeed(m_client.ListFolder(folder, sync), sync))
            {
                if (GDocsFileInfo.IsFolder(entry))
                    folders.Add(new GDocsFolder(m_settings, folder, entry.resourceId, entry.title));
            }
            return folders;
        }

        /// <summary>
        /// The files in the folder; with a name, only those whose title is that name.
        /// </summary>
        public IList<GDocsFileInfo> ListFiles(GDocsFolder folder, string exactName, SyncContext sync)
        {
            var files = new List<GDocsFileInfo>();
            foreach (feedEntry entry in ReadFeed(m_client.ListFiles(folder, exactName, sync), sync))
            {
                if (!GDocsFileInfo.IsFolder(entry))
                    files.Add(new GDocsFileInfo(entry));
            }
            return files;
        }

        public GDocsFolder CreateFolder(GDocsFolder parent, string name, SyncContext sync)
        {
            IncompleteUploadStatus response = Check(m_client.CreateFolder(parent, name, sync));
            var serializer = new XmlSerializer(typeof(feedEntry), new XmlRootAttribute("entry") { Namespace = "http://www.w3.org/2005/Atom" });
            var entry = (feedEntry)serializer.Deserialize(new StringReader(response.ReadContentAsString()));
            return new GDocsFolder(m_settings, parent, entry.resourceId, entry.title);
        }

        public bool GetFileExists(GDocsFile file, SyncContext sync)
        {
            return ListFiles((GDocsFolder)file.ParentItem, file.Name, sync).Count > 0;
        }

        /// <summary>
        /// The content, exported in the file's download format; the caller closes the stream.
        /// </summary>
        public Stream GetFileAsStream(GDocsFile file, SyncContext sync)
        {
            return Check(m_client.GetFileAsStream(file, sync, false)).GetBody();
        }

        public void DeleteResource(string resourceId, DeleteResourceOptions sync)
        {
            Check(m_client.DeleteResource(resourceId, sync));
        }

        public void DeleteResource(StorageItem item, DeleteResourceOptions sync)
        {
            Check(m_client.DeleteResource((IGDocsItem)item, sync));
        }

        /// <summary>
        /// Moves the file or folder into the folder of the destination id ("folder:root" for the
        /// root).
        /// </summary>
        public void MoveResource(string resourceId, string destCollectionId, DeleteResourceOptions sync)
        {
            Check(m_client.MoveResource(resourceId, destCollectionId, sync));
        }

        /// <summary>
        /// Uploads the stream as the file's content in one request.
        /// </summary>
        public void PutFileStream2(GDocsFile file, Stream stream, DeleteResourceOptions sync)
        {
            InternalPutObjectNonChunked(file, null, delegate { return stream; }, file.Size, sync);
        }

        /// <summary>
        /// Opens a resumable upload session for the file in its folder; the payload is the
        /// session's address, where the parts go.
        /// </summary>
        internal TextPayload InitiateMultipartUpload(IStorageItem file, SyncContext sync)
        {
            string link = m_client.CreateResumableMediaLink(file, false, sync);
            IncompleteUploadStatus response = Check(m_client.StartUploading(link, file, false, sync));
            return new TextPayload { Payload = response.Headers[ResponseHeaders.Location] };
        }

        /// <summary>
        /// How much of the session's upload the service holds: the Range header (absent before the
        /// first byte) and the ETag, the MD5 hex of those bytes.
        /// </summary>
        internal IncompleteUploadStatus GetIncompleteUploadCurrentPosition(string location, SyncContext sync)
        {
            return Check(m_client.GetIncompleteUploadCurrentPosition(location, sync));
        }

        internal IncompleteUploadStatus UploadPart(string location, string filename, long startPosition, long length, bool lastChunk,
                                                   Producer<Stream> input, SyncContext sync)
        {
            return Check(m_client.UploadPart(location, filename, startPosition, length, lastChunk, input, sync));
        }

        /// <summary>
        /// Uploads the file's content of the given length in one request of a new session. The
        /// headers of the metadata are not sent: the service keeps none of its own.
        /// </summary>
        internal void InternalPutObjectNonChunked(IStorageItem file, UploadMetadata metadata, Producer<Stream> input, long length, SyncContext sync)
        {
            file.Size = length;
            string location = InitiateMultipartUpload(file, sync).Payload;
            Check(m_client.UploadWholeFile(location, file, input(), false, sync));
        }

        internal void InternalPutObjectNonChunked(IStorageFolder folder, string name, UploadMetadata metadata, Producer<Stream> input, long length, SyncContext sync)
        {
            InternalPutObjectNonChunked((IStorageItem)folder.CreateItem(name), metadata, input, length, sync);
        }

        /// <summary>
        /// The entries of the feed and of the pages its next links lead to.
        /// </summary>
        private IEnumerable<feedEntry> ReadFeed(IncompleteUploadStatus response, SyncContext sync)
        {
            while (true)
            {
                feed page = ParseFeed(Check(response).ReadContentAsString());
                if (page.entry != null)
                {
                    foreach (feedEntry entry in page.entry)
                        yield return entry;
                }

                string next = NextLink(page);
                if (next == null)
                    yield break;
                response = m_client.GetNextResults(next, sync);
            }
        }

        internal static feed ParseFeed(string xml)
        {
            return (feed)new XmlSerializer(typeof(feed)).Deserialize(new StringReader(xml));
        }

        /// <summary>
        /// The address of the feed's next page; null on the last page.
        /// </summary>
        internal static string NextLink(feed page)
        {
            if (page.link != null)
            {
                foreach (feedLink link in page.link)
                {
                    if (link.rel == NextRel)
                        return link.href;
                }
            }
            return null;
        }

        internal static IncompleteUploadStatus Check(IncompleteUploadStatus response)
        {
            System.Exception error = response.GetError();
            if (error != null)
                throw error;
            return response;
        }
    }
}
