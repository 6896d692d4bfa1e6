using System;
using System.Globalization;
using System.Xml;
using TorbeRo.Base.Data;

/// <summary>
/// One object of a bucket listing: key, size, last change and owner.
/// </summary>
public class ObjectSummary
{
    public string Key { get; protected set; }

    public long Size { get; protected set; }

    public DateTime LastModified { get; protected set; }

    public ACLPrincipal Owner { get; protected set; }

    public string FullName
    {
        get { return Key; }
    }

    /// <summary>
    /// Reads the listing entry (an S3 Contents element) the reader is on.
    /// </summary>
    public static ObjectSummary Read(XmlReader reader)
    {
        var summary = new ObjectSummary();
        ObjectTypeChecks.ForEachChild(reader, name => summary.ReadField(reader, name));
        return summary;
    }

    protected virtual void ReadField(XmlReader reader, string name)
    {
        switch (name)
        {
            case "Key": Key = ObjectTypeChecks.ReadElementText(reader); break;
            case "Size": Size = long.Parse(ObjectTypeChecks.ReadElementText(reader), CultureInfo.InvariantCulture); break;
            case "LastModified": LastModified = XmlConvert.ToDateTime(ObjectTypeChecks.ReadElementText(reader), XmlDateTimeSerializationMode.Local); break;
            case "Owner": Owner = ACLPrincipal.Parse(reader, name); break;
        }
    }
}

/// <summary>
/// One entry of a version listing: an object version, or a delete marker (not an object), with
/// its ETag (the MD5 of a plain upload) and whether its storage class archives it.
/// </summary>
public class RemoteFileItem : ObjectSummary
{
    private string m_etag;
    private bool m_isObject;

    public bool StorageType { get; private set; }

    public string VersionId { get; private set; }

    public string GetMd5()
    {
        return m_etag == null ? null : m_etag.Trim('"');
    }

    public bool IsObject()
    {
        return m_isObject;
    }

    /// <summary>
    /// Reads the entry (an S3 Version or DeleteMarker element) the reader is on.
    /// </summary>
    public static RemoteFileItem Parse(XmlReader reader)
    {
        var item = new RemoteFileItem { m_isObject = reader.LocalName == "Version" };
        ObjectTypeChecks.ForEachChild(reader, name => item.ReadField(reader, name));
        return item;
    }

    protected override void ReadField(XmlReader reader, string name)
    {
        if (name == "ETag")
            m_etag = ObjectTypeChecks.ReadElementText(reader);
        else if (name == "VersionId")
            VersionId = ObjectTypeChecks.ReadElementText(reader);
        else if (name == "StorageClass")
            StorageType = ObjectTypeChecks.ReadElementText(reader) == "GLACIER";
        else
            base.ReadField(reader, name);
    }
}

/// <summary>
/// A named entry with a date: a bucket of the bucket list (name and creation date).
/// </summary>
public class ObjectEntry
{
    private readonly string m_name;
    private readonly DateTime m_date;

    public ObjectEntry(string name, DateTime date)
    {
        m_name = name;
        m_date = date;
    }

    public string Name
    {
        get { return m_name; }
    }

    public DateTime GetCreationDate()
    {
        return m_date;
    }

    /// <summary>
    /// Reads the entry (an S3 Bucket element: Name and CreationDate) the reader is on.
    /// </summary>
    public static ObjectEntry Read(XmlReader reader)
    {
        string name = null;
        DateTime date = DateTime.MinValue;
        ObjectTypeChecks.ForEachChild(reader, field =>
        {
            if (field == "Name")
                name = ObjectTypeChecks.ReadElementText(reader);
            else if (field == "CreationDate")
                date = XmlConvert.ToDateTime(ObjectTypeChecks.ReadElementText(reader), XmlDateTimeSerializationMode.Local);
        });
        return new ObjectEntry(name, date);
    }
}
