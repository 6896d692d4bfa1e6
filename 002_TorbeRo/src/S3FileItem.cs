using System;
using System.IO;
using Amazon.S3;
using Amazon.S3.Model;
using TorbeRo.Client.IO;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.UploadRules;

/// <summary>
/// An object of an S3 bucket.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class S3FileItem : CountedItem, HeaderSource
{
    private readonly CloudSession m_session;
    private readonly string m_key;

    public S3FileItem(CloudSession session, Bucket parent, string bucketName, string key)
    {
        m_session = session;
        m_key = key;
        Initialize(session.GetSettings());
        ParentItem = parent;
        BucketName = bucketName;
        ItemType = ObjectType.File;
        Name = key.Substring(key.LastIndexOf('/') + 1);
        Path = bucketName + "/" + key;
    }

    public string BucketName { get; private set; }

    public CloudSession GetConnection()
    {
        return m_session;
    }

    public static S3StorageClass StorageClassOf(TorbeRo.S3Client.Data.StorageClassType type)
    {
        return type == TorbeRo.S3Client.Data.StorageClassType.ReducedRedundancy ? S3StorageClass.ReducedRedundancy
            : type == TorbeRo.S3Client.Data.StorageClassType.StandardIA ? S3StorageClass.StandardInfrequentAccess : S3StorageClass.Standard;
    }

    public override string Key
    {
        get { return m_key; }
    }

    public override bool Exists
    {
        get
        {
            try
            {
                GetObjectMetadataResponse metadata = m_session.Client.GetObjectMetadata(BucketName, m_key);
                Size = metadata.ContentLength;
                TimeStamp = metadata.LastModified.ToUniversalTime();
                return true;
            }
            catch (AmazonS3Exception ex)
            {
                if (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
                    return false;
                throw;
            }
        }
    }

    public override Stream GetFileStream(SyncContext sync)
    {
        return m_session.Client.GetObject(new GetObjectRequest { BucketName = BucketName, Key = m_key, VersionId = VersionId }).ResponseStream;
    }

    public override void PutFileStream(Stream stream, long length, DateTime modifyDate, DeleteResourceOptions eventSync)
    {
        var request = new PutObjectRequest { BucketName = BucketName, Key = m_key, InputStream = stream, AutoCloseStream = false };
        request.Headers.ContentLength = length;
        // A new object takes the storage class the account keeps for its bucket.
        TorbeRo.Client.Options.S3ContainerSettings bucket = GetStorage().GetContainerSettings(BucketName);
        if (bucket != null)
            request.StorageClass = StorageClassOf(bucket.StorageClass);
        // The account's upload rules that take this file and bucket change the request first.
        foreach (BaseRules rule in OptionsFactory.Factory.UploadRules.GetRules(m_session.GetSettings()))
        {
            if (rule.Matches(BucketName, Name))
                rule.Apply(request);
        }
        try
        {
            m_session.Client.PutObject(request);
        }
        finally
        {
            if (request.InputStream != stream)
                request.InputStream.Dispose();
        }
        Size = request.Headers.ContentLength;
    }

    /// <summary>
    /// A version is deleted for good; the object itself gets a delete marker where the bucket
    /// keeps versions.
    /// </summary>
    public override void Delete(DeleteResourceOptions eventSync)
    {
        m_session.Client.DeleteObject(new Amazon.S3.Model.DeleteObjectRequest { BucketName = BucketName, Key = m_key, VersionId = VersionId });
    }

    public override TorbeRo.Client.Security.CloudClientACL GetACL()
    {
        return new TorbeRo.Client.Security.S3AccessList(m_session, BucketName, m_key);
    }

    public override void Rename(string newName, DeleteResourceOptions eventSync)
    {
        string newKey = m_key.Substring(0, m_key.Length - Name.Length) + newName;
        m_session.Client.CopyObject(BucketName, m_key, BucketName, newKey);
        m_session.Client.DeleteObject(BucketName, m_key);
    }
}
