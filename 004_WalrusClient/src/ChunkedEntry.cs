/*
 * Represents one remote file stored as numbered part objects, plus a manifest object, an
 * integrity-check object and a chunk marker, and resumes or repairs its upload. Callers feed
 * listed remote objects through AddPart, which sorts them by name into the part dictionary or one
 * of the three single slots. GetBrokenState compares the parsed manifest with the collected parts;
 * the manifest is fetched lazily through the store and mapper, then cached. Upload uses the
 * resulting flags to skip, to delete and re-copy, to prune extra parts, or to continue an
 * incomplete upload after the last stored chunk. While continuing, each new part is uploaded and
 * the manifest is re-uploaded after it, so a later run can pick up from the stored manifest.
 */
using System;
using System.Collections.Generic;
using TorbeRo.Client.Chunks;
using TorbeRo.Client.Options;
using TorbeRo.Base;
using System.IO;
using System.Xml;
using TorbeRo.Base.Encryption;
using TorbeRo.Base.Exceptions;
using TorbeRo.WalrusClient.Properties;
using Resources2;

// ReSharper disable InconsistentNaming

public class ChunkedEntry : BlobFile
{
    // ReSharper restore InconsistentNaming

    private ChunkStore store;

    /// <summary>
    /// Created lazily by InitializeCache from the store's chunk settings; GetManifest relies on it
    /// being set.
    /// </summary>
    private ChunkMapper mapper;

    /// <summary>
    /// Part objects keyed by the 1-based index parsed from their names. A second object with the
    /// same index makes AddPart throw, because Dictionary.Add rejects duplicate keys.
    /// </summary>
    private Dictionary<int, BlobFile> chunks = new Dictionary<int, BlobFile>();

    /// <summary>
    /// Object holding the serialized chunk map. Its size is checked by GetBrokenState and
    /// IsRedundant, its time is used by LastModified, and GetManifest parses its content.
    /// </summary>
    private BlobFile manifest;

    private BlobFile integrityCheck;

    private BlobFile chunkMarker;

    /// <summary>
    /// Parsed copy of the manifest object. It is filled on the first GetManifest call and cleared
    /// by ResetChunkManifest, so the next read goes back to the store.
    /// </summary>
    private ChunkManifest chunkManifest = null;

    private static Comparison<BlobFile> chunkComparison = new Comparison<BlobFile>(ChunkComparison);

    /// <summary>
    /// default constructor
    /// </summary>
    public ChunkedEntry()
    {
    }

    /// <summary>
    /// remote constructor
    /// </summary>
    /// <param name="settings">connection settings</param>
    /// <param name="parent">parent directory</param>
    /// <param name="parentName">parent full name</param>
    /// <param name="name">file name</param>
    /// <param name="size">file size</param>
    /// <param name="modified">datetime</param>
    public ChunkedEntry(Settings settings, DirectoryEntry parent, string parentName, string name, long size, DateTime modified)
        : base(settings, parent, parentName, name, size, modified)
    {
    }

    /// <summary>
    /// constructor with stored attributes
    /// </summary>
    /// <param name="settings">connection settings</param>
    /// <param name="parent">parent directory</param>
    /// <param name="parentName">parent full name</param>
    /// <param name="name">file name</param>
    /// <param name="size">file size</param>
    /// <param name="modified">datetime</param>
    /// <param name="md5">hash</param>
    /// <param name="uploadId">uploadId (for multipart api)</param>
    /// <param name="isDirectory">directory flag</param>
    /// <param name="isPublic">public flag</param>
    public ChunkedEntry(Settings settings, DirectoryEntry parent, string parentName, string name, long size,
        DateTime modified, string md5, string uploadId, int isDirectory, bool isPublic, bool isArchived)
        : base(settings, parent, parentName, name, size, modified, md5, uploadId, isDirectory, isPublic, isArchived)
    {
    }

    public override bool IsChunked
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// sorter
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private static int ChunkComparison(BlobFile x, BlobFile y)
    {
        // Sorts by the index parsed from each name, highest first: comparing index 2 with index 5
        // returns 1, so the part with index 5 sorts ahead of the part with index 2.
        int xIndex = ChunkMapper.ExtractFileIndex(x.Name);
        int yIndex = ChunkMapper.ExtractFileIndex(y.Name);

        if (yIndex > xIndex)
        {
            return 1;
        }
        if (yIndex < xIndex)
        {
            return -1;
        }
        return 0;
    }

