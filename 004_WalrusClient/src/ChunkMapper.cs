using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using TorbeRo.Client.Chunks;

/// <summary>
/// Names the objects of a chunked upload of a key, and finds and reads its manifest. Beside the
/// key stand its numbered chunks (key.chunk.1, ...), the manifest (key.chunkmap, or
/// key.chunkmap.old as written before), a marker while the upload runs (key.uploading), and
/// an integrity file (key.integrity) where one was written.
/// </summary>
public class ChunkMapper
{
    private const string ChunkSuffix = ".chunk.";
    private const string ManifestSuffix = ".chunkmap";
    private const string LegacyManifestSuffix = ".chunkmap.old";
    private const string MarkerSuffix = ".uploading";
    private const string IntegritySuffix = ".integrity";
    private static readonly Regex s_name = new Regex(@"^(.*)(\.chunk\.(\d+)|\.chunkmap|\.chunkmap\.old|\.uploading|\.integrity)$", RegexOptions.Singleline);

    private readonly ChunkStore m_store;
    private readonly ChunkSettings m_settings;

    public ChunkMapper(ChunkStore store, ChunkSettings settings)
    {
        m_store = store;
        m_settings = settings;
    }

    /// <summary>
    /// Whether the key was stored as chunks: a manifest stands beside it.
    /// </summary>
    public bool IsChunked(string bucketName, string key)
    {
        return HasChunkMap(bucketName, key, false);
    }

    /// <summary>
    /// Whether a manifest stands beside the key: the current one, or with currentOnly false the
    /// one written before too.
    /// </summary>
    public bool HasChunkMap(string bucketName, string key, bool currentOnly)
    {
        if (string.IsNullOrEmpty(bucketName) || string.IsNullOrEmpty(key) || IsChunk(key))
            return false;
        return m_store.IsStorageObjectExists(bucketName, GetManifestKey(key))
            || !currentOnly && m_store.IsStorageObjectExists(bucketName, GetLegacyManifestKey(key));
    }

    public bool UsesLegacyManifest(string bucketName, string key)
    {
        return !m_store.IsStorageObjectExists(bucketName, GetManifestKey(key)) && m_store.IsStorageObjectExists(bucketName, GetLegacyManifestKey(key));
    }

    public string GetMapKey(string key)
    {
        return GetManifestKey(key);
    }

    public ChunkManifest GetChunkMap(string bucketName, string mapKey, ProgressCallback progress)
    {
        using (Stream stream = m_store.GetStorageObjectStream(bucketName, mapKey, progress))
            return ChunkManifest.Load(stream);
    }

    public List<string> GetChunkKeys(string bucketName, string mapKey)
    {
        return GetChunkMap(bucketName, mapKey, null).GetChunkNameList();
    }

    public static string GetChunkName(string key, uint number)
    {
        return key + ChunkSuffix + number.ToString(CultureInfo.InvariantCulture);
    }

    public static string GetManifestKey(string key)
    {
        return key + ManifestSuffix;
    }

    public static string GetLegacyManifestKey(string key)
    {
        return key + LegacyManifestSuffix;
    }

    public static string GetUploadMarkerKey(string key)
    {
        return key + MarkerSuffix;
    }

    public static string GeneratePartFileName(string key, uint number)
    {
        return GetChunkName(key, number);
    }

    public static string GenerateManifestFileName(string key)
    {
        return GetManifestKey(key);
    }

    public static string GenerateChunkFolderName(string key)
    {
        return GetUploadMarkerKey(key);
    }

    /// <summary>
    /// Whether the name is one of the objects of a chunked upload.
    /// </summary>
    public static bool IsChunk(string name)
    {
        return s_name.IsMatch(name);
    }

    /// <summary>
    /// The key a chunk, manifest, marker or integrity file belongs to; other names as given.
    /// </summary>
    public static string GetFileName(string name)
    {
        Match match = s_name.Match(name);
        return match.Success ? match.Groups[1].Value : name;
    }

    public static bool IsPartFile(string name)
    {
        return s_name.Match(name).Groups[3].Success;
    }

    /// <summary>
    /// The number of a chunk; 0 for any other name.
    /// </summary>
    public static int ExtractFileIndex(string name)
    {
        Match match = s_name.Match(name);
        return match.Groups[3].Success ? int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture) : 0;
    }

    public static bool IsManifestFile(string name)
    {
        return name.EndsWith(ManifestSuffix) || name.EndsWith(LegacyManifestSuffix);
    }

    public static bool IsIntegrityCheckFile(string name)
    {
        return name.EndsWith(IntegritySuffix);
    }

    public static bool IsChunkFile(string name)
    {
        return name.EndsWith(MarkerSuffix);
    }
}
