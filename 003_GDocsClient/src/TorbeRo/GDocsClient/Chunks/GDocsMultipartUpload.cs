/*
 * Uploads a file to the GDocs connection as a resumable multipart session through two IChunkUpload
 * implementations, driven by Init, then UploadChunk per chunk, then FinalizeUpload, or
 * UploadSingleObject for a file sent whole. LegacyChunkUpload records each sent chunk's position,
 * length and hash in a ChunkMapManifest saved beside the target, and reuses matching entries.
 * GDocsMultipartUpload2 keeps no manifest: it asks the server how many bytes it holds, rehashes
 * the matching local bytes and compares them with the server ETag. Both throw NeedRestartException
 * when resuming is impossible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml.Serialization;
using TorbeRo.Base;
using TorbeRo.Base.Exceptions;
using TorbeRo.GDocsClient.IO;
using TorbeRo.Client.Chunks;
using TorbeRo.Client.Command;
using TorbeRo.Client.IO;
using TorbeRo.GDocsClient.Command;
using TorbeRo.Base.Encryption;
using TorbeRo.GDocsClient.GDocs;

#region GDOCS_MULTIPART
[Obsolete]
public class LegacyChunkUpload : IChunkUpload
{
    #region variables and properties

    private GDocsConnection m_connection;
    /// <summary>
    /// Manifest passed in by the caller, or created by Init when it is null.
    /// </summary>
    private ChunkMapManifest m_chunkMap;
    private UploadMetadata m_metadata;
    private ExecutableCommand m_OuterCommand;
    private IStorageItem m_file;
    private string m_objectName;
    private long m_objectLength;
    /// <summary>
    /// Chunks accounted for in this run, keyed by chunk index. SortedList.Add throws
    /// ArgumentException if the same index is recorded twice.
    /// </summary>
    private SortedList<long, FileEntry> m_uploadedChunks = new SortedList<long, FileEntry>();
    /// <summary>
    /// Guards m_uploadedChunks on the path that reuses an existing manifest entry.
    /// </summary>
    private object m_lock = new object();

    public string ObjectName()
    {
        return m_objectName;
    }

    public long ObjectLength()
    {
        return m_objectLength;
    }

    #endregion

    #region methods

    public LegacyChunkUpload(
        IStorageItem file,
        string objectName,
        long objectLength,
        GDocsConnection connection,
        UploadMetadata metadata,
        ChunkMapManifest chunkMap,
        ExecutableCommand cmd)
    {
        m_file = file;
        m_objectName = objectName;
        m_objectLength = objectLength;
        m_connection = connection;
        m_metadata = metadata;
        m_chunkMap = chunkMap;
        m_OuterCommand = cmd;
    }

    /// <summary>
    /// Replaces the manifest file beside the target. Every file with the manifest name in the
    /// parent folder is deleted first, so GDocsChunkStore.GetManifest, which reads only the first
    /// match, finds just the newest copy.
    /// </summary>
    private void SaveManifest()
    {
        IList<GDocsFileInfo> files = m_connection.ListFiles(
            (GDocsFolder)((StorageItem)m_file).ParentItem,
            GetManifestFileName(),
            null);
        foreach (GDocsFileInfo info in files)
        {
            m_connection.DeleteResource(info.ResourceID, null);
        }

        // The stream is handed over through a delegate and disposed at the end of this block, so
        // InternalPutObjectNonChunked has to read it before returning.
        using (Stream manifestStream = m_chunkMap.GetMapStream())
        {
            long length = manifestStream.Length;
            m_connection.InternalPutObjectNonChunked(
                (IStorageFolder)((StorageItem)m_file).ParentItem,
                GetManifestFileName(),
                null,
                delegate() { return manifestStream; },
                length,
                null);
        }
    }

    private string GetManifestFileName()
    {
        return GDocsChunkStore.GetChunkFileName(ObjectName());
    }

    /// <summary>
    /// Returns the uploader's options typed as UploadOptions. A null uploader or null options
    /// throws ArgumentNullException, and any other options type throws a plain Exception.
    /// </summary>
    private UploadOptions VerifyChunkerOptions(ChunkUploader uploader)
    {
        if (uploader == null) throw new ArgumentNullException(MessageResources.MessageStrings.UploaderParam());

        ChunkerOptions options = uploader.Options;

        if (options == null) throw new ArgumentNullException(MessageResources.MessageStrings.ChunkerOptionsParam());

        if (!(options is UploadOptions))
            throw new Exception(
                string.Format(MessageResources.MessageStrings.WrongOptionsType(),
                options.GetType(),
                typeof(UploadOptions)
                )
            );

        return (UploadOptions)options;
    }

    /// <summary>
    /// Returns the chunk typed as StreamChunk. A null chunk throws ArgumentNullException, and any
    /// other chunk type throws a plain Exception.
    /// </summary>
    private StreamChunk VerifyChunkType(Chunk chunk)
    {
        if (chunk == null) throw new ArgumentNullException(MessageResources.MessageStrings.ChunkParam());

        if (!(chunk is StreamChunk))
            throw new Exception(
                string.Format(MessageResources.MessageStrings.WrongChunkType(),
                chunk.GetType(),
                typeof(StreamChunk)
                )
            );

        return (StreamChunk)chunk;
    }

    /// <summary>
    /// A chunk counts as unchanged only if its length equals the length stored in entry.Version and
    /// its hex hash matches the name stored on the entry, ignoring case. The length check avoids
    /// hashing when the sizes already differ.
    /// </summary>
    private bool IsChunkUnchanged(Stream data, FileEntry entry)
    {
        if (data.Length != entry.Version)
        {
            return false;
        }

        string hash = CalculateHash(data);
        return string.Compare(((FileInfo2)entry).GetName(), hash, true) == 0;
    }

    /// <summary>
    /// Hex-encodes the hash byte by byte with the resource format, then restores the stream
    /// position so the caller can still read or upload the same data.
    /// </summary>
    private string CalculateHash(Stream data)
    {
        long position = data.Position;
        byte[] hash = HashUtil.ComputeHash(data);
        StringBuilder builder = new StringBuilder();
        foreach (byte value in hash)
        {
            builder.AppendFormat(MessageResources.MessageStrings.HashByteFormat(), value);
        }

        string result = builder.ToString();
        data.Position = position;
        return result;
    }

    #endregion

    #region IChunkUpload Members

    /// <summary>
    /// With no manifest, Init creates one, opens a multipart session whose returned payload becomes
    /// the map name, and writes the manifest at once so the session is recorded before any chunk
    /// goes up. With an existing manifest, it only brings the compression and encryption info in
    /// line with the current options.
    /// </summary>
    public void Init(ChunkUploader sender)
    {
        UploadOptions options = VerifyChunkerOptions(sender);
        bool compress = options.UseCompression;
        EncryptionSettings encryption = options.Encryption;
        SyncContext progress = sender.Progress;

        if (m_chunkMap == null)
        {
            m_chunkMap = new ChunkMapManifest();
            m_chunkMap.Size = 0;
            m_chunkMap.Key = ObjectName();
            m_chunkMap.SetMapName(null);

            if (compress)
            {
                m_chunkMap.CompressionInfo = new ChunkCompressionInfo(ChunkCompressionInfo.CompressionAlgorithm.GZip);
            }

            if (EncryptionSettings.IsEncryptionUsed(encryption) && m_chunkMap.EncryptionInfo == null)
            {
                m_chunkMap.EncryptionInfo = new ChunkEncryptionInfo(encryption.Algorithm);
                // KeySize is in bits: a 32-byte key gives 256.
                m_chunkMap.EncryptionInfo.KeySize = encryption.Key.Length * 8;
                m_chunkMap.EncryptionInfo.IV = options.EncryptionIV;
            }

            // Cancelling the progress context cancels this sync, which is passed to
            // InitiateMultipartUpload so the session request can be aborted.
            EventHandler syncHandler = null;
            CancellableSync sync = null;
            if (progress != null)
            {
                sync = new CancellableSync();
                syncHandler = new EventHandler(
                    delegate(object s, EventArgs a)
                    {
                        sync.Cancel();
                    });
                progress.Canceled += syncHandler;
            }

            TextPayload response = m_connection.InitiateMultipartUpload(m_file, sync);
            m_chunkMap.SetMapName(response.Payload);

            using (MemoryStream manifestStream = m_chunkMap.GetMapStream())
            {
                m_connection.InternalPutObjectNonChunked(
                    (IStorageFolder)((StorageItem)m_file).ParentItem,
                    GetManifestFileName(),
                    null,
                    delegate() { return manifestStream; },
                    manifestStream.Length,
                    null);
            }
        }
        else
        {
            // A reused manifest takes on the current options: compression and encryption info are
            // replaced or cleared rather than kept from before.
            if (compress)
            {
                m_chunkMap.CompressionInfo = new ChunkCompressionInfo(ChunkCompressionInfo.CompressionAlgorithm.GZip);
            }
            else
            {
                m_chunkMap.CompressionInfo = null;
            }

            if (EncryptionSettings.IsEncryptionUsed(encryption))
            {
                m_chunkMap.EncryptionInfo = new ChunkEncryptionInfo(encryption.Algorithm);
                m_chunkMap.EncryptionInfo.KeySize = encryption.Key.Length * 8;
                m_chunkMap.EncryptionInfo.IV = options.EncryptionIV;
            }
            else
            {
                m_chunkMap.EncryptionInfo = null;
            }

            EventHandler syncHandler = null;
            CancellableSync sync = null;
            if (progress != null)
            {
                sync = new CancellableSync();
                syncHandler = new EventHandler(
                    delegate(object s, EventArgs a)
                    {
                        sync.Cancel();
                    });
                progress.Canceled += syncHandler;
            }
        }
    }

    /// <summary>
    /// A chunk that already has a manifest entry is verified rather than sent: a changed chunk
    /// throws NeedRestartException, and an unchanged one is recorded and reported as processed. A
    /// new chunk is sent from the byte the server reports as next, then recorded in the manifest,
    /// which is saved after every chunk.
    /// </summary>
    public void UploadChunk(ChunkUploader sender, Chunk chunk, SyncContext sync)
    {
        StreamChunk strictChunk = VerifyChunkType(chunk);
        // Entries are looked up by chunk index, which the manifest keys through GetSize and
        // SetSize.
        FileEntry entry = m_chunkMap.FindChunk((int)strictChunk.Index);

        if (entry != null)
        {
            if (!IsChunkUnchanged(strictChunk.Data, entry))
            {
                Logger.Debug(MessageResources.MessageStrings.ChunkHashMismatch(), m_chunkMap.MapName(), GetObjectName());
                throw new NeedRestartException();
            }

            lock (m_lock)
            {
                m_uploadedChunks.Add(entry.GetSize(), entry);
            }

            if (sync != null)
            {
                sync.Processed(strictChunk.Length);
                return;
            }
        }
        else
        {
            long startingPosition = strictChunk.Position;
            long uploadLength = strictChunk.Length;
            long currentPosition;
            IncompleteUploadStatus status;

            try
            {
                // A 404 or a 410 both mean the session location is gone, so the upload can only
                // start over.
                status = m_connection.GetIncompleteUploadCurrentPosition(m_chunkMap.MapName(), sync);
            }
            catch (Status404Exception)
            {
                Logger.Debug(MessageResources.MessageStrings.LocationExpired(), m_chunkMap.MapName(), GetObjectName());
                throw new NeedRestartException();
            }
            catch (Status410Exception)
            {
                Logger.Debug(MessageResources.MessageStrings.LocationExpired(), m_chunkMap.MapName(), GetObjectName());
                throw new NeedRestartException();
            }

            // The range value ends in the last byte the server holds, and one is added to get the
            // next byte to send. For example, a value ending in 1048575 after the separator gives
            // 1048576. With no header, nothing is stored yet and sending starts at 0.
            if (status.Headers.ContainsKeys(new string[] { ResponseHeaders.AmazonRange }))
            {
                string range = status.Headers[ResponseHeaders.AmazonRange];
                int pos = range.IndexOf(MessageResources.MessageStrings.RangeSeparator()) + 1;
                currentPosition = long.Parse(range.Substring(pos)) + 1;
            }
            else
            {
                currentPosition = 0;
            }

            // Skips the part of this chunk the server already has. For example, a chunk at 1048576
            // with length 524288 and a server position of 1310720 gives skipped 262144. The part
            // then starts at 1310720, is 262144 bytes long, and is read from offset 262144 of the
            // chunk stream.
            long skipped = currentPosition - strictChunk.Position;
            startingPosition += skipped;
            uploadLength -= skipped;
            strictChunk.Data.Position = skipped;

            // A length of 0 means the server already holds the whole chunk, so nothing is sent but
            // the chunk is still recorded. A negative length means the server is past the chunk's
            // end, and the upload restarts.
            if (uploadLength > 0)
            {
                m_connection.UploadPart(
                    m_chunkMap.MapName(),
                    ((StorageItem)m_file).Name,
                    startingPosition,
                    uploadLength,
                    strictChunk.IsLast,
                    delegate() { return strictChunk.Data; },
                    sync);
            }
            else if (uploadLength != 0)
            {
                Logger.Debug(MessageResources.MessageStrings.InvalidChunkRange(), m_chunkMap.MapName(), GetObjectName());
                throw new NeedRestartException();
            }

            // The entry stores the chunk index through SetSize, its start in ChunkCount, its
            // length in Version and its hex hash through SetName. IsChunkUnchanged compares
            // against the last two.
            entry = new FileEntry();
            entry.SetSize(strictChunk.Index);
            entry.ChunkCount = strictChunk.Position;
            entry.Version = strictChunk.Length;

            // The hash covers the whole chunk, so the stream is rewound to 0. A non-seekable
            // stream throws NotSupportedException.
            if (strictChunk.Data.CanSeek)
            {
                strictChunk.Data.Position = 0;
                entry.SetName(CalculateHash(strictChunk.Data));
            }
            else
            {
                throw new NotSupportedException(MessageResources.MessageStrings.StreamNotSeekable());
            }

            // Saving after each chunk keeps the stored manifest in step, so an interrupted run can
            // reuse every chunk recorded so far.
            m_chunkMap.AddChunk(entry);
            m_uploadedChunks.Add(strictChunk.Index, entry);
            SaveManifest();
        }
    }

    /// <summary>
    /// Marks the manifest completed in memory, then deletes every manifest file with this object's
    /// name. A failed delete is logged and rethrown.
    /// </summary>
    public void FinalizeUpload(ChunkUploader sender)
    {
        if (sender == null) throw new ArgumentNullException(MessageResources.MessageStrings.UploaderParam());
        SyncContext progress = sender.Progress;

        m_chunkMap.Completed = true;

        CancellableSync completeSync = null;
        if (progress != null)
        {
            completeSync = new CancellableSync();
            EventHandler tmpHandler = new EventHandler(
                delegate(object s, EventArgs a)
                {
                    completeSync.Cancel();
                });
            sender.Progress.Canceled += tmpHandler;
        }

        CancellableSync failSync = null;
        if (progress != null)
        {
            failSync = new CancellableSync();
            EventHandler tmpHandler = new EventHandler(
                delegate(object s, EventArgs a)
                {
                    failSync.Cancel();
                });
            progress.Canceled += tmpHandler;
        }

        try
        {
            IList<GDocsFileInfo> files = m_connection.ListFiles(
                (GDocsFolder)((StorageItem)m_file).ParentItem,
                GetManifestFileName(),
                null);
            foreach (GDocsFileInfo info in files)
            {
                m_connection.DeleteResource(info.ResourceID, null);
            }
        }
        catch
        {
            Logger.Error(MessageResources.MessageStrings.ManifestDeleteFailed());
            throw;
        }
    }

    /// <summary>
    /// Sends the whole chunk as one non-chunked put with this upload's metadata. The options are
    /// only checked, so a wrong options type still throws before anything is sent.
    /// </summary>
    public void UploadSingleObject(ChunkUploader sender, Chunk chunk, SyncContext sync)
    {
        StreamChunk strictChunk = VerifyChunkType(chunk);
        VerifyChunkerOptions(sender);

        try
        {
            m_connection.InternalPutObjectNonChunked(
                m_file,
                m_metadata,
                delegate() { return strictChunk.Data; },
                strictChunk.Length,
                sync);
        }
        catch (Exception)
        {
            throw;
        }
    }

    //command needed to retry for failed chunk
    public UploadCommand GenereateUploadChunkCommand(ChunkUploader sender, Chunk chunk)
    {
        // An outer command is required, since the retry command takes its source and destination
        // from it.
        if (m_OuterCommand == null)
            throw new ArgumentException(MessageResources.MessageStrings.OuterCommandMissing());

        FileEntry entry = m_chunkMap.FindChunk((int)chunk.Index);
        GDocsUpload parameters = new GDocsUpload(
            chunk,
            this,
            sender,
            ((StorageItem)((StorageItem)m_file).ParentItem).Name,
            ObjectName(),
            null,
            entry);

        return new CommandGDocsUploadChunk(m_OuterCommand.Source, m_OuterCommand.Destination, parameters);
    }

    public String GetObjectName()
    {
        return ObjectName();
    }
    #endregion
}
#endregion


namespace TorbeRo.GDocsClient.Chunks
{
    /////////////////////////////////////////
    // GDocsMultipartUpload2
    //
    [Obfuscation]
    public class GDocsMultipartUpload2 : IChunkUpload
    {
        private GDocsConnection m_Connection;
        private ExecutableCommand m_OuterCommand;
        private GDocsFile m_file;
        /// <summary>
        /// Upload session location: given to the constructor, or returned by
        /// InitiateMultipartUpload. Null means a new session is opened in Init.
        /// </summary>
        private string m_location;
        /// <summary>
        /// Offset of the next byte the server lacks. It is read from the server in Init and
        /// advanced after each sent part.
        /// </summary>
        private long m_currentPosition;
        /// <summary>
        /// Running MD5 over the local bytes the server already holds, rebuilt chunk by chunk when
        /// resuming.
        /// </summary>
        private ChunkHashCalculator m_chunkOverallHashCalculator;
        /// <summary>
        /// ETag the server reported for the bytes it holds. It stays null when Init opens a new
        /// session or gets no range header.
        /// </summary>
        private string m_currentUploadETag;

        public string Path
        {
            get;
            private set;
        }

        public GDocsMultipartUpload2(
            GDocsFile file,
            string path,
            GDocsConnection connection,
            ExecutableCommand cmd,
            string location)
        {
            m_file = file;
            Path = path;
            m_Connection = connection;
            m_OuterCommand = cmd;
            m_location = location;
        }

        private UploadOptions VerifyChunkerOptions(ChunkUploader uploader)
        {
            if (uploader == null) throw new ArgumentNullException("uploader");

            ChunkerOptions options = uploader.Options;

            if (options == null) throw new ArgumentNullException("ChunkerOptions");

            if (!(options is UploadOptions))
                throw new Exception(
                    string.Format("Chunker options are of a wrong type: {0}. Expected: {1}",
                    options.GetType(),
                    typeof(UploadOptions)
                    )
                );

            return (UploadOptions)options;
        }

        private StreamChunk VerifyChunkType(Chunk chunk)
        {
            if (chunk == null) throw new ArgumentNullException("chunk");

            if (!(chunk is StreamChunk))
                throw new Exception(
                    string.Format("Provided chunk is of a wrong type: {0}. Expected: {1}",
                    chunk.GetType(),
                    typeof(StreamChunk)
                    )
                );

            return (StreamChunk)chunk;
        }

        /// <summary>
        /// Compares the locally computed hex MD5 with the server ETag, ignoring case. Any
        /// difference, including a missing ETag, throws NeedRestartException.
        /// </summary>
        private void RestartIfHashDoesNotMatch(string eTag)
        {
            if (string.Compare(eTag, m_currentUploadETag, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                Logger.Debug("Multipart upload: file hash do not match. Location: {0}, file: {1}",
                    m_location,
                    GetObjectName());

                throw new NeedRestartException();
            }
        }

        /// <summary>
        /// A fresh MD5 calculator is created on every call, so hashing always restarts at byte 0
        /// and chunks must then be fed from the first one.
        /// </summary>
        public void Init(ChunkUploader sender)
        {
            SyncContext progress = sender.Progress;
            m_chunkOverallHashCalculator = new ChunkHashCalculator();
            EventHandler syncHandler = null;
            CancellableSync sync = null;

            if (progress != null)
            {
                sync = new CancellableSync();

                syncHandler = new EventHandler(
                    delegate(object s, EventArgs a)
                    {
                        sync.Cancel();
                    });
                progress.Canceled += syncHandler;
            }

            //Obtain location
            if (m_location == null)
            {
                // The new session's location is stored on the outer command, which must be a
                // CommandGDocsCopy for the cast in StoreLocation to succeed.
                TextPayload response = m_Connection.InitiateMultipartUpload(m_file, sync);
                m_location = response.Payload;

                StoreLocation();
            }
            else
            {
                IncompleteUploadStatus response;
                try
                {
                    // This status request gets no sync, so cancelling progress does not interrupt
                    // it.
                    response = m_Connection.GetIncompleteUploadCurrentPosition(m_location, null);
                }
                catch (Status404Exception)
                {
                    Logger.Debug("Multipart upload: failed to get current position. Location {0} is no longer valid. Requesting restart upload: {1}",
                        m_location,
                        GetObjectName());

                    throw new NeedRestartException();
                }
                catch (Status410Exception)
                {
                    Logger.Debug("Multipart upload: failed to get current position. Location {0} is no longer valid. Requesting restart upload: {1}",
                        m_location,
                        GetObjectName());

                    throw new NeedRestartException();
                }

                //check internal position
                if (response.Headers.ContainsKeys(new string[] { ResponseHeaders.AmazonRange }))
                {
                    // For example, a value ending in "-2097151" parses to 2097151, so the next
                    // byte is 2097152. IndexOf finds the first dash, so the text after it must be
                    // the end offset alone.
                    string range = response.Headers[ResponseHeaders.AmazonRange];
                    int pos = range.IndexOf("-") + 1;
                    m_currentPosition = long.Parse(range.Substring(pos)) + 1; //+1 byte - move file pointer to to next position

                    m_currentUploadETag = response.Headers[ResponseHeaders.ETag];
                }
                else
                {
                    m_currentPosition = 0;
                }
            }
        }

        /// <summary>
        /// Writes the session location to the outer command, where CommandGDocsCopy clears it when
        /// a restart is requested.
        /// </summary>
        private void StoreLocation()
        {
            ((CommandGDocsCopy)m_OuterCommand).Location = m_location;
        }

        private void DeleteLocation()
        {
        }
        
        /// <summary>
        /// Chunks must come in ascending position order, since the running hash and
        /// m_currentPosition both follow the file from its start. Chunks wholly below the server
        /// position are only hashed. The chunk ending exactly there finalizes the hash and checks
        /// it. A chunk straddling it checks its leading part and uploads the rest. Later chunks are
        /// uploaded whole.
        /// </summary>
        public void UploadChunk(ChunkUploader sender, Chunk chunk, SyncContext sync)
        {
            var strictChunk = VerifyChunkType(chunk);

            long startingPosition = strictChunk.Position;
            long uploadLength = strictChunk.Length;
            long snapShot = 0; //used in case when uploading chunk bytes following live m_currentPosition position

            // For example, with m_currentPosition 2097152 and 1048576-byte chunks, the chunk at 0
            // is hashed without finalizing, and the chunk at 1048576 ends exactly at 2097152 and
            // finalizes the hash.
            if (strictChunk.Position + uploadLength < m_currentPosition)
            {   //the live m_currentPosition is ahead of current chunk, there is no need to upload this chunk
                // The length is cast to int, so a single chunk's length must fit in an int.
                m_chunkOverallHashCalculator.HashChunk(strictChunk.Data, 0, (int)uploadLength, false);
                                
                if (sync != null) sync.Processed(strictChunk.Length);
                return;
            }
            else if (strictChunk.Position + uploadLength == m_currentPosition)
            {   //this is the expectecd last byte of the live m_currentPosition, it is time to verify overall file hash
                m_chunkOverallHashCalculator.HashChunk(strictChunk.Data, 0, (int)uploadLength, true);
                string checkETag = HashUtil.ToHex(m_chunkOverallHashCalculator.GetHash());
                RestartIfHashDoesNotMatch(checkETag);
            
                if (sync != null) sync.Processed(strictChunk.Length);
                return;
            }
            else if (strictChunk.Position < m_currentPosition)
            {   //adjust the data to the valid range
                // For example, with m_currentPosition 1572864, the chunk at 1048576 gets snapShot
                // 524288. Those bytes are hashed and checked, and the remaining 524288 bytes are
                // sent starting at 1572864.
                snapShot = m_currentPosition - strictChunk.Position;
                m_chunkOverallHashCalculator.HashChunk(strictChunk.Data, 0, (int)snapShot, true);
                string checkETag = HashUtil.ToHex(m_chunkOverallHashCalculator.GetHash());
                RestartIfHashDoesNotMatch(checkETag);
            }
            

            // snapShot stays 0 for a chunk at or past m_currentPosition, so such a chunk is sent
            // whole from its own position.
            startingPosition += snapShot;
            uploadLength -= snapShot;
            strictChunk.Data.Position = snapShot;
            
            // Throws when nothing is left to send, as for a zero-length chunk, rather than sending
            // an empty part.
            if (uploadLength <= 0)
            {
                Logger.Debug("Multipart upload internal error: length is {0}, filename: {1}",
                    m_location,
                    GetObjectName());
                throw new Exception("Internal error: ");
            }

            m_Connection.UploadPart(
                m_location,
                m_file.Name,
                startingPosition,
                uploadLength,
                strictChunk.IsLast,
                delegate() { return strictChunk.Data; },
                sync);

            // Advancing here lets the next chunk's position checks and the next part's start
            // follow on from this part.
            this.m_currentPosition += uploadLength;
        }

        public void FinalizeUpload(ChunkUploader sender)
        {
            if (sender == null) throw new ArgumentNullException("uploader");
            SyncContext progress = sender.Progress;

            DeleteLocation();
            CancellableSync tmpDelSync = null;
            if (progress != null)
            {
                tmpDelSync = new CancellableSync();

                EventHandler tmpHandler = new EventHandler(
                    delegate(object s, EventArgs a)
                    {
                        tmpDelSync.Cancel();
                    });
                sender.Progress.Canceled += tmpHandler;
            }

            CancellableSync syncFinish = null;
            
            if (progress != null)
            {
                syncFinish = new CancellableSync();
                
                EventHandler tmpHandler = new EventHandler(
                    delegate(object s, EventArgs a)
                    {
                        syncFinish.Cancel();
                    });
                progress.Canceled += tmpHandler;
            }
        }

        /// <summary>
        /// Sends the whole chunk in one put with no metadata. The options are only checked, so a
        /// wrong type throws before sending.
        /// </summary>
        public void UploadSingleObject(ChunkUploader sender, Chunk chunk, SyncContext syncx)
        {
            var strictChunk = VerifyChunkType(chunk);            
            VerifyChunkerOptions(sender);

            try
            {
                m_Connection.InternalPutObjectNonChunked(
                    m_file,
                    null,
                    delegate() { return strictChunk.Data; },
                    strictChunk.Length,
                    syncx
                    );
            }
            catch (System.Exception)
            {
                throw;
            }            
        }

        /// <summary>
        /// Builds a retry command for one chunk, with no manifest entry and Path as the object
        /// name.
        /// </summary>
        public UploadCommand GenereateUploadChunkCommand(ChunkUploader sender, Chunk chunk)
        {
            if (m_OuterCommand == null)
                throw new ArgumentException("Outer execution command is not specified");

            var parameters = new GDocsUpload(
                chunk,
                this,
                sender,
                m_file.ParentItem.Name,
                Path,
                null,
                null);

            return new CommandGDocsUploadChunk(m_OuterCommand.Source, m_OuterCommand.Destination, parameters);
        }

        /// <summary>
        /// Used as the file name in this class's log messages.
        /// </summary>
        public String GetObjectName()
        {
            return m_file.FullName;
        }
    }
}