    public void SetLabel(string label)
    {
    }

    /// <summary>
    /// add part to chunk
    /// </summary>
    /// <param name="file">file part</param>
    public void AddPart(BlobFile file)
    {
        if (file == null)
        {
            throw new ArgumentNullException("file");
        }
        // A chunked entry is refused as a part, so parts are always plain BlobFile objects.
        if (file is ChunkedEntry)
        {
            throw new ArgumentException("Try to add chunked file as part of another", "file");
        }

        // Names are tested in a fixed order: part file, then manifest, integrity check and chunk
        // marker. A name matching several patterns lands in the first slot that matches. A second
        // object of one of the single kinds overwrites the first.
        if (ChunkMapper.IsPartFile(file.Name))
        {
            int partNumber = ChunkMapper.ExtractFileIndex(file.Name);
            chunks.Add(partNumber, file);
        }
        else if (ChunkMapper.IsManifestFile(file.Name))
        {
            manifest = file;
        }
        else if (ChunkMapper.IsIntegrityCheckFile(file.Name))
        {
            integrityCheck = file;
        }
        else if (ChunkMapper.IsChunkFile(file.Name))
        {
            chunkMarker = file;
        }
        else
        {
            // Names matching none of the four patterns do not belong to a chunked file.
            throw new NonChunkedException(StringTable.GetString36());
        }
    }

    private void InitializeCache()
    {
        // Both objects are created once and then reused. The mapper is built from the store, so
        // the store must exist first.
        if (store == null)
        {
            store = RequestFactory.CreateClient(AppSettings);
        }
        if (mapper == null)
        {
            mapper = new ChunkMapper(store, store.ChunkSettings);
        }
    }

