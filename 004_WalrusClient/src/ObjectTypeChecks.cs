using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

/// <summary>
/// Small helpers of the storage client: reading XML text, encoding paths and query strings,
/// hashing and signing, and copying streams with progress.
/// </summary>
public static class ObjectTypeChecks
{
    /// <summary>
    /// Calls read with the name of each child element of the element the reader is on; read
    /// leaves the reader on the child's end tag (or on the child, when it is empty).
    /// </summary>
    public static void ForEachChild(XmlReader reader, Action<string> read)
    {
        if (reader.IsEmptyElement)
            return;
        int depth = reader.Depth;
        while (reader.Read() && !(reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth))
        {
            if (reader.NodeType == XmlNodeType.Element && reader.Depth == depth + 1)
                read(reader.LocalName);
        }
    }

    /// <summary>
    /// The text of the element the reader is on; the reader is left on its end tag.
    /// </summary>
    public static string ReadElementText(XmlReader reader)
    {
        return reader.ReadString();
    }

    public static bool IsOneOf(object value, object[] candidates)
    {
        return candidates.Any(candidate => Equals(candidate, value));
    }

    public static bool IsAnyOf(object value, object[] candidates)
    {
        return IsOneOf(value, candidates);
    }

    public static Stream ToStream(string text)
    {
        return new MemoryStream(Encoding.UTF8.GetBytes(text));
    }

    public static TextReader CreateStringReader(string text)
    {
        return new StringReader(text);
    }

    /// <summary>
    /// Copies the rest of the source, reporting the bytes copied (and the source length when it
    /// is known) after each block, and feeding the hash when one is given. Returns the byte count.
    /// </summary>
    public static long CopyStream(Stream source, Stream destination, int bufferSize, ProgressCallback progress, HashAlgorithm hash)
    {
        var buffer = new byte[bufferSize];
        long total = source.CanSeek ? source.Length : 0, copied = 0;
        int read;
        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
        {
            destination.Write(buffer, 0, read);
            if (hash != null)
                hash.TransformBlock(buffer, 0, read, null, 0);
            copied += read;
            if (progress != null)
                progress.ReportProgress(ProgressEventArgs.Create(total > 0 ? (int)(copied * 100 / total) : 0, copied, total));
        }
        if (hash != null)
            hash.TransformFinalBlock(buffer, 0, 0);
        return copied;
    }

    /// <summary>
    /// The MD5 of the stream from its position to its end.
    /// </summary>
    public static byte[] ComputeMd5(Stream stream)
    {
        using (var md5 = MD5.Create())
            return md5.ComputeHash(stream);
    }

    public static string ToHex(byte[] bytes)
    {
        return string.Concat(bytes.Select(b => b.ToString("x2")));
    }

    /// <summary>
    /// Whether the host name resolves.
    /// </summary>
    public static bool HostExists(string host)
    {
        try
        {
            return Dns.GetHostAddresses(host).Length > 0;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// The character as an XML character reference, so it survives XML parsing unchanged.
    /// </summary>
    public static string EncodeChar(char c)
    {
        return "&#" + (int)c + ";";
    }

    public static string ToCharEntity(char c)
    {
        return EncodeChar(c);
    }

    /// <summary>
    /// URL-encodes each segment of a key, keeping the '/' between segments.
    /// </summary>
    public static string EncodePath(string path)
    {
        return string.Join("/", (path ?? string.Empty).Split('/').Select(segment => Uri.EscapeDataString(segment)));
    }

    public static string UrlEncode(string value)
    {
        return Uri.EscapeDataString(value ?? string.Empty);
    }

    public static string ToBase64(byte[] bytes)
    {
        return Convert.ToBase64String(bytes);
    }

    public static byte[] HmacSha1(Encoding encoding, string key, string data)
    {
        using (var hmac = new HMACSHA1(encoding.GetBytes(key)))
            return hmac.ComputeHash(encoding.GetBytes(data));
    }

    public static string Join<T>(string separator, IEnumerable<T> items)
    {
        return string.Join(separator, items);
    }

    /// <summary>
    /// The parameters as a query string; a parameter without a value is written by name only.
    /// </summary>
    public static string ToQueryString(ChunkMetadata parameters)
    {
        return string.Join("&", parameters.Select(p => p.Value == null ? p.Key : p.Key + "=" + UrlEncode(p.Value)));
    }

    public static List<T> Sort<T>(IEnumerable<T> items, Comparison<T> comparison)
    {
        var list = new List<T>(items);
        list.Sort(comparison);
        return list;
    }

    public static string FormatIsoDate(DateTime date)
    {
        return date.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Moves count bytes at from to the offset to; the stream then ends, and stands, after them.
    /// </summary>
    public static void MoveRange(Stream stream, long from, long to, long count)
    {
        var buffer = new byte[count];
        stream.Position = from;
        int read = 0;
        while (read < count)
            read += stream.Read(buffer, read, (int)count - read);
        stream.Position = to;
        stream.Write(buffer, 0, (int)count);
        stream.SetLength(to + count);
    }
}
