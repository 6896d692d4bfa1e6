using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Runtime.Remoting.Messaging;

using TorbeRo.GDocsClient.IO;
using TorbeRo.GDocsClient.GDocs;
using TorbeRo.GDocsClient.Data;
using TorbeRo.GDocsClient.Chunks;
using TorbeRo.GDocsClient.Command;
using TorbeRo.Client;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.Client.Command.Parameters;
using TorbeRo.Client.Chunks;
using TorbeRo.Base.Encryption;

using Base = TorbeRo.Client;
using TorbeRo.GDocsClient.Interfaces;
using TorbeRo.GDocsClient.Util;

namespace TorbeRo.GDocsClient.IO
{
    /// <summary>
    /// Represents file on Google Docs.
    /// </summary>
    [Obfuscation]
    public class GDocsFile : IStorageItem, IGDocsItem
    {        
        private string m_path;
        private string m_displayName;

        /// <summary>
        /// Initializes new instance of the <see cref="GDocsFile"/>.
        /// </summary>
        /// <param name="settings"><see cref="GDocsSettings"/> used to access Google Docs.</param>
        public GDocsFile(Settings settings)
            : this(settings, null)
        {
        }

        /// <summary>
        /// Initializes new instance of the <see cref="GDocsFile"/>.
        /// </summary>
        /// <param name="settings"><see cref="GDocsSettings"/> used to access Google Docs.</param>
        /// <param name="path">Path of the file.</param>
        public GDocsFile(Settings settings, string path)
        {
            // The cast throws InvalidCastException unless settings is a GDocsSettings. Initialize
            // runs before the path is checked.
            GDocsSettings gdocsSettings = (GDocsSettings)settings;
            Initialize(gdocsSettings);
            
            // A null or empty path is rejected; every file needs a path.
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentOutOfRangeException("path");                    
            }

            this.m_path = path;

            // The display name is the segment after the last '/'. For example, "docs/report.pdf"
            // gives "report.pdf", and a path without '/' is used whole.
            var nameParts = path.Substring(0, path.Length).Split('/');
            int lastIndex = nameParts.Length - 1;
            this.m_displayName = nameParts[lastIndex];
            // A trailing '/' leaves an empty last segment, which is shown as "/".
            if (string.Empty == this.m_displayName)
            {
                this.m_displayName = "/";
            }

            this.Name = this.m_displayName; 
            ItemType = ObjectType.File;
        }

        /// <summary>
        /// Initializes new instance of the <see cref="GDocsFile"/>.
        /// </summary>
        /// <param name="settings"><see cref="GDocsSettings"/> used to access Google Docs.</param>
        /// <param name="path">Path of the file.</param>
        /// <param name="displayName">The name of the file which will be used to display in the UI</param>
        public GDocsFile(Settings settings, string path, string displayName)
            : this(settings, path)
        {
            // Only the display name (and so Title) changes; Name keeps the value derived from the
            // path.
            this.m_displayName = displayName;
        }

        protected GDocsConnection GetConnection()
        {
            GDocsSettings settings = (GDocsSettings)GetStorage();
            return GDocsConnection.Create(settings);
        }
        
        /// <summary>
        /// Uploads the stream in chunks of the configured ChunkSize and always returns true;
        /// failures surface as exceptions.
        /// </summary>
        protected bool UploadAsMultiPart(Stream inputStream, long length, DeleteResourceOptions eventSync, EncryptionSettings encryptionSettings, bool useCompression, long startingOffset, ChunkMapManifest map, string location)
        {
            long chunkSize = AppConfig.Current.CurrentOptions.AdvancedOptions.ChunkSizeKB * 1024;

            GDocsConnection conn = GetConnection();
            // If eventSync is not an ExecutableCommand, the uploader gets null for it.
            GDocsMultipartUpload2 uploadChunk = new GDocsMultipartUpload2(this, m_path, conn, eventSync as ExecutableCommand, location);

            ChunkedStream chunkedStream;
            // With no manifest the upload starts fresh. With one, it resumes at startingOffset,
            // reusing the manifest's IV when encryption info exists.
            if (map == null)
            {
                chunkedStream = new ChunkedStream(inputStream, length, chunkSize, encryptionSettings, useCompression);
            }
            else
            {
                byte[] iv = map.EncryptionInfo == null ? null : map.EncryptionInfo.IV;
                chunkedStream = new ChunkedStream(inputStream, length, chunkSize, encryptionSettings, useCompression, iv, startingOffset);
            }

            // The chunked stream is disposed once Run returns or throws.
            using (ChunkedStream stream = chunkedStream)
            {
                ChunkUploader processor = new ChunkUploader(stream, false, true, uploadChunk);
                // This cast throws if eventSync is not a SyncContext.
                processor.Run(length, (SyncContext)eventSync);
            }
            return true;
        }