    /// <summary>
    /// upload to walrus
    /// </summary>
    /// <param name="destination">source of the data</param>
    /// <param name="notification">status</param>
    /// <returns>success result</returns>
    public bool Upload(ChunkTarget destination, DeleteObjectRequest notification)
    {
        string path = FullName;
        string parent = Parent.Name;

        if (destination == null)
        {
            throw new ArgumentNullException("destination");
        }

        // Flags are combined bit-wise, so several of the branches below can run in one call.
        BrokenState brokenState = GetBrokenState();
        LogFacade.DebugFormat("Upload source={0} path={1} brokenState={2}", parent, path, brokenState);
        if (brokenState == BrokenState.None)
        {
            LogFacade.WarnFormat("Remote file is ok. Skip uploading", Name);
            return true;
        }

        // Any of these four flags means every stored piece is deleted and the whole source is
        // copied again into the parent directory. The return skips all the later branches.
        if ((brokenState & (BrokenState.NameMismatch | BrokenState.Unknown | BrokenState.BrokenChunk | BrokenState.SizeMismatch)) != 0)
        {
            LogFacade.WarnFormat("Name, size, chunk or map is broken. Re-upload the whole file: source={0} path={1}", parent, path, brokenState);
            Delete(notification);
            return ((FileSystemEntry)destination).CopyTo(ParentDirectory, null, notification);
        }

        // Removes parts whose index is beyond the manifest's chunk list; for example, with 3
        // listed chunks and parts 1 to 5 present, parts 4 and 5 are deleted. Indexes are collected
        // first because removing entries from chunks while enumerating its keys would throw.
        if ((brokenState & BrokenState.IntegretyFileMissed) != 0)
        {
            LogFacade.WarnFormat("Missing integrity file: source={0} path={1}", parent, path);

            List<int> duplicatedItems = new List<int>();
            ChunkManifest chunkMap = GetManifest();

            foreach (int partNumber in chunks.Keys)
            {
                if (partNumber > chunkMap.Chunks.Count)
                {
                    LogFacade.DebugFormat("Missing chunk info for part={0} path={1}", chunks[partNumber].Parent.Name, chunks[partNumber].FullName);
                    duplicatedItems.Add(partNumber);
                }
            }

            foreach (int num in duplicatedItems)
            {
                LogFacade.InfoFormat("Remove extra chunk part={0} path={1}", chunks[num].Parent.Name, chunks[num].FullName);
                chunks[num].Delete();
                chunks.Remove(num);
            }
        }

        // Continues an unfinished upload. The manifest's chunk sizes are summed to learn how many
        // stored bytes already exist, and new parts are appended after the last listed chunk.
        if ((brokenState & BrokenState.IncompleteChunk) == BrokenState.IncompleteChunk)
        {
            long totalNudoSize = 0L;
            uint chunkCount = 0;

            ChunkManifest chunkMap = GetManifest();
            foreach (ChunkNode node in chunkMap.Chunks)
            {
                totalNudoSize += node.Size;
                chunkCount++;
            }
            LogFacade.DebugFormat("Chunked upload: source={0} path={1} size={2}", parent, path, totalNudoSize);

            // This source stream is disposed by the outer finally whatever happens below.
            Stream fileStream = destination.GetFileStream(notification);
            try
            {
                InitializeCache();
                long totalLength = fileStream.Length;
                long remaining = 0L;

                ChunkMetadata metadata = null;
                // Part size comes from the current application options, not from the manifest.
                ChunkSettings chunkSettings = new ChunkSettings(true, AppConfig.GetInstance().CurrentOptions.AdvancedOptions.ChunkSizeKB, AppConfig.GetInstance().CurrentOptions.AdvancedOptions.ChunkTransparency);

                EncryptionSettings encryptionSettings = null;
                // Encryption follows what the manifest recorded, so the new parts are written the
                // same way as the stored ones.
                if (chunkMap.EncryptionInfo == null)
                {
                    encryptionSettings = new EncryptionSettings();
                }
                else
                {
                    LogFacade.DebugFormat("Encrypted chunked upload: source={0} path={1} algorithm={2} keySize={3}", new object[] { parent, path, chunkMap.EncryptionInfo.Algo, chunkMap.EncryptionInfo.KeySize });

                    string password = AppConfig.GetInstance().CurrentOptions.AdvancedOptions.EncryptionSettings.Password;
                    byte[] hash = KeyDeriver.DeriveKey(password, chunkMap.EncryptionInfo.KeySize);
                    // The password is checked by hashing the derived key and comparing it with the
                    // hash stored in the manifest. If the manifest stores no hash, the check is
                    // skipped.
                    if (chunkMap.EncryptionInfo.Hash != null && !KeyDeriver.HashesEqual(KeyDeriver.ComputeHash(hash), chunkMap.EncryptionInfo.Hash))
                    {
                        LogFacade.ErrorFormat("Invalid encryption password parent={0} path={1}", parent, path);
                        throw new InvalidKeyException(StringTable.GetString47());
                    }

                    encryptionSettings = new EncryptionSettings(true, password, chunkMap.EncryptionInfo.Algo, chunkMap.EncryptionInfo.KeySize);
                }
                // Compression is used only when the manifest records Snappy.
                bool compress = chunkMap.CompressionInfo != null && chunkMap.CompressionInfo.compressionAlgo == ChunkCompressionInfo.CompressionAlgorithm.Snappy;
                if (compress)
                {
                    LogFacade.DebugFormat("Compressed chunked upload: source={0} path={1}", parent, path);
                }
                // Compression together with encryption is rejected before any stream is opened.
                if (compress && encryptionSettings.UseEncryption)
                {
                    throw new NotSupportedException(string.Format(StringTable.GetString49()));
                }

                if (chunkSettings.SizeKbytes <= 0L)
                {
                    throw ClientLibException.Create(Resources.strFormatInvalidChunkSizekB, chunkSettings.SizeKbytes);
                }

                uint currentPartNumber = chunkCount;
                long uploadedSoFar = 0L;
                remaining = totalLength;

                Stream encryptedOutput = null;
                Stream finalStream = null;
                string chunkFolder = ChunkMapper.GenerateChunkFolderName(path);

                int bufferSize;
                // The buffer's initial capacity is twice the smaller of the source length and one
                // chunk; for a 10 MB source with 4 MB chunks that is 8 MB.
                if (totalLength < chunkSettings.Size)
                {
                    bufferSize = (int)totalLength;
                }
                else
                {
                    bufferSize = (int)chunkSettings.Size;
                }

                using (MemoryStream memoryStream = new MemoryStream(bufferSize * 2))
                {
                    // The reader is built with the chunk size and total length over the same
                    // memory stream. GetParts, GetLastPart, Reset and Finish below drive it.
                    ChunkReader outputStream = new ChunkReader(memoryStream, chunkSettings.Size, totalLength);
                    try
                    {
                        // Progress starts from the bytes already stored, so a ByteCountingSource
                        // sees the resumed total rather than zero.
                        uploadedSoFar += totalNudoSize;
                        if ((object)notification is ByteCountingSource)
                        {
                            ((ByteCountingSource)(object)notification).ReportDataBytesSent(uploadedSoFar);
                        }

                        CompressingStream compressedStreamWriter = null;
                        EncryptingStream encryptedStreamAes = null;
                        try
                        {
                            // Writers are chained as finalStream, then the optional compressor,
                            // then the optional encryptor, then memoryStream. The check above
                            // allows at most one optional layer.
                            if (encryptionSettings.UseEncryption)
                            {
                                // Reuses the IV recorded in the manifest.
                                encryptedStreamAes = new EncryptingStream(memoryStream, encryptionSettings.Algorithm, encryptionSettings.Key, chunkMap.EncryptionInfo.IV);
                                encryptedOutput = encryptedStreamAes;
                            }
                            else
                            {
                                encryptedOutput = memoryStream;
                            }

                            if (compress)
                            {
                                compressedStreamWriter = new CompressingStream(encryptedOutput);
                                finalStream = compressedStreamWriter;
                            }
                            else
                            {
                                finalStream = encryptedOutput;
                            }

                            // This value is captured by the handler, so the last percentage
                            // carries over between reports.
                            int progressBarAccumulation = 0;
                            ProgressReporter innerNotification = new ProgressReporter();
                            ((ProgressCallback)innerNotification).AddProgressHandler(new EventHandler<ProgressEventArgs>((sender, e) =>
                            {
                                if (null != notification)
                                {
                                    long bytesSent = 0;

                                    // A seekable source gives its exact position. Otherwise the
                                    // count is derived from what the copy loops have subtracted
                                    // from remaining.
                                    if (fileStream.CanSeek)
                                    {
                                        bytesSent = fileStream.Position;
                                    }
                                    else
                                    {
                                        bytesSent = totalLength - remaining;
                                    }

                                    if (totalLength > 0 && bytesSent > 0)
                                    {
                                        // The percentage is rounded, then lowered by one when
                                        // positive, so the report stays below 100: 50 of 200 bytes
                                        // gives 25, which is reported as 24.
                                        progressBarAccumulation = Convert.ToInt32(Math.Round(100.0 * bytesSent / totalLength, 0));
                                    }

                                    if (0 < progressBarAccumulation)
                                        progressBarAccumulation -= 1;
                                    ProgressEventArgs progress = ProgressEventArgs.Create(progressBarAccumulation, bytesSent, totalLength);
                                    ((ProgressCallback)notification).ReportProgress(progress);
                                }
                            }));
                            // Cancelling the caller's callback also cancels the inner reporter
                            // that is passed to every store upload.
                            if (null != notification)
                            {
                                ((ProgressCallback)notification).AddCancelHandler((sender, e) => ((ProgressCallback)innerNotification).Cancel());
                            }

                            // Stored data is skipped by re-reading the source from its start
                            // through the same writer chain. Each pass rewinds memoryStream to 0,
                            // writes up to partSize bytes of input, and subtracts from bytesToSkip
                            // the bytes that landed in memory.
                            long bytesToSkip = totalNudoSize;
                            long partSize = 64 * 1024;

                            // Reads are done in 64 KB steps, or in whole chunks when a chunk is
                            // smaller than that.
                            if (partSize > chunkSettings.Size)
                            {
                                partSize = chunkSettings.Size;
                            }

                            long read = 0L;
                            while (bytesToSkip > 0)
                            {
                                memoryStream.Position = 0L;
                                long count = ChunkReader.Copy(fileStream, finalStream, partSize);
                                if (count <= 0L)
                                {
                                    break;
                                }
                                read += count;
                                bytesToSkip -= memoryStream.Position;
                            }
                            remaining -= read;
                            LogFacade.DebugFormat("Eof reached. Extra bytes: source={0} path={1} size={2}", parent, path, remaining);
                            // If the skip consumed the whole source, nothing is left to append and
                            // the upload fails.
                            if (0 >= remaining)
                            {
                                LogFacade.ErrorFormat("Something went wrong - we didn't read anything: source={0} path={1} size={2}", parent, path, -remaining);
                                throw new ClientLibException(StringTable.GetString52());
                            }

                            // The skip loop can overshoot. For example, with no transforms, 150 KB
                            // stored and 64 KB steps write 64, 64 and 64 KB, leaving bytesToSkip
                            // at -42 KB. The last 42 KB of the buffer, ending at Position 64 KB,
                            // are then moved to offset 0 so they begin the next part.
                            long overshoot = -bytesToSkip;
                            LogFacade.DebugFormat("Skip beginning of chunk: source={0} path={1} size={2}", parent, path, overshoot);
                            ObjectTypeChecks.MoveRange(memoryStream, memoryStream.Position - overshoot, 0L, overshoot);

                            bool lastIteration = false;
                            while (!lastIteration)
                            {
                                // Each pass copies up to one chunk of the remaining input through
                                // the writer chain. When remaining reaches zero, the pass is
                                // marked as the last.
                                long readFromSource = ChunkReader.Copy(fileStream, finalStream, chunkSettings.Size, remaining, innerNotification);
                                remaining -= readFromSource;

                                if (remaining <= 0L)
                                {
                                    lastIteration = true;
                                }
                                // On the last pass the compressor and encryptor are finished
                                // before the flush, so their trailing bytes reach the buffer and
                                // end up in the last part.
                                if (lastIteration)
                                {
                                    if (compress)
                                    {
                                        compressedStreamWriter.Finish();
                                    }
                                    if (encryptionSettings.UseEncryption)
                                    {
                                        encryptedStreamAes.FlushFinalBlock();
                                    }
                                }

                                outputStream.Flush();

                                List<Stream> parts = outputStream.GetParts();
                                // A pass that has produced no complete part yet just keeps
                                // reading.
                                if (!lastIteration && 0 == parts.Count)
                                {
                                    continue;
                                }
                                // Only on the last pass is the partial tail taken as a part, and
                                // only when it is not empty.
                                if (lastIteration)
                                {
                                    Stream lastPart = outputStream.GetLastPart();
                                    if (lastPart != null && lastPart.Length > 0L)
                                    {
                                        parts.Add(lastPart);
                                    }
                                }

                                foreach (Stream part in parts)
                                {
                                    // An empty part stops processing of this batch.
                                    if (part.Length == 0L)
                                    {
                                        break;
                                    }

                                    ++currentPartNumber;
                                    long block = part.Length;

                                    // Before a file's first part is sent, the chunk folder object
                                    // is uploaded empty.
                                    if (1 == currentPartNumber)
                                    {
                                        store.UploadStream(parent, chunkFolder, null, null, true, 0L, innerNotification);
                                    }

                                    // Part numbers continue after the manifest's existing nodes:
                                    // with 3 stored nodes, the first new part is 4.
                                    string nodeId = ChunkMapper.GeneratePartFileName(path, currentPartNumber);

                                    store.UploadStream(parent, nodeId, metadata, () => part, true, block, innerNotification);

                                    uploadedSoFar += block;
                                    if ((object)notification is ByteCountingSource)
                                    {
                                        ((ByteCountingSource)(object)notification).ReportDataBytesSent(uploadedSoFar);
                                    }

                                    if (compress)
                                    {
                                        // CompressedSize adds up the stored size of each part
                                        // after compression.
                                        chunkMap.CompressionInfo.CompressedSize += block;
                                    }

                                    // After each part, the manifest gains a node, the entry
                                    // records the part through AddPart, and the manifest is
                                    // uploaded again with ChunkCount updated.
                                    chunkMap.AddNode(new ChunkNode(nodeId, block));
                                    AddPart(new BlobFile(AppSettings, ParentDirectory as DirectoryEntry, parent, nodeId, block, LastModified));
                                    chunkMap.ChunkCount = currentPartNumber;

                                    using (MemoryStream mapStream = chunkMap.GetMapStream())
                                    {
                                        string manifestName = ChunkMapper.GenerateManifestFileName(path);
                                        store.UploadStream(parent, manifestName, metadata, () => mapStream, true, mapStream.Length, innerNotification);
                                    }
                                }

                                // Reset clears the reader for the next pass; Finish closes it
                                // after the last one.
                                if (lastIteration)
                                {
                                    outputStream.Finish();
                                }
                                else
                                {
                                    outputStream.Reset();
                                }
                            }
                        }
                        finally
                        {
                            if (compressedStreamWriter != null)
                                ((Stream)compressedStreamWriter).Dispose();
                            if (encryptedStreamAes != null)
                                ((Stream)encryptedStreamAes).Dispose();
                        }
                    }
                    finally
                    {
                        if (outputStream != null)
                            ((IDisposable)outputStream).Dispose();
                    }
                }

                // With all parts sent, the manifest is marked Completed and uploaded a final time.
                // The chunk folder object is then uploaded empty again, which is logged as the
                // integrity file.
                LogFacade.DebugFormat("Step 2 completed: source={0} path={1}", parent, path);
                chunkMap.ChunkCount = currentPartNumber;
                chunkMap.Completed = true;

                using (MemoryStream finalMapStream = chunkMap.GetMapStream())
                {
                    store.UploadStream(parent, ChunkMapper.GenerateManifestFileName(path), metadata, () => finalMapStream, true, finalMapStream.Length, notification);
                }

                LogFacade.DebugFormat("Uploading integrity file: source={0} path={1}", parent, chunkFolder);
                store.UploadStream(parent, chunkFolder, null, null, true, 0L, null);
            }
            finally
            {
                if (fileStream != null)
                    ((IDisposable)fileStream).Dispose();
            }
        }
        // Flag combinations not handled by any branch above also end here and return true.
        return true;
    }

