using System;
using System.Collections.Generic;

/// <summary>
/// Name/value pairs of a request or an object: headers, metadata or query parameters. Names are
/// matched without regard to case, as HTTP header names are.
/// </summary>
public class ChunkMetadata : Dictionary<string, string>
{
    public ChunkMetadata()
        : base(StringComparer.OrdinalIgnoreCase)
    {
    }

    public ChunkMetadata(IDictionary<string, string> source)
        : base(source, StringComparer.OrdinalIgnoreCase)
    {
    }

    public List<T> ConvertAll<T>(Converter<KeyValuePair<string, string>, T> converter)
    {
        var result = new List<T>();
        foreach (KeyValuePair<string, string> pair in this)
            result.Add(converter(pair));
        return result;
    }
}