        protected void InternalMoveTo(GDocsFolder destination, string newName, DeleteResourceOptions eventSync)
        {
            // Only moving is supported; any non-null newName throws before a connection is made.
            if(newName != null)
            {
                throw new Exception("Specifying new filename is not supported");
            }
            GDocsConnection conn = GetConnection();
            String fileName = System.IO.Path.GetFileName(this.m_path);            
            conn.MoveResource(this.ResourceId, destination.ResourceId, eventSync);
        }

        /// <summary>
        /// Deletes every file in the folder whose title equals fileName exactly, so duplicates with
        /// that name are all removed.
        /// </summary>
        protected void DeleteExistingFilesFromFolder(GDocsConnection conn, GDocsFolder folder, string fileName)
        {
            IList<GDocsFileInfo> files = conn.ListFiles(folder, fileName, (SyncContext)null);
            foreach (GDocsFileInfo file in files)
            {
                conn.DeleteResource(file.ResourceID, (DeleteResourceOptions)null);
            }            
        }

        /// <summary>
        /// Checks file existence on Google Docs.
        /// </summary>
        /// <param name="sync">Synchronization object.</param>
        /// <returns></returns>
        public bool GetFileExists(SyncContext sync)
        {
            GDocsConnection conn = GetConnection();
            return conn.GetFileExists(this, sync);
        }

        /// <summary>
        /// Only plain files report a size; converted documents, drawings and the like do not.
        /// </summary>
        public bool IsSizeKnown
        {            
            get { return this.DocsItemType == GDocsItemType.File; }
        }
        