    public void Refresh()
    {
    }

    /// <summary>
    /// delete on walrus
    /// </summary>
    public override void Delete(DeleteObjectRequest notification)
    {
        // Parts are deleted first, then the marker, the manifest and the integrity check. Each
        // slot is cleared after its delete.
        foreach (BlobFile file in chunks.Values)
        {
            file.Delete(notification);
        }
        chunks.Clear();

        if (null != chunkMarker)
        {
            chunkMarker.Delete(notification);
            chunkMarker = null;
            // The cached parsed manifest is dropped only here, together with the chunk marker.
            ResetChunkManifest();
        }

        if (null != manifest)
        {
            manifest.Delete(notification);
            manifest = null;
        }

        if (null != integrityCheck)
        {
            integrityCheck.Delete(notification);
            integrityCheck = null;
        }
    }

    /// <summary>
    /// all parts for single file
    /// </summary>
    /// <returns></returns>
    public List<BlobFile> GetParts()
    {
        // Returns a new list, so callers cannot change the internal dictionary. Entries are not
        // sorted by index here.
        return new List<BlobFile>(chunks.Values);
    }

    /// <summary>
    /// file as part of overall file
    /// </summary>
    /// <returns></returns>
    public BlobFile GetHeadPart()
    {
        return manifest;
    }

