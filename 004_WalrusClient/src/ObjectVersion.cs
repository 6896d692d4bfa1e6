/*
 * Builds an ObjectVersion from an ObjectEntry read from XML, and tests a reader for a marker
 * element.
 */
using System;
using System.Xml;
using Resources2;

public class ObjectVersion: ObjectEntry
{
    public ObjectVersion(string key, DateTime lastModified) : base(key, lastModified)
    {
    }

    public static ObjectVersion Parse(XmlReader reader)
    {
        ObjectEntry entry = ObjectEntry.Read(reader);
        return new ObjectVersion(entry.Name, entry.GetCreationDate());
    }

    /// <summary>
    /// Moves the caller's reader to the first element named by GetString101 and compares its text
    /// case-sensitively with GetString102. If no such element appears, it returns false with the
    /// reader used up.
    /// </summary>
    public static bool MatchesElement(XmlReader reader)
    {
        bool result = false;
        while (reader.Read())
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name == StringTable.GetString101())
                {
                    result = ObjectTypeChecks.ReadElementText(reader).Equals(StringTable.GetString102(), StringComparison.InvariantCulture);
                    break;
                }
            }
        }

        return result;
    }
}
