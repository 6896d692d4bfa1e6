/*
 * Turns a bucket-listing XML response into a read-only ListBucketResult. Parse reads scalar fields
 * from child elements, passes each object entry to ObjectSummary.Read and each common-prefix block
 * to ReadCommonPrefixes. It builds the result when the listing's end tag appears or when the
 * reader runs out. The constructor wraps both collections in ReadOnlyList, and callers read every
 * value through getters.
 */
using System.Collections.Generic;
using System.Xml;
using TorbeRo.Base.Collections;
using Resources2;

internal class ListBucketResult
{
    private readonly string bucketName;
    private readonly string prefix;
    private readonly string marker;
    private readonly int maxKeys;
    private readonly bool isTruncated;
    private readonly string delimiter;
    private readonly ReadOnlyList<ObjectSummary> contents;
    private readonly ReadOnlyList<string> commonPrefixes;

    public ListBucketResult(string bucketName, string prefix, string marker, int maxKeys, bool isTruncated, string delimiter, IEnumerable<ObjectSummary> contents, IEnumerable<string> commonPrefixes)
    {
        this.bucketName = bucketName;
        this.prefix = prefix;
        this.marker = marker;
        this.maxKeys = maxKeys;
        this.isTruncated = isTruncated;
        this.delimiter = delimiter;
        this.contents = new ReadOnlyList<ObjectSummary>(contents);
        this.commonPrefixes = new ReadOnlyList<string>(commonPrefixes);
    }

    public string BucketName()
    {
        return bucketName;
    }

    public string Prefix()
    {
        return prefix;
    }

    public string Marker
    {
        get { return marker; }
    }

    public int MaxKeys()
    {
        return maxKeys;
    }

    public bool IsTruncated
    {
        get { return isTruncated; }
    }

    public string Delimiter()
    {
        return delimiter;
    }

    public ReadOnlyList<ObjectSummary> Contents
    {
        get { return contents; }
    }

    public ReadOnlyList<string> CommonPrefixes
    {
        get { return commonPrefixes; }
    }

    public static ListBucketResult Parse(XmlReader reader)
    {
        string bucketName = null;
        string prefix = null;
        string marker = null;
        // MaxKeys() returns int.MinValue when the response has no such element.
        int maxKeys = int.MinValue;
        bool isTruncated = false;
        string delimiter = null;
        List<ObjectSummary> contents = new List<ObjectSummary>();
        List<string> commonPrefixes = new List<string>();

        while (reader.Read())
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name == StringTable.GetString11())
                {
                    bucketName = ObjectTypeChecks.ReadElementText(reader);
                }
                else if (reader.Name == StringTable.GetString12())
                {
                    prefix = ObjectTypeChecks.ReadElementText(reader);
                }
                else if (reader.Name == StringTable.GetString143())
                {
                    marker = ObjectTypeChecks.ReadElementText(reader);
                }
                else if (reader.Name == StringTable.GetString17())
                {
                    // int.Parse, and bool.Parse below, throw FormatException on text that is not a
                    // number or true/false (bool.Parse ignores case), and that exception
                    // propagates out of Parse.
                    maxKeys = int.Parse(ObjectTypeChecks.ReadElementText(reader));
                }
                else if (reader.Name == StringTable.GetString18())
                {
                    isTruncated = bool.Parse(ObjectTypeChecks.ReadElementText(reader));
                }
                else if (reader.Name == StringTable.GetString19())
                {
                    delimiter = ObjectTypeChecks.ReadElementText(reader);
                }
                else if (reader.Name == StringTable.GetString144())
                {
                    // Each object entry is appended in document order, so Contents keeps the order
                    // of the response.
                    contents.Add(ObjectSummary.Read(reader));
                }
                else if (reader.Name == StringTable.GetString22())
                {
                    // AddRange enumerates the lazy iterator at once, so the common-prefix block is
                    // fully consumed here before the outer loop reads on; deferring it would make
                    // two loops advance one reader. Several blocks are concatenated.
                    commonPrefixes.AddRange(ReadCommonPrefixes(reader));
                }
            }

            if (reader.NodeType == XmlNodeType.EndElement && reader.Name == StringTable.GetString145())
            {
                return new ListBucketResult(bucketName, prefix, marker, maxKeys, isTruncated, delimiter, contents, commonPrefixes);
            }
        }

        // Unlike CopyObjectResult.Parse, a reader that ends without the closing tag still yields a
        // result built from whatever was read.
        return new ListBucketResult(bucketName, prefix, marker, maxKeys, isTruncated, delimiter, contents, commonPrefixes);
    }

    /// <summary>
    /// Iterator over one common-prefix block that yields the text of each child element named by
    /// GetString12 and stops at the block's end tag. Because it reads those elements itself, the
    /// outer Parse never sees them, so they do not overwrite the top-level prefix.
    /// </summary>
    private static IEnumerable<string> ReadCommonPrefixes(XmlReader reader)
    {
        while (reader.Read())
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if(reader.Name == StringTable.GetString12())
                    yield return ObjectTypeChecks.ReadElementText(reader);
            }

            if (reader.NodeType == XmlNodeType.EndElement && reader.Name == StringTable.GetString22())
            {
                yield break;
            }
        }
    }
}