    /// <summary>
    /// file as part of overall file
    /// </summary>
    /// <returns></returns>
    public BlobFile GetIndexPart()
    {
        return integrityCheck;
    }

    /// <summary>
    /// file as part of overall file
    /// </summary>
    /// <returns></returns>
    public BlobFile GetTailPart()
    {
        return chunkMarker;
    }

    public override long Size
    {
        get
        {
            // Sums only the stored part sizes; the manifest, integrity and marker objects are not
            // counted. With no parts, the size is 0.
            long nudoSize = 0;

            foreach (BlobFile file in chunks.Values)
            {
                nudoSize += file.Size;
            }

            return nudoSize;
        }
    }

    public override DateTime LastModified
    {
        get
        {
            // The manifest's time stands for the whole file; without a manifest, DateTime.MinValue
            // is returned.
            if (null != manifest)
            {
                return manifest.LastModified;
            }

            return DateTime.MinValue;
        }
    }

    public bool IsRedundant()
    {
        // An entry counts as redundant unless it has a manifest larger than one byte, at least one
        // part, and neither an integrity-check object nor a marker object.
        if (!(null != manifest && chunks.Count != 0 && manifest.Size > 1L
                             && null == integrityCheck && null == chunkMarker))
        {
            return true;
        }

        // A zero-byte part makes the entry redundant. A one-byte part is accepted only when the
        // manifest is completed, lists no more chunks than are present, and records that chunk as
        // one byte too.
        foreach (BlobFile part in chunks.Values)
        {
            if (part.Size == 0L)
            {
                return true;
            }
            if (part.Size == 1L)
            {
                ChunkManifest chunkMap = GetManifest();
                if (chunkMap.ChunkCount > chunks.Count)
                {
                    return true;
                }
                if (!chunkMap.Completed)
                {
                    return true;
                }
                // The index taken from the name is 1-based, hence the -1 into the manifest's chunk
                // list.
                if (chunkMap.Chunks[ChunkMapper.ExtractFileIndex(part.Name) - 1].Size != 1L)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private void ResetChunkManifest()
    {
        this.chunkManifest = null;
    }

    private ChunkManifest GetManifest()
    {
        return this.GetManifest(false);
    }

    private ChunkManifest GetManifest(bool reload)
    {
        // The cached copy is returned unless a reload is requested.
        if (this.chunkManifest != null && !reload)
        {
            return this.chunkManifest;
        }

        // With no manifest object there is nothing to parse, so callers get null.
        if (manifest == null)
        {
            return null;
        }

        this.InitializeCache();
        LogFacade.DebugFormat("Find chunk map: source={0} path={1}", Parent.Name, this.manifest.FullName);
        // Parsing can throw XmlException, which GetBrokenState turns into the Unknown flag.
        this.chunkManifest = this.mapper.GetChunkMap(Parent.Name, this.manifest.FullName, (ProgressCallback)null);
        return this.chunkManifest;
    }

    /// <summary>
    /// checks file and chunks state
    /// <returns>BrokenState</returns>
    /// </summary>
    public BrokenState GetBrokenState()
    {
        // Starts from None and ORs in one flag for each problem found, so the result can combine
        // several flags.
        BrokenState result = BrokenState.None;

        if (null != integrityCheck)
        {
            result |= BrokenState.NoManifest;
        }

        if (null != chunkMarker)
        {
            result |= BrokenState.IntegrityBroken;
        }

        if (manifest == null)
        {
            result |= BrokenState.NoManifest;
        }
        else
        {
            // An empty manifest cannot be parsed, so Unknown is returned at once without checking
            // the parts.
            if (manifest.Size <= 0)
            {
                result |= BrokenState.Unknown;
                return result;
            }

            ChunkManifest chunkMap = null;
            try
            {
                chunkMap = GetManifest();
            }
            catch (XmlException)
            {
                result |= BrokenState.Unknown;
                return result;
            }

            if (!chunkMap.Completed)
            {
                result |= BrokenState.IncompleteChunk;
            }

            // Every chunk listed in the manifest needs a part with the same 1-based index and the
            // same size. With 3 listed and part 2 absent, BrokenChunk is set; with part 3 at 900
            // bytes against 1000 listed, SizeMismatch is set.
            for (int partNumber = 1; partNumber <= chunkMap.Chunks.Count; ++partNumber)
            {
                if (!chunks.ContainsKey(partNumber))
                {
                    result |= BrokenState.BrokenChunk;
                    continue;
                }
                if (chunkMap.Chunks[partNumber - 1].Size != chunks[partNumber].Size)
                {
                    result |= BrokenState.SizeMismatch;
                }
            }

            // Any part index above the manifest's count sets IntegretyFileMissed once, and Upload
            // then deletes those extra parts.
            foreach (int partNumber in chunks.Keys)
            {
                if (partNumber <= chunkMap.Chunks.Count)
                {
                    continue;
                }
                result |= BrokenState.IntegretyFileMissed;
                break;
            }
        }

        return result;
    }
}
