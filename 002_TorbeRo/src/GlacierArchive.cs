using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using TorbeRo.Client.IO;
using TorbeRo.Explorer.Console.Properties;

/// <summary>
/// An archive of a vault, named by the description it was stored with. Reading it takes a
/// retrieval job: the first read starts one, and reads after the job has finished get the archive.
/// </summary>
// ReSharper disable once CheckNamespace
public class GlacierArchive : FileItem2
{
    private readonly GlacierProvider m_account;
    private readonly BucketItem m_vault;
    private string m_archiveId;

    public GlacierArchive(GlacierProvider account, BucketItem vault, string archiveId, string description)
    {
        m_account = account;
        m_vault = vault;
        m_archiveId = archiveId;
        Initialize(account.GetSettings());
        ParentItem = vault;
        Name = description;
        Path = vault.Path + "/" + archiveId;
        ItemType = ObjectType.File;
    }

    public string ArchiveId()
    {
        return m_archiveId;
    }

    /// <summary>
    /// The description the archive was stored with.
    /// </summary>
    public string Description(string defaultValue)
    {
        return string.IsNullOrEmpty(Name) ? defaultValue : Name;
    }

    public override bool Exists
    {
        get { return m_archiveId != null; }
    }

    public override Stream GetFileStream(SyncContext sync)
    {
        string jobs = "vaults/" + m_vault.Path + "/jobs";
        var retrievals = ((object[])m_account.Json("GET", jobs, null)["JobList"]).Cast<Dictionary<string, object>>()
            .Where(j => (string)j["Action"] == "ArchiveRetrieval" && (string)j["ArchiveId"] == m_archiveId).ToList();
        Dictionary<string, object> done = retrievals.FirstOrDefault(j => (string)j["StatusCode"] == "Succeeded");
        if (done != null)
            return m_account.Send("GET", jobs + "/" + done["JobId"] + "/output", null, null).GetResponseStream();
        if (retrievals.Count == 0)
            m_account.Json("POST", jobs, new Dictionary<string, object> { { "Type", "archive-retrieval" }, { "ArchiveId", m_archiveId }, { "Tier", "Expedited" } });
        throw new InvalidOperationException(Resources.strArchiveRetrievalStarted);
    }

    public override void PutFileStream(Stream stream, long length, DateTime modifyDate, DeleteResourceOptions eventSync)
    {
        byte[] data = GlacierProvider.ReadAll(stream);
        var headers = new Dictionary<string, string> { { "x-amz-archive-description", Name }, { "x-amz-sha256-tree-hash", GlacierProvider.TreeHash(data) } };
        using (HttpWebResponse response = m_account.Send("POST", "vaults/" + m_vault.Path + "/archives", headers, data))
            m_archiveId = response.Headers["x-amz-archive-id"];
        Path = m_vault.Path + "/" + m_archiveId;
        Size = data.Length;
    }

    public override void Delete(DeleteResourceOptions eventSync)
    {
        m_account.Send("DELETE", "vaults/" + m_vault.Path + "/archives/" + m_archiveId, null, null).Close();
    }
}
