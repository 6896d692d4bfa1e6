/*
 * Models a storage root, bucket or key-prefix folder as a directory node whose children live in
 * the Nodes dictionary. LoadContent and LoadContentFast turn listing results (prefix strings and
 * object summaries) into folder, file and chunk nodes. LoadContentFast splits each key at '/' and
 * builds the intermediate folders as it goes. Both then pass every node to the base class's
 * ACL-and-properties task. A per-path exists cache has its own lock, while Nodes is guarded by
 * lock(this); Refresh clears both caches, or only sets needsRefresh while a refresh is running.
 * The other members create, delete and rename buckets and folder markers, build URLs and gather
 * statistics through ChunkStore clients from RequestFactory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using TorbeRo.Base.Collections;
using TorbeRo.Base.Exceptions;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.Client.Security;
using TorbeRo.ShortUrl.Api;
using TorbeRo.WalrusClient.Properties;
using TorbeRo.WalrusClient.Walrus;
using Resources2;
using BucketLocation = TorbeRo.Client.IO.BucketLocation;

/// <summary>
/// Represents a bucket or a folder of the Walrus storage
/// </summary>
public partial class WalrusFolder : DirectoryEntry, IWebItemUrls, IWebItem
{

    #region Members

    /// <summary>
    /// Sum of the sizes of listed objects. The load methods add to it on every call, and only
    /// GetStatistics sets it back to zero.
    /// </summary>
    protected long totalSize;
    /// <summary>
    /// Null on the root node; many methods branch on null here to choose between bucket-level and
    /// object-level requests.
    /// </summary>
    protected string bucketName;
    /// <summary>
    /// Key prefix inside the bucket; the constructor assigns it only when a bucket name is given,
    /// so it stays null on the root node.
    /// </summary>
    protected string keyPrefix;
    private string _displayName;
    protected string defaultPrefix;
    protected string delimiter;
    /// <summary>
    /// Value that Exists returns; it is set to true when a listing meets an object under this
    /// folder, or from a metadata request.
    /// </summary>
    protected bool existsChecked;
    /// <summary>
    /// Starts as Shared, which IsPublic treats as "not yet queried" and resolves to Readonly or
    /// Unset on first use.
    /// </summary>
    private AccessMode _accessMode;
    /// <summary>
    /// Fallback bucket node that GetItemInfo creates lazily when no bucket ancestor is found; it is
    /// reused afterwards.
    /// </summary>
    private ObjectClient _bucketClient;
    private bool _isExternal;
    /// <summary>
    /// Cached ACL for virtual directories, found by walking up the parents in GetAclOrDefault;
    /// DoRefresh clears it when properties are reloaded.
    /// </summary>
    private CloudClientACL _TargetDirACL;
    /// <summary>
    /// Counts of child folders and files, raised as nodes are added and recomputed from scratch by
    /// GetStatistics.
    /// </summary>
    protected int folderCount;
    protected int fileCount;
    /// <summary>
    /// True for folder nodes. GetDirectoryList skips children where it is false, and GetFileList
    /// shows those children as pseudo files instead.
    /// </summary>
    protected bool isVisible;
    /// <summary>
    /// Set when a refresh is asked for while another is running; LoadContent and
    /// GetFileSystemInfosCore then discard their results and clear it.
    /// </summary>
    protected bool needsRefresh;
    /// <summary>
    /// Guards only _DicNodesExist, kept apart from the lock(this) that callers hold around Nodes.
    /// </summary>
    private object _dicAccessLockObj;
    /// <summary>
    /// Changed only through SetRefreshing; GetNode polls this flag and waits while it is true.
    /// </summary>
    private bool _isRefreshing;

    // For caching
    private Dictionary<string, bool> _DicNodesExist;
    /// <summary>
    /// Child nodes keyed by name or key; null means "not loaded", which GetDirectories, GetFiles
    /// and GetFileSystemInfosCore use as the cue to list.
    /// </summary>
    private Dictionary<string, FileSystemEntry> _DicNodes;

    /// <summary>
    /// Dictionary for the nodes of the Branch
    /// </summary>
    internal Dictionary<string, FileSystemEntry> Nodes
    {
        get { return _DicNodes; }
    }

    /// <summary>
    /// Replaces the dictionary as a whole; passing null marks the folder as unloaded so the next
    /// read lists it again.
    /// </summary>
    internal void SetChildren(Dictionary<string, FileSystemEntry> value)
    {
        _DicNodes = value;
    }

    private FolderAcl OwnerAcl
    {
        // The cast holds because InitializeACL always assigns a FolderAcl; an AppACL of another
        // type would throw InvalidCastException here.
        get { return (FolderAcl)AppACL; }
    }

    /// <summary>
    /// Add the node exist parameter to the dictionary to avoid the unneccessary request
    /// </summary>
    /// <param name="path"></param>
    /// <param name="isNodeExist"></param>
    private void SetExistParamerterToDictionary(string path, bool isNodeExist)
    {
        // The dedicated lock object lets exist flags be written while the caller holds lock(this)
        // without taking the node lock again.
        lock (_dicAccessLockObj)
        {
            if (_DicNodesExist == null)
            {
                _DicNodesExist = new Dictionary<string, bool>();
                // The dictionary is created empty just above, so Add cannot meet a duplicate;
                // later writes use the indexer, which overwrites an existing path instead of
                // throwing.
                _DicNodesExist.Add(path, isNodeExist);
            }
            else
            {
                _DicNodesExist[path] = isNodeExist;
            }
        }
    }
    /// <summary>
    /// Gets the parameter from the dictionary of the Exist nodes
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private bool GetExistParamerterFromDictionary(string path)
    {
        lock (_dicAccessLockObj)
        {
            // On first use the cache is created and the path is stored as false, so an unseen path
            // always answers false, which callers read as "not checked yet".
            if (_DicNodesExist == null)
            {
                _DicNodesExist = new Dictionary<string, bool>();
                _DicNodesExist.Add(path, false);
                return false;
            }
            else if (!_DicNodesExist.ContainsKey(path))
            {
                // Missing paths are not added here; they keep answering false until
                // SetExistParamerterToDictionary records them.
                return false;
            }
            return _DicNodesExist[path];
        }
    }
    /// <summary>
    /// Resets the exist dicitionary for all nodes
    /// </summary>
    private void ResetNodesExistDictionary()
    {
        lock (_dicAccessLockObj)
        {
            if (_DicNodesExist == null)
            {
                _DicNodesExist = new Dictionary<string, bool>();
            }
            else
            {
                // Clearing keeps the same instance, so the dictionary is never null after the
                // first reset.
                _DicNodesExist.Clear();
            }
        }
    }

    internal string GetBucketName()
    {
        return bucketName;
    }

    internal void SetBucketName(string value)
    {
        bucketName = value;
    }

    /// <summary>
    /// Generates a best user-friendly representation of the passed dictionary
    /// </summary>
    /// <returns></returns>
    private string DebufDictionaryContent(Dictionary<string, FileSystemEntry> dic)
    {
        StringBuilder sbContent = new StringBuilder();
        // A null dictionary, as Nodes is after SetChildren(null), gives an empty string, so the
        // error reporting in the load methods does not throw a second exception.
        if (null == dic)
        {
            return string.Empty;
        }

        foreach (string key in dic.Keys)
        {
            sbContent.Append(key);
            sbContent.AppendLine();
        }

        return sbContent.ToString();
    }
    /// <summary>
    /// A best user-friendly representation of the passed collection
    /// </summary>
    /// <param name="collection"></param>
    /// <returns></returns>
    private string DebufCollectionContent(System.Collections.IEnumerable collection)
    {
        StringBuilder sbContent = new StringBuilder();
        // The non-generic overload casts each element to string in foreach, so a collection
        // holding other types throws InvalidCastException.
        foreach (string item in collection)
        {
            sbContent.Append(item);
            sbContent.AppendLine();
        }

        return sbContent.ToString();
    }
    /// <summary>
    /// A best user-friendly representation of the passed collection
    /// </summary>
    /// <returns></returns>
    private string DebufCollectionContent(IEnumerable<string> items)
    {
        StringBuilder sbContent = new StringBuilder();
        foreach (string item in items)
        {
            sbContent.Append(item);
            sbContent.AppendLine();
        }

        return sbContent.ToString();
    }
    /// <summary>
    /// A best user-friendly representation of the passed collection
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    private string DebufCollectionContent(IEnumerable<ObjectSummary> items)
    {
        StringBuilder sbContent = new StringBuilder();
        foreach (ObjectSummary item in items)
        {
            sbContent.Append(item.FullName);
            sbContent.AppendLine();
        }

        return sbContent.ToString();
    }
    /// <summary>
    /// A best user-friendly representation of the passed collection
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    private string DebufCollectionContent(ReadOnlyList<ObjectClient, string> items)
    {
        StringBuilder sbContent = new StringBuilder();
        // Enumerates through the single-type ReadOnlyList view to reach ObjectClient items and
        // writes each Key on its own line.
        foreach (ObjectClient item in (ReadOnlyList<ObjectClient>)items)
        {
            sbContent.Append(item.Key);
            sbContent.AppendLine();
        }

        return sbContent.ToString();
    }

    ///<summary>
    /// Generates nodes for the given prefixes and objects and starts loading their ACL and properties
    ///</summary>        
    protected virtual bool LoadContent(ReadOnlyList<string> inputPaths, List<ObjectSummary> list, ListOptions token, bool bForceUpdate)
    {
        // Works in two phases under lock(this): first the prefix strings become child folders,
        // then the object summaries become file, folder or chunk nodes. Each phase wraps any
        // failure in a ContentPreviewException holding the path being handled and dumps of the
        // inputs and Nodes. Nodes must already be non-null, because ContainsKey is called on it
        // directly.
        LogFacade.DebugFormat(StringTable.GetString61(), inputPaths.Count, list.Count);
        LogFacade.DebugFormat(StringTable.GetString62(), bucketName, keyPrefix);
        string currentPath;
        lock (this)
        {
            currentPath = string.Empty;
            try
            {
                foreach (string item in inputPaths)
                {
                    bool isFolder = false;
                    // A prefix is skipped when some listed object is named the same as the prefix
                    // minus the GetString1 suffix, because the second phase handles that object.
                    if (item.EndsWith(StringTable.GetString63()))
                    {
                        foreach (var dw in list)
                        {
                            if (item.Equals(dw.FullName + StringTable.GetString1()))
                            {
                                //this is an item which is already listed
                                isFolder = true;
                                break;
                            }
                        }
                    }

                    if (isFolder)
                    {
                        continue;
                    }

                    // The child prefix is this folder's prefix followed by the item. A child whose
                    // prefix equals this folder's own prefix is dropped, so a folder never lists
                    // itself.
                    WalrusFolder tmpmq = new WalrusFolder(AppSettings, this.bucketName, keyPrefix + item);
                    if (this.keyPrefix == tmpmq.keyPrefix)
                    {
                        //this is a recurring mq generate mistake by the server
                        tmpmq = null;
                    }
                    else
                    {
                        tmpmq.ParentFolder = this;
                        // An item equal to the GetString1 string becomes a virtual directory
                        // rather than a plain directory.
                        if (StringTable.GetString1() == item)
                        {
                            tmpmq.SetNodeType(ObjectType.S3VirtualDirectory);
                        }
                        currentPath = item;

                        // An existing key is kept, so a prefix that repeats leaves the first node
                        // in place.
                        if (!Nodes.ContainsKey(item))
                            Nodes.Add(item, tmpmq);
                    }
                }
            }
            catch (Exception e)
            {
                string sContentInfo = String.Format(StringTable.GetString64(), currentPath);
                sContentInfo += String.Format(StringTable.GetString65(),
                    DebufCollectionContent(inputPaths));
                sContentInfo += String.Format(StringTable.GetString66(),
                    DebufDictionaryContent(Nodes));

                ContentPreviewException newEx = new ContentPreviewException(e.Message, e, sContentInfo);
                LogFacade.Error(StringTable.GetString67(), e);
                LogFacade.Error(sContentInfo);
                throw newEx;
            }

            currentPath = string.Empty;

            try
            {
                Comparison<ObjectSummary> c = new Comparison<ObjectSummary>(compareDW);
                // Sorting by name and then by LastModified puts same-named entries next to each
                // other, oldest first; the ContainsKey check below then keeps only the oldest one.
                list.Sort(c);

                // Groups BlobFile entries by key; each object-backed key gets a single node that
                // receives its group through AddRange.
                var chunksTransparency = new Dictionary<string, List<FileSystemEntry>>();

                // Read once per call. When it is on, keys that ChunkMapper.IsChunk recognises are
                // gathered into ChunkedEntry nodes keyed by the base file name.
                bool displayChunkTransparency = AppConfig.Current.CurrentOptions.AdvancedOptions.ChunkTransparency;

                var folder_chunks = new Dictionary<string, ChunkedEntry>();

                foreach (var dw in list)
                {
                    existsChecked = true;
                    // Any listed object marks this folder as existing, both in the field and in
                    // the cache under the GetString68 key.
                    SetExistParamerterToDictionary(StringTable.GetString68(), true);

                    // Added before the duplicate check, so a key listed twice counts twice toward
                    // totalSize even though it gets only one node.
                    totalSize += dw.Size;
                    if (!Nodes.ContainsKey(dw.FullName))
                    {
                        WalrusFolder mq = new WalrusFolder(AppSettings, this.bucketName, dw.FullName);
                        if (this.keyPrefix == mq.keyPrefix)
                        {
                            //this is a recurring mq generate mistake by the server	
                            mq = null;
                        }
                        else
                        {
                            mq.ParentFolder = this;
                            mq.totalSize = dw.Size;
                            mq.LastModified = dw.LastModified;
                            // Keys ending in the GetString1 suffix count as folders and the rest
                            // as files; this decides which counter goes up.
                            mq.isVisible = dw.FullName.EndsWith(StringTable.GetString1()) || mq.GetNodeType() == ObjectType.S3VirtualDirectory;

                            if (mq.isVisible)
                            {
                                this.folderCount++;
                            }
                            else
                            {
                                this.fileCount++;
                            }

                            currentPath = dw.FullName;

                            if (dw is RemoteFileItem)
                            {
                                RemoteFileItem remoteItem = dw as RemoteFileItem;
                                if (!displayChunkTransparency || !ChunkMapper.IsChunk(dw.FullName))
                                {
                                    // For a remote item that is not a chunk, a BlobFile carrying
                                    // MD5 and storage type goes into the group for its key. Items
                                    // for which IsObject is false are only collected there and get
                                    // no node.
                                    var file = new BlobFile(AppSettings, this, this.bucketName, dw.FullName, remoteItem.Size, remoteItem.LastModified, dw.FullName, remoteItem.GetMd5(), 0, remoteItem.IsObject(), remoteItem.StorageType);
                                    if (!chunksTransparency.ContainsKey(dw.FullName))
                                        chunksTransparency.Add(dw.FullName, new List<FileSystemEntry>());

                                    chunksTransparency[dw.FullName].Add(file);

                                    if (remoteItem.IsObject())
                                    {
                                        // The node added to Nodes is a separate, simpler BlobFile
                                        // that receives the grouped entry as its contents.
                                        var fileChunk = new BlobFile(AppSettings, this, this.bucketName, dw.FullName, remoteItem.Size, remoteItem.LastModified);
                                        fileChunk.SetStorageType(remoteItem.StorageType);
                                        Nodes.Add(dw.FullName, fileChunk);
                                        fileChunk.AddRange(chunksTransparency[dw.FullName]);
                                    }
                                }
                                else if (remoteItem.IsObject())
                                {
                                    // Chunk parts of object-backed remote items are gathered under
                                    // one ChunkedEntry per base file name. It is created on the
                                    // first part with size 0 and DateTime.MinValue.
                                    string fName = ChunkMapper.GetFileName(dw.FullName);

                                    ChunkedEntry chunksFolder;
                                    if (!folder_chunks.ContainsKey(fName))
                                    {
                                        chunksFolder = new ChunkedEntry(AppSettings, this, this.bucketName, fName, 0, DateTime.MinValue);
                                        folder_chunks[fName] = chunksFolder;
                                        // The chunk entry's key wraps the name in GetString69 on
                                        // both sides, so it differs from the plain file name used
                                        // as a key.
                                        Nodes.Add(StringTable.GetString69() + fName + StringTable.GetString69(), chunksFolder);
                                    }
                                    else
                                    {
                                        chunksFolder = folder_chunks[fName];
                                    }
                                    chunksFolder.AddPart(new BlobFile(AppSettings, this, this.bucketName, dw.FullName, dw.Size, dw.LastModified));
                                }
                            }
                            else
                            {
                                if (!displayChunkTransparency || !ChunkMapper.IsChunk(dw.FullName))
                                {
                                    // Summaries that are not RemoteFileItem keep the WalrusFolder
                                    // built above as their node, made visible or not by the suffix
                                    // test.
                                    Nodes.Add(dw.FullName, mq);
                                }
                                else
                                {
                                    string fName = ChunkMapper.GetFileName(dw.FullName);
                                    ChunkedEntry chunksFolder;
                                    if (!folder_chunks.ContainsKey(fName))
                                    {
                                        chunksFolder = new ChunkedEntry(AppSettings, this, this.bucketName, fName, 0, DateTime.MinValue);
                                        folder_chunks[fName] = chunksFolder;
                                        Nodes.Add(StringTable.GetString69() + fName + StringTable.GetString69(), chunksFolder);
                                    }
                                    else
                                    {
                                        chunksFolder = folder_chunks[fName];
                                    }
                                    chunksFolder.AddPart(new BlobFile(AppSettings, this, this.bucketName, dw.FullName, dw.Size, dw.LastModified));
                                }
                            }
                        }
                    }
                }

                // Runs after every part has been added, so IsRedundant judges the complete set;
                // redundant entries are removed using the same wrapped key form.
                foreach (var folder in folder_chunks.Values)
                {
                    if (folder.IsRedundant())
                    {
                        Nodes.Remove(StringTable.GetString69() + folder.FullName + StringTable.GetString69());
                    }
                }
            }
            catch (Exception e)
            {
                String sContentInfo = String.Format(StringTable.GetString70(), currentPath);
                sContentInfo += String.Format(StringTable.GetString71(),
                    DebufCollectionContent(list));
                sContentInfo += String.Format(StringTable.GetString66(), DebufDictionaryContent(Nodes));
                ContentPreviewException newEx = new ContentPreviewException(e.Message, e, sContentInfo);
                LogFacade.Error(StringTable.GetString67(), e);
                LogFacade.Error(sContentInfo);
                throw newEx;
            }
        }

        // Outside the lock, folders come first and then files, pseudo files included, in a single
        // array handed to the ACL task.
        DirectoryEntry[] dirs = GetDirectoryList(null, SearchOption.AllDirectories);
        ChunkTarget[] files = GetFileList(null, SearchOption.AllDirectories);
        FileSystemEntry[] nodes_arr = new FileSystemEntry[dirs.Length + files.Length];
        dirs.CopyTo(nodes_arr, 0);
        files.CopyTo(nodes_arr, dirs.Length);

        // Without a pending refresh the nodes go to the base ACL-and-properties task, and its
        // IsDone is returned.
        if (!needsRefresh)
        {
            ListResult ACLInfo = new ListResult(nodes_arr, bForceUpdate);
            base.SetACLAndPropertiesTask(ACLInfo);
            return ACLInfo.IsDone;
        }
        else
        {
            // A refresh was asked for mid-load: the result is thrown away, the folder is marked
            // not updated and unloaded, and true is returned.
            _bUpdated = false;
            SetChildren(null);
            return true;
        }
    }

    /// <summary>
    /// Builds the whole subtree from a flat list of keys. Each key's part after this prefix is
    /// split at '/' so that intermediate folders are created in the right descendants; inputPaths
    /// only adds its count to the debug log. Counts of files and their sizes go to the ListResult,
    /// together with the token's filter, marker and state.
    /// </summary>
    protected virtual bool LoadContentFast(ReadOnlyList<string> inputPaths, List<ObjectSummary> list, ListOptions token, bool bForceUpdate)
    {
        LogFacade.DebugFormat(StringTable.GetString72(), inputPaths.Count, list.Count);
        LogFacade.DebugFormat(StringTable.GetString62(), bucketName, keyPrefix);

        int files_cnt = 0;
        long size = 0;
        string currentPath;
        lock (this)
        {
            currentPath = string.Empty;
            try
            {
                // A null prefix is treated as empty, so every key is taken and nothing is cut from
                // its front.
                string prefix = keyPrefix ?? string.Empty;
                int prefixLength = prefix.Length;

                bool displayChunkTransparency = AppConfig.Current.CurrentOptions.AdvancedOptions.ChunkTransparency;

                var folder_chunks = new Dictionary<string, ChunkedEntry>();

                foreach (var dw in list)
                {
                    // Keys outside this prefix are ignored.
                    if (!string.IsNullOrEmpty(keyPrefix) && !dw.FullName.StartsWith(keyPrefix))
                        continue;

                    // A key equal to the prefix is this folder's own marker object; it only proves
                    // that the folder exists.
                    if (prefix == dw.FullName)
                    {
                        existsChecked = true;
                        SetExistParamerterToDictionary(StringTable.GetString68(), true);
                        continue;
                    }

                    totalSize += dw.Size;

                    int pos = -1;
                    WalrusFolder last_mq = this;

                    // then we have non-sub-folder object
                    // like myfile.txt or ./myfile.txt
                    string path = dw.FullName.Substring(prefixLength);

                    do
                    {
                        try
                        {
                            pos = path.IndexOf('/');
                        }
                        catch
                        {
                        }

                        // No '/' left means a leaf: a plain file, or a chunk part when chunk
                        // display is on.
                        if (pos < 0)
                        {
                            //these are files
                            if (!displayChunkTransparency || !ChunkMapper.IsChunk(dw.FullName))
                            {
                                // GetMK returns null when the key already exists in that folder,
                                // so a duplicate key does not raise files_cnt or size.
                                BlobFile file = last_mq.GetMK(dw, dw.FullName);
                                if (file != null)
                                {
                                    files_cnt++;
                                    size += file.Size;
                                }
                                break;
                            }

                            string fName = ChunkMapper.GetFileName(dw.FullName);

                            ChunkedEntry chunksFolder;
                            if (!folder_chunks.ContainsKey(fName))
                            {
                                // The first part of a file creates its ChunkedEntry in the folder
                                // reached so far. If that name is already taken there, null comes
                                // back and the parts of that file are not collected.
                                chunksFolder = last_mq.GetMKJustC(fName);
                                if (chunksFolder != null) folder_chunks[fName] = chunksFolder;
                            }
                            else
                            {
                                chunksFolder = folder_chunks[fName];
                            }

                            // Each part's BlobFile gets this node as its parent, even when the
                            // entry sits in a deeper folder.
                            if (chunksFolder != null) chunksFolder.AddPart(new BlobFile(AppSettings, this, bucketName, dw.FullName, dw.Size, dw.LastModified));
                            break;
                        }

                        // A '/' as the last character marks an explicit folder object such as
                        // "a/". GetMQ gets the full key, so the node is typed S3Directory and
                        // flagged as existing.
                        if (pos + 1 == path.Length)
                        {
                            //then we have empty ./folder/ format
                            WalrusFolder mq = (WalrusFolder)last_mq.GetMQ(dw, dw.FullName);
                            mq.existsChecked = true;
                            mq.SetExistParamerterToDictionary(StringTable.GetString73(), true);
                            break;
                        }

                        // An intermediate segment is reused when present, or else created; since
                        // its name differs from the listed key, a new one is a virtual directory.
                        // It is still flagged as existing because a key lies beneath it.
                        FileSystemEntry node = last_mq.GetMQ(dw, last_mq.GetPrefixPath() + path.Substring(0, pos + 1));
                        last_mq = (WalrusFolder)node;
                        last_mq.SetExistParamerterToDictionary(StringTable.GetString73(), true);
                        path = path.Substring(pos + 1);
                    }
                    while (pos > 0);
                }

                // Redundant chunk entries are removed from the parent that holds them, by their
                // Key. Every other entry counts as a single file of its total size.
                foreach (var folder in folder_chunks.Values)
                {
                    if (folder.IsRedundant())
                    {
                        WalrusFolder parent = folder.GetParent() as WalrusFolder;
                        if (parent != null)
                        {
                            parent.RemoveNode(folder.Key);
                        }
                    }
                    else
                    {
                        files_cnt++;
                        size += folder.Size;
                    }
                }
            }
            catch (Exception e)
            {
                String sContentInfo = String.Format(StringTable.GetString70(), currentPath);
                sContentInfo += String.Format(StringTable.GetString71(),
                    DebufCollectionContent(list));
                sContentInfo += String.Format(StringTable.GetString66(), DebufDictionaryContent(Nodes));
                ContentPreviewException newEx = new ContentPreviewException(e.Message, e, sContentInfo);
                LogFacade.ErrorFormat(StringTable.GetString62(), bucketName, keyPrefix);
                LogFacade.Error(StringTable.GetString74(), e);
                LogFacade.Error(sContentInfo);
                throw newEx;
            }
        }

        // An empty list leaves Nodes null, so an empty dictionary is put in place before the
        // listing methods read it.
        CheckFolderNode();

        DirectoryEntry[] dirs = GetDirectoryList(null, SearchOption.AllDirectories);
        ChunkTarget[] files = GetFileList(null, SearchOption.AllDirectories);
        FileSystemEntry[] nodes_arr = new FileSystemEntry[dirs.Length + files.Length];
        dirs.CopyTo(nodes_arr, 0);
        files.CopyTo(nodes_arr, dirs.Length);
        // Only nodes that pass the token's filter are reported, and the token's marker and state
        // are copied onto the result.
        ListResult ACLInfo = new ListResult(token.Filter(nodes_arr), bForceUpdate, files_cnt, size);
        ACLInfo.SetMarker(token.GetMarker());
        ACLInfo.SetState(token.GetState());
        base.SetACLAndPropertiesTask(ACLInfo);
        return ACLInfo.IsDone;
    }

    private void CheckFolderNode()
    {
        if (Nodes == null)
            SetChildren(new Dictionary<string, FileSystemEntry>());
    }

    /// <summary>
    /// Returns an existing child unchanged, without counting it. A new folder is S3Directory when
    /// full_name is the listed key itself and S3VirtualDirectory otherwise; it is linked to this
    /// parent, added and counted.
    /// </summary>
    private FileSystemEntry GetMQ(ObjectSummary dw, string full_name)
    {
        CheckFolderNode();

        if (Nodes.ContainsKey(full_name))
            return Nodes[full_name];

        WalrusFolder mq = new WalrusFolder(AppSettings, this.bucketName, full_name);
        mq.SetNodeType(dw.FullName == full_name ? ObjectType.S3Directory : ObjectType.S3VirtualDirectory);
        mq.ParentFolder = this;
        mq.LastModified = dw.LastModified;
        Nodes.Add(full_name, mq);
        folderCount++;
        return mq;
    }

    /// <summary>
    /// Null marks a key that is already present; callers use it to avoid counting a file twice.
    /// </summary>
    private BlobFile GetMK(ObjectSummary dw, string full_name)
    {
        CheckFolderNode();

        if (Nodes.ContainsKey(full_name))
        {
            return null;
        }

        BlobFile mk = new BlobFile(AppSettings, this, bucketName, full_name, dw.Size, dw.LastModified);
        Nodes.Add(full_name, mk);
        fileCount++;
        return mk;
    }

    /// <summary>
    /// Returns a new chunked entry for the given name, or null when the name is already present
    /// </summary>
    private ChunkedEntry GetMKJustC(string full_name)
    {
        // A new chunk entry counts as one file; removing it later through RemoveNode does not
        // lower fileCount.
        CheckFolderNode();

        if (Nodes.ContainsKey(full_name))
        {
            return null;
        }

        ChunkedEntry c = new ChunkedEntry(AppSettings, this, bucketName, full_name, 0, DateTime.MinValue);
        Nodes.Add(full_name, c);
        fileCount++;
        return c;
    }

    private void RemoveNode(string full_path)
    {
        // Removing a key that is not there does nothing.
        CheckFolderNode();

        if (Nodes.ContainsKey(full_path))
        {
            Nodes.Remove(full_path);
        }
    }

    public override string DisplayName
    {
        // Set by the constructor and updated by Rename.
        get { return _displayName; }
    }

    #endregion

    #region Constructor/Destructor

    internal WalrusFolder(Settings appSettings)
        : this(appSettings, null, null)
    {
    }

    /// <summary>
    /// Derives the node type and display name from its arguments. Example: prefix "docs/reports/"
    /// drops its last character, splits on '/' and takes the last part, "reports". If that last
    /// part is empty, the GetString1 string is shown instead.
    /// </summary>
    public WalrusFolder(Settings appSettings, string bucketName, string prefix)
    {
        folderCount = 0;
        fileCount = 0;
        isVisible = true;
        needsRefresh = false;
        _dicAccessLockObj = new object();
        _accessMode = AccessMode.Shared;

        SetSettings(appSettings);

        this.bucketName = bucketName;

        SetNodeType(ObjectType.S3Directory);
        // No bucket name makes a root node with a display name from resources; the prefix is then
        // ignored.
        if (string.IsNullOrEmpty(bucketName))
        {
            _displayName = Resources.strRoot;
            SetNodeType(ObjectType.S3Root);
        }
        else
        {
            keyPrefix = prefix;

            if (!string.IsNullOrEmpty(prefix))
            {
                string[] folders = prefix.Substring(0, prefix.Length - 1).Split(new char[] { '/' });
                _displayName = folders[folders.Length - 1];

                if (string.Empty == _displayName)
                {
                    _displayName = StringTable.GetString1();
                }
            }
            else
            {
                // A bucket with no prefix is the bucket node itself and shows the bucket name.
                _displayName = bucketName;
                SetNodeType(ObjectType.S3Bucket);
            }
        }
    }

    ~WalrusFolder()
    {
        // Drops references to settings, names, children, parent and ACL when the object is
        // finalized.
        SetSettings(null);

        bucketName = null;
        keyPrefix = null;
        _displayName = null;

        if (Nodes != null)
        {
            Nodes.Clear();
        }

        SetChildren(null);

        ParentFolder = null;
        AppACL = null;
    }

    #endregion

    public override void Create(DeleteObjectRequest wsHelper)
    {
        if (bucketName == null)
        {
            // On the root node, creating means creating a bucket named by keyPrefix in the US
            // location.
            CreateBucket(keyPrefix, BucketLocation.US, wsHelper);
        }
        else
        {
            // Client options follow the external flag of the owning bucket, found through
            // GetItemInfo.
            ChunkStore client = RequestFactory.CreateClientWithOptions(AppSettings, GetItemInfo().IsExternal());
            // A folder is an empty object whose key is the prefix with trailing '/' removed,
            // followed by the GetString1 string.
            client.SaveObject(bucketName, keyPrefix.TrimEnd(new char[] { '/' }) + StringTable.GetString1(), new ChunkMetadata(), new byte[0], wsHelper);
        }
    }

    /// <summary>
    /// Creates the bucket at the given location or the folder marker inside the bucket
    /// </summary>
    public void CreateAt(BucketLocation bucketLocation, DeleteObjectRequest wsHelper)
    {
        if (bucketName == null)
        {
            // Same as Create, except that the caller picks the bucket location.
            CreateBucket(keyPrefix, bucketLocation, wsHelper);
        }
        else
        {
            ChunkStore client = RequestFactory.CreateClientWithOptions(AppSettings, GetItemInfo().IsExternal());
            client.SaveObject(bucketName, keyPrefix.TrimEnd(new char[] { '/' }) + StringTable.GetString1(), new ChunkMetadata(), new byte[0], wsHelper);
        }
    }

    public override DirectoryEntry CreateSubdirectory(string folderName, DeleteObjectRequest wsHelper)
    {
        // Uses the US location by default for callers that cannot give one.
        return this.CreateSubfolder(folderName, BucketLocation.US, wsHelper);
    }

    /// <summary>
    /// Creates a bucket at the given location or a subfolder inside the bucket
    /// </summary>
    public DirectoryEntry CreateSubfolder(string folderName, BucketLocation bucketLocation, DeleteObjectRequest wsHelper)
    {
        if (null == bucketName)
        {
            // Under the root, a new child is a bucket.
            return CreateBucket(folderName, bucketLocation, wsHelper);
        }
        else
        {
            ChunkStore client = RequestFactory.CreateClientWithOptions(AppSettings, GetItemInfo().IsExternal());
            // The marker key is this folder's prefix path, then the name, then the GetString1
            // string. The returned node is not added to Nodes, so it appears in the children only
            // after the next listing.
            string prefix = GetPrefixPath() + folderName + StringTable.GetString1();
            client.SaveObject(bucketName, prefix, new ChunkMetadata(), new byte[0], wsHelper);
            return new WalrusFolder(AppSettings, bucketName, prefix);
        }
    }

    private DirectoryEntry CreateBucket(string newfolder, BucketLocation bucketLocation, DeleteObjectRequest wsHelper)
    {
        ChunkStore walrus = RequestFactory.CreateClient(AppSettings);
        // Slashes are trimmed from both ends to form the bucket name. Only the three listed
        // locations trigger SetRequestPaymentForBucket; any other value sends no request.
        string folder_name = newfolder.Trim(new char[] { '/' });

        switch (bucketLocation)
        {
            case BucketLocation.EU:
                walrus.SetRequestPaymentForBucket(folder_name, Datacenter.EU);
                break;
            case BucketLocation.US:
                walrus.SetRequestPaymentForBucket(folder_name, Datacenter.US);
                break;
            case BucketLocation.USWest1:
                walrus.SetRequestPaymentForBucket(folder_name, Datacenter.US_WEST_1);
                break;
        }
        return new WalrusFolder(AppSettings, bucketName, null);
    }

    /// <summary>
    /// Retrieves subfolders, uses SearchOption as SearchOption.TopDirectoryOnly, SearchOption.AllDirectories
    /// </summary>
    public override DirectoryEntry[] GetDirectories(string nameMask, SearchOption sopt)
    {
        // Loads the children on first access, under lock(this); a fake node then yields an empty
        // array.
        DirectoryEntry[] mqs = null;
        lock (this)
        {
            if (null == Nodes)
            {
                GetFileSystemInfos(false, null, null);
                if (IsFake)
                {
                    return new DirectoryEntry[0];
                }
            }

            mqs = GetDirectoryList(nameMask, sopt);
        }
        return mqs;
    }

    /// <summary>
    /// Retrieves subfolders
    /// </summary>
    private DirectoryEntry[] GetDirectoryList(string nameMask, SearchOption sopt)
    {
        // Keeps only visible WalrusFolder children whose DisplayName matches the mask through
        // PathUtil.Like; a null or empty mask keeps them all. Nodes must not be null.
        List<WalrusFolder> mqs = new List<WalrusFolder>();
        foreach (string key in Nodes.Keys)
        {
            WalrusFolder mq = Nodes[key] as WalrusFolder;
            if (null == mq)
            {
                continue;
            }
            if (!mq.isVisible)
            {
                continue;
            }

            if (!string.IsNullOrEmpty(nameMask) && !PathUtil.Like(mq.DisplayName, nameMask))
            {
                continue;
            }

            mqs.Add(mq);
        }
        return mqs.ToArray();
    }

    /// <summary>
    /// Retrieves files, uses SearchOption as SearchOption.TopDirectoryOnly, SearchOption.AllDirectories
    /// </summary>
    public override ChunkTarget[] GetFiles(string nameMask, SearchOption sopt)
    {
        // Same lazy loading as GetDirectories, but returns files.
        ChunkTarget[] files = null;

        lock (this)
        {
            if (null == Nodes)
            {
                GetFileSystemInfos(false, null, null);
                if (IsFake)
                {
                    return new ChunkTarget[0];
                }
            }

            files = GetFileList(nameMask, sopt);
        }
        return files;
    }

    /// <summary>
    /// Returns BlobFile children that match the mask. Invisible folder children with a key prefix
    /// are included as pseudo files, built anew on each call from the folder's size and date;
    /// invisible children with a null prefix are left out.
    /// </summary>
    protected virtual ChunkTarget[] GetFileList(string nameMask, SearchOption sopt)
    {
        List<BlobFile> mks = new List<BlobFile>();
        foreach (string key in Nodes.Keys)
        {
            if (Nodes[key] is BlobFile)
            {
                if (string.IsNullOrEmpty(nameMask) || PathUtil.Like(Nodes[key].DisplayName, nameMask))
                {
                    mks.Add((BlobFile)Nodes[key]);
                }
                continue;
            }

            WalrusFolder mq = Nodes[key] as WalrusFolder;

            if (null == mq)
            {
                continue;
            }
            if (mq.isVisible)
            {
                continue;
            }
            if (null == mq.keyPrefix)
            {
                continue;
            }

            BlobFile mkPseudoFile = new BlobFile(AppSettings, this, mq.GetBucketName(), mq.keyPrefix, mq.totalSize, mq.LastModified);

            if (!string.IsNullOrEmpty(nameMask) && !PathUtil.Like(mkPseudoFile.DisplayName, nameMask))
            {
                continue;
            }

            mks.Add(mkPseudoFile);
        }
        return mks.ToArray();
    }

    public override FileSystemEntry[] GetFileSystemInfos(ProgressCallback wsHelper)
    {
        return GetFileSystemInfosCore(null, false, wsHelper);
    }

    /// <summary>
    /// Loads the children under lock(this) if they are not loaded yet, then returns folders
    /// followed by files from the base listing.
    /// </summary>
    private FileSystemEntry[] GetFileSystemInfosCore(string filter, bool external, ProgressCallback wsHelper)
    {
        lock (this)
        {
            if (GetNodeType() != ObjectType.S3Root)
            {
                // The external flag of the owning bucket is overwritten on each call;
                // GetFileSystemInfos passes false.
                GetItemInfo().SetExternal(external);
            }

            if (null == Nodes)
            {
                GetFileSystemInfos(false, filter, wsHelper);
            }
        }

        // A refresh asked for during loading wins: the flags are cleared, an empty forced result
        // goes to the ACL task and an empty array is returned. The flag is read outside the lock.
        if (needsRefresh)
        {
            needsRefresh = false;
            SetRefreshing(false);
            base.SetACLAndPropertiesTask(new ListResult(new FileSystemEntry[0], true));
            return new FileSystemEntry[0];
        }

        DirectoryEntry[] dirs = base.GetDirectories(filter);
        ChunkTarget[] files = base.GetFiles(filter);
        FileSystemEntry[] nodes_arr = new FileSystemEntry[dirs.Length + files.Length];
        dirs.CopyTo(nodes_arr, 0);
        files.CopyTo(nodes_arr, dirs.Length);
        return nodes_arr;
    }

    public override void Delete(DeleteObjectRequest wsHelper)
    {
        // Sends one DeleteObject request: with the prefix as given when it is empty, otherwise for
        // the folder's marker key.
        ChunkStore walrus = RequestFactory.CreateClientWithOptions(AppSettings, GetItemInfo().IsExternal());
        if (string.IsNullOrEmpty(keyPrefix))
        {
            walrus.DeleteObject(bucketName, keyPrefix, null);
        }
        else
        {
            walrus.DeleteObject(bucketName, keyPrefix.TrimEnd(new char[] { '/' }) + StringTable.GetString1(), null);
        }
    }

    public override string ToString()
    {
        return string.Format(StringTable.GetString88(), bucketName, keyPrefix);
    }

    public override void Refresh()
    {
        this.RefreshInside(true);
    }

    /// <summary>
    /// A refresh asked for while one is running is only recorded in needsRefresh; otherwise
    /// DoRefresh runs under lock(this). The check itself is made outside the lock.
    /// </summary>
    private void RefreshInside(bool refreshProp)
    {
        if (IsRefreshing())
        {
            needsRefresh = true;
        }
        else
        {
            lock (this)
            {
                DoRefresh(refreshProp);
            }
        }
    }

    public bool IsRefreshing()
    {
        return _isRefreshing;
    }

    public void SetRefreshing(bool value)
    {
        _isRefreshing = value;
    }

    /// <summary>
    /// Unloads the children, clears the exist cache and existence state, and drops cached ACLs when
    /// reloadProp is true. _bUpdated is false while this runs and true at the end, so IsLoaded
    /// reports true even though Nodes is now null.
    /// </summary>
    protected virtual void DoRefresh(bool reloadProp)
    {
        _bUpdated = false;
        bool reload_nodes = (Nodes == null);

        if (!reload_nodes)
        {
            Nodes.Clear();
            SetChildren(null);
        }

        if (reloadProp)
        {
            AppACL = null;
            _TargetDirACL = null;
        }

        ResetNodesExistDictionary();

        existsChecked = false;
        _isFullyReListed = false;
        _bUpdated = true;
    }

    internal string GetPrefixPath()
    {
        // Formats keyPrefix with a format string from StringTable; used as the base for child
        // keys.
        return string.Format(StringTable.GetString89(), keyPrefix);
    }

    public override void Rename(string strNewName, DeleteObjectRequest wamp)
    {
        // If no parent node is attached, one is built from the parent path of FullName so that the
        // base rename has a parent to work in.
        DirectoryEntry thisnode = base.ParentNode;
        if (thisnode == null)
        {
            thisnode = new WalrusFolder(AppSettings, GetBucketName(), string.Concat(PathUtil.GetParentPath(FullName.TrimEnd(new char[] { '/' })), StringTable.GetString1()));
        }

        base.Rename(thisnode, strNewName, wamp);
        _displayName = strNewName;
        this.BaseName = strNewName;

        // Rebuilds keyPrefix from the parent path and the new name. Example: keyPrefix "a/b/"
        // renamed to "c" trims to "a/b"; if the parent path is "a", the new prefix is "a",
        // GetString1, "c", GetString1. With no parent path it is just the name plus GetString1.
        string ParentNodePath = PathUtil.GetParentPath(keyPrefix.TrimEnd(new char[] { '/' }));
        if (string.IsNullOrEmpty(ParentNodePath))
        {
            keyPrefix = string.Concat(strNewName, StringTable.GetString1());
        }
        else
        {
            keyPrefix = string.Concat(ParentNodePath, StringTable.GetString1(), strNewName, StringTable.GetString1());
        }
    }

    public override string FullName
    {
        get
        {
            // Formats the prefix like GetPrefixPath and also trims surrounding whitespace.
            return string.Format(StringTable.GetString89(), keyPrefix).Trim();
        }
    }

    protected override void InitializeACL()
    {
        // Both branches build the same FolderAcl from bucket and prefix.
        if (string.IsNullOrEmpty(keyPrefix))
        {
            AppACL = new FolderAcl(AppSettings, bucketName, keyPrefix);
        }
        else
        {
            AppACL = new FolderAcl(AppSettings, bucketName, keyPrefix);
        }
    }

    public override bool Exists
    {
        get
        {
            // The cache entry under GetString68 records "already checked", not whether the folder
            // exists. On a miss one metadata request sets existsChecked; errors are ignored and
            // leave it as it was. The finally block records the check either way, so later calls
            // return the stored value without a request until a refresh.
            if (!GetExistParamerterFromDictionary(StringTable.GetString68()))
            {
                ChunkStore s3CheckExists = RequestFactory.CreateClientWithOptions(AppSettings, GetNodeType() != ObjectType.S3Root && GetItemInfo().IsExternal());
                ChunkMetadata h = null;
                try
                {
                    existsChecked = s3CheckExists.GetStorageObjectMetadata(bucketName, keyPrefix, null, out h);
                }
                catch
                {
                }
                finally
                {
                    SetExistParamerterToDictionary(StringTable.GetString68(), true);
                }
            }

            return existsChecked;
        }
    }

    public override bool IsLoaded()
    {
        // Mirrors _bUpdated, which DoRefresh and LoadContent set.
        return _bUpdated;
    }

    public override CloudClientACL GetAclOrDefault()
    {
        // A directory that does not exist on the server is treated as virtual from here on.
        if (GetNodeType() == ObjectType.S3Directory && !Exists)
        {
            SetNodeType(ObjectType.S3VirtualDirectory);
        }
        if (GetNodeType() == ObjectType.S3VirtualDirectory)
        {
            // A virtual directory has no ACL of its own: the cached one is used, or else the walk
            // goes up the parents and clones the first AppACL that is not null.
            if (_TargetDirACL != null)
            {
                return _TargetDirACL;
            }
            WalrusFolder mq = this;
            Exception exFromServer = null;
            while (mq != null)
            {
                try
                {
                    _TargetDirACL = FakeCloudClientACL.Clone(mq.AppACL);
                    //this requeest can fail and return null even 
                    //then the next call will return the ACL from parent

                    if (_TargetDirACL != null)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // A failure is remembered and the walk goes on to the parent. It is rethrown
                    // only when the next ancestor is the root, so a failing bucket ends the search
                    // with the error.
                    exFromServer = ex;
                }

                mq = mq.ParentNode as WalrusFolder;
                if (mq != null && mq.GetNodeType() == ObjectType.S3Root && exFromServer != null)
                {
                    throw exFromServer;
                }
            }

            return _TargetDirACL;
        }

        return base.AppACL;
    }

    public override Dictionary<string, string> GetStatistics(ProgressCallback wamp)
    {
        // Cached in ExtendedInfo after the first complete run, so later calls return the same
        // counts without a request.
        if (ExtendedInfo == null)
        {
            ExtendedInfo = new Dictionary<string, string>();

            ChunkStore client = RequestFactory.CreateClientWithOptions(AppSettings, GetItemInfo().IsExternal());
            string bucketPrefix = keyPrefix;

            // Lists every object under the prefix, including nested ones, rather than only direct
            // children.
            ReadOnlyList<ObjectSummary, string> DirectoryDescendents = client.ListObjects(bucketName, bucketPrefix, null, wamp);

            totalSize = 0;
            fileCount = 0;
            folderCount = 0; //refill these counters again

            // On cancellation ExtendedInfo stays null so the next call tries again; the counters
            // have already been reset to zero by then.
            if (wamp != null && wamp.Cancelled)
            {
                ExtendedInfo = null;
                return ExtendedInfo;
            }

            foreach (ObjectSummary dw in (ReadOnlyList<ObjectSummary>)DirectoryDescendents)
            {
                totalSize += dw.Size;
                // Keys ending in the GetString1 suffix count as folders, all other keys as files.
                if (dw.FullName.EndsWith(StringTable.GetString1()))
                {
                    folderCount++;
                }
                else
                {
                    fileCount++;
                }
            }

            ExtendedInfo.Add(StringTable.GetString90(), Convert.ToString(folderCount));
            ExtendedInfo.Add(StringTable.GetString91(), Convert.ToString(fileCount));
            ExtendedInfo.Add(StringTable.GetString92(), Convert.ToString(totalSize));
        } //if

        return ExtendedInfo;
    } //GetStatistics()

    public override Dictionary<string, string> GetProperties()
    {
        // Built once and cached; the bucket name is always the first entry.
        if (DetailedExtendedInfo == null)
        {
            ChunkStore client = RequestFactory.CreateClientWithOptions(AppSettings, GetItemInfo().IsExternal());
            string bucketPrefix = keyPrefix;

            DetailedExtendedInfo = new Dictionary<string, string>();
            DetailedExtendedInfo.Add(StringTable.GetString28(), bucketName);

            if (Exists)
            {
                ChunkMetadata metadata = client.GetObjectMetadata(bucketName, bucketPrefix, null);
                // Metadata is copied with Add, so a key already in the dictionary, such as the
                // bucket-name key, would throw ArgumentException.
                foreach (string key in metadata.Keys)
                {
                    DetailedExtendedInfo.Add(key, metadata[key]);
                } //foreach

                // Without an ACL the owner and region entries are left out, and this partial
                // dictionary stays cached.
                if (base.AppACL == null)
                {
                    return DetailedExtendedInfo;
                }
                DetailedExtendedInfo.Add(StringTable.GetString26(), OwnerAcl.GetOwnerPrincipal().Name);
                DetailedExtendedInfo.Add(StringTable.GetString27(), OwnerAcl.GetOwnerPrincipal().ID);
                DetailedExtendedInfo.Add(StringTable.GetString93(),
                    string.Format(StringTable.GetString89(), DatacenterMapper.ToRegionName(client.GetBucketLocationContraint(bucketName))));
            } //if
        }
        return DetailedExtendedInfo;
    }

    public void EnableAccess()
    {
        // Allowed only on bucket and external bucket nodes; it sends whether the access mode set
        // through SetPublic is Readonly.
        if (!ObjectTypeChecks.IsOneOf(GetNodeType(), new object[] { ObjectType.S3Bucket, ObjectType.S3ExternalBucket }))
        {
            throw new Exception(Resources.strPropertyIsAvailableOnBucketOnly);
        }

        ChunkStore client = RequestFactory.CreateClientWithOptions(AppSettings, GetItemInfo().IsExternal());
        client.SetBucketRequestPaymentGet(bucketName, AccessMode.Readonly == _accessMode);
    }

    public string GetUrl(UrlType urlType, string fileName, DateTime? expires)
    {
        // Plain URL with no suffix and no shortening.
        return GetUrl(urlType, fileName, expires, false, false);
    }

    public string GetUrl(UrlType urlType, string fileName, DateTime? expires, bool withSuffix, bool shorten)
    {
        if (!(withSuffix || shorten))
        {
            // Without suffix or shortening, virtual directories get a URL with no expiry, while
            // other nodes use the given expiry.
            if (ObjectType.S3VirtualDirectory == GetNodeType())
            {
                return RequestFactory.BuildSignedUrl(AppSettings, bucketName, keyPrefix, fileName, urlType, null);
            }
            return RequestFactory.BuildSignedUrl(AppSettings, bucketName, keyPrefix, fileName, urlType, expires);
        }

        if (withSuffix)
        {
            // The suffix form ignores the expiry and appends the GetString30 string to the URL.
            return RequestFactory.BuildSignedUrl(AppSettings, bucketName, keyPrefix, fileName, urlType, null) + StringTable.GetString30();
        }

        if (shorten)
        {
            // The shortened form signs with the given expiry and sends the URL through
            // ShortUrlHelper using the default system proxy.
            ShortUrlHelper helper = new ShortUrlHelper((WebProxy)WebRequest.DefaultWebProxy);
            string url = RequestFactory.BuildSignedUrl(AppSettings, bucketName, keyPrefix, fileName, urlType, expires);
            url = helper.GetShortUrl(url, ShortUrlHelper.ShortenUrlSite.Bitly);
            if (UrlType.https == urlType && url.StartsWith(StringTable.GetString31()))
            {
                // For https, a shortened URL starting with the GetString31 string gets the
                // GetString32 string inserted at index 4.
                url = url.Insert(4, StringTable.GetString32());
            }
            return url;
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the bucket this node belongs to
    /// </summary>
    public WalrusFolder GetItemInfo()
    {
        // Walks up the parents until it reaches a bucket or external bucket node. With none found,
        // it uses a cached ObjectClient for this bucket name; the result is cast with as, so a
        // node of another type gives null.
        FileSystemEntry node = this;
        while (node != null && node.GetNodeType() != ObjectType.S3Bucket && node.GetNodeType() != ObjectType.S3ExternalBucket)
        {
            node = node.GetParent();
        }

        if (node == null)
        {
            if (_bucketClient == null)
            {
                _bucketClient = new ObjectClient(AppSettings, bucketName);
            }
            node = _bucketClient;
        }

        return node as WalrusFolder;
    }

    public bool IsExternal()
    {
        // Allowed only on bucket nodes; any other node type throws.
        if (!ObjectTypeChecks.IsOneOf(GetNodeType(), new object[] { ObjectType.S3Bucket, ObjectType.S3ExternalBucket }))
        {
            throw new Exception(Resources.strPropertyIsAvailableOnExternalBucketOnly);
        }
        return _isExternal;
    }

    public void SetExternal(bool value)
    {
        if (!ObjectTypeChecks.IsOneOf(GetNodeType(), new object[] { ObjectType.S3Bucket, ObjectType.S3ExternalBucket }))
        {
            throw new Exception(Resources.strPropertyIsAvailableOnExternalBucketOnly);
        }
        _isExternal = value;
    }

    public bool IsPublic()
    {
        if (!ObjectTypeChecks.IsOneOf(GetNodeType(), new object[] { ObjectType.S3Bucket, ObjectType.S3ExternalBucket }))
        {
            throw new Exception(Resources.strPropertyIsAvailableOnBucketOnly);
        }

        // Shared means not yet queried: the first call asks the server and caches Readonly or
        // Unset. External buckets are never queried, so they stay Shared and report false.
        if (AccessMode.Shared == _accessMode && GetNodeType() != ObjectType.S3ExternalBucket)
        {
            ChunkStore client = RequestFactory.CreateClient(AppSettings);
            _accessMode = client.BucketRequestPaymentGet(bucketName) ? AccessMode.Readonly : AccessMode.Unset;
        }

        return _accessMode == AccessMode.Readonly;
    }

    public void SetPublic(bool value)
    {
        if (!ObjectTypeChecks.IsOneOf(GetNodeType(), new object[] { ObjectType.S3Bucket, ObjectType.S3ExternalBucket }))
        {
            throw new Exception(Resources.strPropertyIsAvailableOnBucketOnly);
        }

        // Only changes the local mode; EnableAccess sends it to the server.
        if (value)
        {
            _accessMode = AccessMode.Readonly;
        }
        else
        {
            _accessMode = AccessMode.Unset;
        }
    }

    public override FileSystemEntry[] GetAllDescendants(string filter, ProgressCallback wamp)
    {
        lock (this)
        {
            // Refreshes without dropping the ACLs, then loads all descendants under the same lock;
            // if a refresh is already running, it is only flagged.
            RefreshInside(false);
            GetFileSystemInfos(true, filter, wamp);
        }
        return NodesList;
    }

    public override ChunkTarget CreateFileInfo(string strPath)
    {
        // Builds the file key from this node's FullName and the given path. A file whose parent is
        // an external bucket marks that bucket as external.
        BlobFile mk = new BlobFile(AppSettings, this, bucketName, string.Format(StringTable.GetString0(), FullName, strPath), 0, DateTime.MinValue);
        if (ObjectType.S3ExternalBucket == mk.GetParentFolder().GetNodeType())
        {
            mk.GetParentFolder().SetExternal(true);
        }

        return mk;
    }

    public override DirectoryEntry CreateSubDitectoryInfo(string[] dirNames)
    {
        // A null array and an empty array are both rejected, with different exception types.
        if (dirNames == null)
            throw new ArgumentNullException(StringTable.GetString94());
        if (dirNames.Length == 0)
            throw new ArgumentOutOfRangeException(StringTable.GetString94());

        WalrusFolder mq;
        if (bucketName == null)
        {
            // At the root the first name is the bucket. Example with delimiter '/': ["b"] gives a
            // bucket node for "b", and ["b","x","y"] gives bucket "b" with prefix "x/y/".
            if (dirNames.Length == 1)
                mq = new ObjectClient(AppSettings, dirNames[0]);
            else
            {
                string pref = String.Join(AppSettings.DefaultPathDelimiter.ToString(), dirNames, 1, dirNames.Length - 1);
                mq = new WalrusFolder(AppSettings, dirNames[0], String.Concat(pref, AppSettings.DefaultPathDelimiter));
            }
        }
        else
        {
            // Inside a bucket every name is appended to FullName, joined with the delimiter and
            // ending in one.
            string pref = FullName + String.Join(AppSettings.DefaultPathDelimiter.ToString(), dirNames);
            mq = new WalrusFolder(AppSettings, bucketName, String.Concat(pref, AppSettings.DefaultPathDelimiter));
        }
        return mq;
    }

    public override DirectoryEntry AddChildFolder(string subFolder, bool isDummy)
    {
        // Returns the existing child for the key when present, otherwise a new node; either way
        // its parent is set to this folder.
        WalrusFolder mq = this.GetNode(this.keyPrefix + subFolder + StringTable.GetString1());
        mq.ParentFolder = this;
        return mq;
    }

    private WalrusFolder GetNode(string prefix)
    {
        // Polls every 100 ms while a refresh runs, with no time limit.
        while (IsRefreshing())
        {
            Thread.Sleep(100);
        }

        // A node without a parent drops the last character of the prefix before looking it up.
        if (null == ParentFolder)
        {
            prefix = prefix.Substring(0, prefix.Length - 1);
        }

        if (Nodes != null && Nodes.ContainsKey(prefix))
        {
            return (WalrusFolder)Nodes[prefix];
        }

        // At the root the prefix names a bucket. GetListBuckets is called only to find out whether
        // the account is signed up, and a NotSignedUpException sets that flag on the settings.
        // Other errors are ignored.
        if (null == this.bucketName)
        {
            ObjectClient mq = new ObjectClient(AppSettings, prefix);
            try
            {
                RequestFactory.CreateClient(AppSettings).GetListBuckets();
            }
            catch (NotSignedUpException)
            {
                ((WalrusSettings)AppSettings).NotSignedUp = true;
            }
            catch
            {
            }
            return mq;
        }
        else
        {
            // The new node is not added to Nodes.
            return new WalrusFolder(AppSettings, bucketName, prefix);
        }
    }

    public override DirectoryEntry GetHTEntry(string FullPath, bool fIgnoreChecks)
    {
        // Skips checks for nodes without a parent and for nodes whose Exists is true. Paths
        // containing the GetString95 string fail at once; any other path must pass a PrefixExists
        // request, or an exception with a formatted message is thrown.
        DirectoryEntry newnode = base.GetHTEntry(FullPath, fIgnoreChecks);
        if (!fIgnoreChecks)
        {
            if (newnode.ParentNode == null || newnode.Exists)
            {
                return newnode;
            }
            if (FullPath.Contains(StringTable.GetString95()))
            {
                throw new Exception(String.Format(
                    Resources.strFolderDoesNotExist, FullPath));
            }

            ChunkStore helper = RequestFactory.CreateClientWithOptions(AppSettings, GetNodeType() != ObjectType.S3Root && GetItemInfo().IsExternal());
            if (!helper.PrefixExists(((WalrusFolder)newnode).bucketName, ((WalrusFolder)newnode).keyPrefix))
                throw new Exception(String.Format(
                    Resources.strFolderDoesNotExist, FullPath));
        }
        return newnode;
    }

    public override String BreadCrumb
    {
        get
        {
            // Joins bucket and prefix, trims leading '/' and removes one trailing GetString1
            // suffix; the root gives an empty string.
            string path = (bucketName + StringTable.GetString1() + keyPrefix).TrimStart(new char[] { '/' });
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }
            else if (path.EndsWith(StringTable.GetString1()))
            {
                return path.Substring(0, path.Length - 1);
            }
            return path;
        }
    }

    public string CustomModifyDateHeaderName
    {
        // Always null.
        get { return null; }
    }

    /// <summary>
    /// Overriding from the base to return Walruscloud instance anytime
    /// </summary>
    /// <returns></returns>
    public override FolderBrowserBase GetCloudInstance()
    {
        // Creates a new SharedToMeFolder on each call.
        return new SharedToMeFolder(AppSettings);
    }

    /// <summary>
    /// Compares the names of two listed objects
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private static int compareDW(ObjectSummary x, ObjectSummary y)
    {
        // Orders by name and then by LastModified, oldest first, using culture-sensitive string
        // comparison; LoadContent relies on it to keep the oldest duplicate.
        if (x.FullName == y.FullName)
        {
            return x.LastModified.CompareTo(y.LastModified);
        }
        return x.FullName.CompareTo(y.FullName);
    }
}
