using System.Collections.Generic;
using Resources2;
using TorbeRo.Base.Collections;
using TorbeRo.Base.Exceptions;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;

/// <summary>
/// Lists a node's children from the service: the account's buckets (and the buckets shared with
/// it) at the root; in a bucket or folder its objects, page by page through LoadContent (one
/// level, folders from the common prefixes) or LoadContentFast (recursive, folders from the keys).
/// </summary>
public partial class WalrusFolder
{
    protected void GetFileSystemInfos(bool recursive, string filter, ProgressCallback progress)
    {
        SetChildren(new Dictionary<string, FileSystemEntry>());
        SetRefreshing(true);
        try
        {
            if (bucketName == null)
            {
                ListBuckets();
                return;
            }
            Fn<ReadOnlyList<string>, List<ObjectSummary>, ListOptions, bool, bool> load = LoadContent;
            if (recursive)
                load = LoadContentFast;
            ChunkStore client = RequestFactory.CreateClientWithOptions(AppSettings, GetItemInfo().IsExternal());
            client.ListObjects(bucketName, keyPrefix, recursive ? null : StringTable.GetString1(), load, new ListOptions(filter, SearchType.Prefix), progress);
        }
        catch (Status404Exception)
        {
            IsFake = true;
        }
        finally
        {
            SetRefreshing(false);
        }
    }

    private void ListBuckets()
    {
        var nodes = new List<FileSystemEntry>();
        foreach (ObjectEntry bucket in RequestFactory.CreateClient(AppSettings).GetListBuckets())
            nodes.Add(AddBucket(bucket.Name, false));
        var walrusSettings = AppSettings as WalrusSettings;
        if (walrusSettings != null)
        {
            foreach (string shared in walrusSettings.SharedToMe)
            {
                if (!Nodes.ContainsKey(shared))
                    nodes.Add(AddBucket(shared, true));
            }
        }
        SetACLAndPropertiesTask(new ListResult(nodes.ToArray(), true));
    }

    private ObjectClient AddBucket(string name, bool shared)
    {
        var bucket = new ObjectClient(AppSettings, name);
        if (shared)
        {
            bucket.SetNodeType(ObjectType.S3ExternalBucket);
            bucket.SetExternal(true);
        }
        bucket.ParentFolder = this;
        Nodes[name] = bucket;
        return bucket;
    }
}
