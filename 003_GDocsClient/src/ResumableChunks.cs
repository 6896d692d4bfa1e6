/*
 * Hashes chunks, names and finds chunk manifests, and holds the manifest model used for resumable
 * chunked uploads. ChunkHashCalculator feeds successive chunk bytes into one running MD5 and
 * restores each stream's position, so the same data can still be sent afterwards. GDocsChunkStore
 * derives the manifest file name from a file name and reads the manifest stored beside that file
 * through the GDocs connection. ChunkMapManifest is that XML document: its entries are serialized
 * as a list and indexed lazily by key for lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using TorbeRo.Client.Chunks;
using TorbeRo.Client.IO;
using TorbeRo.Client.Command;
using TorbeRo.GDocsClient.Command;
using TorbeRo.GDocsClient.GDocs;
using TorbeRo.GDocsClient.IO;
using TorbeRo.Base;
using TorbeRo.Base.Exceptions;
using TorbeRo.Base.IO;
using System.Text.RegularExpressions;

internal class ChunkHashCalculator
{
    private MD5CryptoServiceProvider _md5Hasher;
    private byte[] _buffer;
    /// <summary>
    /// True once a non-final block has been hashed. It decides whether the EOF call must first add
    /// its bytes with TransformBlock or can pass them straight to TransformFinalBlock.
    /// </summary>
    private bool _lastBlockProcessed;

    public ChunkHashCalculator()
    {
        _md5Hasher = new MD5CryptoServiceProvider();
        _buffer = new byte[1];
        _lastBlockProcessed = false;
    }

    /// <summary>
    /// The buffer only grows and is reused across calls. For example, a request for 4096 bytes
    /// replaces the initial 1-byte buffer, and a later request for 100 bytes reuses the 4096-byte
    /// one.
    /// </summary>
    private byte[] AllocateDataBuffer(int requiredLength)
    {
        if (_buffer.Length < requiredLength)
        {
            _buffer = new byte[requiredLength];
        }

        return _buffer;
    }

    public void HashChunk(Stream commandStreamSource, int offset, int length, bool reachEOF)
    {
        byte[] buffer = AllocateDataBuffer(length);
        // The position is restored in the finally block even when Read or hashing throws, so the
        // caller reads the same chunk bytes again for upload.
        long currentPointerPositionSnapShot = commandStreamSource.Position;

        try
        {
            commandStreamSource.Read(buffer, offset, length);
            if (!reachEOF)
            {
                _md5Hasher.TransformBlock(buffer, 0, length, buffer, 0);
                _lastBlockProcessed = true;
            }
            else
            {
                // No earlier block was hashed, so the whole file came in this one call. Its bytes
                // are added first and then an empty final block closes the hash.
                if (!_lastBlockProcessed)
                {   //Entire file upload
                    _md5Hasher.TransformBlock(buffer, 0, length, buffer, 0);
                    _md5Hasher.TransformFinalBlock(buffer, 0, 0);
                }
                else
                {
                    _md5Hasher.TransformFinalBlock(buffer, 0, length);
                }                    
            }
        }
        finally
        {
            commandStreamSource.Position = currentPointerPositionSnapShot;
        }
        
        return;
    }

    /// <summary>
    /// The MD5 is finalized only by a call with reachEOF true, so read this after such a call.
    /// </summary>
    public byte[] GetHash()
    {
        return _md5Hasher.Hash;
    }
}

internal class GDocsChunkStore : ChunkManagerBase
{
    public static readonly string ChunkManifestSuffix = MessageResources.MessageStrings.ManifestSuffix();
    public static readonly string ChunkedFilePrefix = MessageResources.MessageStrings.FilePrefix();
    private static readonly string PostfixConstruct = ChunkedFilePrefix + ChunkManifestSuffix;
    private static readonly Regex ChunkRegEx = new Regex(MessageResources.MessageStrings.ChunkPatternStart() + Regex.Escape(PostfixConstruct) + MessageResources.MessageStrings.ChunkPatternEnd());

    public GDocsChunkStore(GDocsConnection connection, ChunkSettings settings)
        : base(connection, settings)
    {
        _connection = connection;
    }

    /// <summary>
    /// The directory part is dropped. For example, "dir/a.txt" yields "a.txt" followed by the
    /// postfix.
    /// </summary>
    public static string GetChunkFileName(string originalFileName)
    {
        string result = originalFileName + PostfixConstruct;
        return Path.GetFileName(result);
    }

    public static bool IsChunkFileName(string name)
    {
        return name.EndsWith(PostfixConstruct);
    }

    /// <summary>
    /// Returns null when the name lacks the postfix. Otherwise it returns the regex match expanded
    /// with the group pattern from the resources.
    /// </summary>
    public static string ExtractChunkName(string name)
    {
        string newName = null;
        if (IsChunkFileName(name))
        {
            newName = ChunkRegEx.Match(name).Result(MessageResources.MessageStrings.ChunkNameGroup());
        }
        return newName;
    }

    protected static void ThrowIfNotChunked(string fileName)
    {
        if (!IsChunkFileName(fileName))
        {
            throw new NonChunkedException(MessageResources.MessageStrings.NotChunkManifest());
        }
    }        

    /// <summary>
    /// Returns null when no manifest file sits beside the item. When several files share the
    /// manifest name, only the first listed one is read.
    /// </summary>
    public ChunkMapManifest GetManifest(IStorageItem obj)
    {
        ChunkMapManifest map;
        StorageItem item = (StorageItem)obj;
        IList<GDocsFileInfo> files = _connection.ListFiles(
            (GDocsFolder)item.ParentItem,
            GetChunkFileName(item.Name),
            null);
        
        if (files.Count == 0)
        {
            return null;
        }

        GDocsFile mapFile = (GDocsFile)GDocsFileFactory.Create(item.GetStorage(), (IStorageFolder)item.ParentItem, files[0]);
        using (Stream mapStream = mapFile.GetFileStream(null))
        {
            XmlSerializer ser = new XmlSerializer(typeof(ChunkMapManifest));
            map = (ChunkMapManifest)ser.Deserialize(mapStream);
        }

        return map;
    }

    private GDocsConnection _connection;
}

[Serializable]
[XmlType("ChunkMapNative")]
public class ChunkMapManifest : ChunkManifest
{
    public ChunkMapManifest()
    { }

    [XmlIgnore]
    private Dictionary<long, FileEntry> _sparseChunks = null;        

    /// <summary>
    /// The public list is what XmlSerializer writes and reads back.
    /// </summary>
    public List<FileEntry> _chunks;

    private string _mapName;

    public string MapName()
    {
        return _mapName;
    }

    public void SetMapName(string value)
    {
        _mapName = value;
    }
    
    // override existing property
    [XmlIgnore]
    public override List<ChunkNode> Chunks
    {
        get { return null; }
        set { }
    }

    //throw exception if used
    public override void AddNode(ChunkNode node)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Looking the key up first builds the index and creates _chunks if it is missing, so the Add
    /// below has a list to append to. A new key raises ChunkCount and appends; an existing key only
    /// replaces the index entry, and the list keeps the old one.
    /// </summary>
    public void AddChunk(FileEntry node)
    {
        if (FindChunk((int)node.GetSize()) == null)
        {
            this.ChunkCount++;
            _chunks.Add(node);
        }

        ChunkIndex[node.GetSize()] = node;
    }

    public FileEntry FindChunk(int chunkId)
    {
        if (ChunkIndex.ContainsKey(chunkId))
        {
            return ChunkIndex[chunkId];
        }

        return null;
    }

    /// <summary>
    /// The returned stream is rewound to 0 and owned by the caller. It is disposed here only if
    /// serialization fails.
    /// </summary>
    public override MemoryStream GetMapStream()
    {
        XmlSerializer ser = new XmlSerializer(typeof(ChunkMapManifest));
        MemoryStream outputStream = new MemoryStream();
        try
        {
            ser.Serialize(outputStream, this);
            outputStream.Seek(0, SeekOrigin.Begin);
        }
        catch
        {
            if (outputStream != null)
                outputStream.Dispose();
            throw;
        }

        return outputStream;
    }

    [XmlIgnore]
    public Dictionary<long, FileEntry> ChunkIndex
    {
        // Built once from _chunks, keyed by GetSize. Duplicate keys in the list make
        // Dictionary.Add throw ArgumentException, and entries added to _chunks directly after this
        // point are not indexed.
        get
        {
            if (this._sparseChunks == null)
            {
                this._sparseChunks = new Dictionary<long, FileEntry>();
                if (this._chunks == null)
                {
                    this._chunks = new List<FileEntry>();
                }

                foreach (FileEntry node in this._chunks)
                {
                    this._sparseChunks.Add(node.GetSize(), node);
                }
            }

            return this._sparseChunks;
        }
    }                
}
