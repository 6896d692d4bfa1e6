/*
 * Builds a read-only record of a copy-object response by walking an XmlReader. Parse gathers
 * element text into locals and returns when one of two root element names closes; the start tags
 * of those same two names set IsLatest. If the reader runs out first, Parse throws.
 */
using System.Xml;
using TorbeRo.Base.Exceptions;
using TorbeRo.WalrusClient.Properties;
using Resources2;

internal class CopyObjectResult
{
    public readonly bool IsLatest;
    public readonly string ETag;
    public readonly string LastModified;
    public readonly string OwnerId;
    public readonly string OwnerName;
    public readonly string SourceKey;
    public readonly string RequestId;

    internal CopyObjectResult(bool isLatest, string eTag, string lastModified, string ownerId, string ownerName, string sourceKey, string requestId)
    {
        IsLatest = isLatest;
        ETag = eTag;
        LastModified = lastModified;
        OwnerId = ownerId;
        OwnerName = ownerName;
        SourceKey = sourceKey;
        RequestId = requestId;
    }

    /// <summary>
    /// Each known element overwrites its local, so a repeated element keeps its last text and a
    /// missing one stays null. Example: a root named by GetString103 holding the eTag and sourceKey
    /// elements gives IsLatest false, sets those two fields and leaves the other four null.
    /// </summary>
    public static CopyObjectResult Parse(XmlReader reader)
    {
        // IsLatest stays true unless a GetString103 start tag is seen; if both root tags appear,
        // the later one wins.
        bool isLatest = true;
        string eTag = null;
        string lastModified = null;
        string ownerId = null;
        string ownerName = null;
        string sourceKey = null;
        string requestId = null;

        while (reader.Read())
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name == StringTable.GetString103())
                {
                    isLatest = false;
                }
                else if (reader.Name == StringTable.GetString104())
                {
                    isLatest = true;
                }
                else if (reader.Name == StringTable.GetString105())
                {
                    eTag = ObjectTypeChecks.ReadElementText(reader);
                }
                else if (reader.Name == StringTable.GetString106())
                {
                    lastModified = ObjectTypeChecks.ReadElementText(reader);
                }
                else if (reader.Name == StringTable.GetString107())
                {
                    ownerId = ObjectTypeChecks.ReadElementText(reader);
                }
                else if (reader.Name == StringTable.GetString108())
                {
                    ownerName = ObjectTypeChecks.ReadElementText(reader);
                }
                else if (reader.Name == StringTable.GetString109())
                {
                    sourceKey = ObjectTypeChecks.ReadElementText(reader);
                }
                else if (reader.Name == StringTable.GetString110())
                {
                    requestId = ObjectTypeChecks.ReadElementText(reader);
                }
            }

            // Only the close of either root name ends parsing; closing any child element keeps the
            // loop going.
            if (reader.NodeType == XmlNodeType.EndElement && ObjectTypeChecks.IsOneOf(reader.Name, new object[] { StringTable.GetString103(), StringTable.GetString104() }))
            {
                return new CopyObjectResult(isLatest, eTag, lastModified, ownerId, ownerName, sourceKey, requestId);
            }
        }

        // Reached when the reader ends before either root closes, so a truncated or differently
        // rooted response fails here rather than returning partial data.
        throw ClientLibException.Create(Resources.strFailedParseCopyObjectResult);
    }
}