        #region Overrides
        /// <summary>
        /// Creates <see cref="GDocsInstance"/> based on the settings of the file.
        /// </summary>
        /// <returns>An instance of <see cref="GDocsInstance"/>.</returns>
        public override ICloudInstance GetCloudInstance()
        {
            return new GDocsInstance(GetStorage());
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        protected override void InitializeACL()
        {
        }

        /// <summary>
        /// Not implemented.
        /// </summary>       
        public override bool Execute()
        {
            return false;
        }

        /// <summary>
        /// Gets <see cref="Stream"/> for the file on Google Docs.
        /// </summary>
        /// <param name="sync">Synchronization object.</param>
        /// <returns>A <see cref="Stream"/> for the file on Google Docs.</returns>
        public override Stream GetFileStream(SyncContext sync)
        {
            GDocsConnection conn = GetConnection();
            return conn.GetFileAsStream(this, sync);
        }

        /// <summary>
        /// Uploads <see cref="Stream"/> to the storage.
        /// </summary>
        /// <param name="stream">A <see cref="Stream"/> to store.</param>
        /// <param name="length">The length of the <see cref="Stream"/>.</param>
        /// <param name="modifyDate">The datetime the <see cref="Stream"/> was modified last time.</param>
        /// <param name="eventSync">Synchronization object.</param>        
        public override void PutFileStream(Stream stream, long length, DateTime modifyDate, DeleteResourceOptions eventSync)
        {            
            // Size and date are recorded before the upload, so they hold even if the upload fails.
            this.Size = length;
            this.TimeStamp = modifyDate;

            bool useCompression = false;
            EncryptionSettings encryptionSettings = null;

            
            GDocsConnection conn = GetConnection();

            string fileName = System.IO.Path.GetFileName(m_path);
            // Existing files with the same name are deleted first, so after the upload the folder
            // holds one copy. ParentItem must be a GDocsFolder.
            DeleteExistingFilesFromFolder(conn, (GDocsFolder)this.ParentItem, fileName);

            // The old copy is already gone at this point, so the copy command is told to overwrite
            // rather than ask about an existing file.
            if (eventSync is CopyCommandBase)
            {
                ((CopyCommandBase)eventSync).CommandParameters.ExistingPolicy = ExistState.Overwrite;
            }

            if (AppConfig.Current.CurrentOptions.AdvancedOptions.UseChunks)
            {
                // This cast throws if eventSync is not an ICommandSync; a non-GDocs parameter
                // object just gives null.
                GDocsCommandParameters par = ((ICommandSync)eventSync).CommandParameters as GDocsCommandParameters;
                string location = null;
                // A preset upload location is taken only when existence checks are skipped and the
                // command is a CommandGDocsCopy; otherwise location stays null.
                if(par != null && par.SkipFileExistence)
                {
                    if(eventSync is CommandGDocsCopy)
                    {
                        location = ((CommandGDocsCopy)eventSync).Location;
                    }
                }

                // Compression and encryption are both off here, and the upload always starts at
                // offset 0.
                UploadAsMultiPart(stream, this.Size, eventSync, encryptionSettings, useCompression, 0, null, location);
            }
            else
            {
                conn.PutFileStream2(this, stream, eventSync);
            }          
        }

        #endregion

        /// <summary>
        /// Path of the file.
        /// </summary>
        public override string BreadCrumb
        {
            get { return this.m_path; }                                   
        }

        public override bool Exists
        {
            // Each read queries the service, with no synchronization object.
            get
            {
                return GetFileExists(null);
            }
        }

        public override string DisplayName
        {
            get { return m_displayName; }
        }

        public override string FullName
        {
            get { return m_path; }
        }

        public override void Delete(DeleteResourceOptions eventSync)
        {
            GDocsConnection conn = GetConnection();
            conn.DeleteResource(this, eventSync);            
        }

        public override string SizeString
        {
            get
            {
                var type = this.DocsItemType;
                // Converted documents have no byte size to show, so "-" is displayed.
                if (type == GDocsItemType.Document)
                {
                    return "-";
                }
                else
                {
                    return base.SizeString;
                }
            }
        }

        public override long OriginalSize
        {
            get 
            {
                return this.Size; 
            }
        }

        #region Implementaion of IGDocsItem
        
        /// <summary>
        /// Represents the resource ID(value of the <c>gd:resourceId</c> element of the <see href="AtomEntry">Atom feed entry</see> from Google Docs).
        /// </summary>
        public string ResourceId { get; set; }
        /// <summary>
        /// Represents <c>atom:title</c> element of the <see href="AtomEntry">Atom feed entry</see> from Google Docs.
        /// </summary>
        public string Title { get { return m_displayName; } }
        /// <summary>
        ///  Represents the <c>href</c> link of the <see href="atomEntry">Atom feed entry</see> from Google Docs(<c>link rel="self"</c>).
        /// </summary>
        public string Href { get; set; }

        /// <summary>
        /// Represents type of the <see cref="GDocsFile"/> on Google Docs.
        /// </summary>
        public GDocsItemType DocsItemType { get; set; }

        /// <summary>
        /// Export format used for downloads. Item types not listed here yield an empty string,
        /// which adds no export parameter.
        /// </summary>
        public string DownloadFormat
        {
            get 
            {
                string exportFormat = string.Empty;
                switch (DocsItemType)
                {
                    case GDocsItemType.Document:
                        //Native format of the document is .gdoc which could not be accessed                        
                        FileInfo fileInfo = new FileInfo(m_displayName);
                        // The extension is compared in lower case, so "Report.PDF" exports as
                        // "pdf". Unknown extensions fall back to "html".
                        switch (fileInfo.Extension.ToLowerInvariant()) 
                        {
                            case ".txt":
                                exportFormat = "txt";
                                break;
                            case ".pdf":
                                exportFormat = "pdf";
                                break;
                            case ".rtf":
                                exportFormat = "rtf";
                                break;
                            case ".doc":
                                exportFormat = "doc";
                                break;
                            case ".docx":
                                exportFormat = "doc";
                                break;
                            case ".odt":
                                exportFormat = "odt";
                                break;
                            default:
                                exportFormat = "html";
                                break;
                        }
                        break;
                    case GDocsItemType.Drawing:
                        exportFormat = "png";
                        break;
                    case GDocsItemType.Presentation:
                        exportFormat = "ppt";
                        break;
                    case GDocsItemType.SpreadSheet:
                        exportFormat = "xls";
                        break;
                }
                return exportFormat;                 
            }
        }
        #endregion
    }
}
