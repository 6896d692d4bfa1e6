using System;
using TorbeRo.WalrusClient.Properties;

/// <summary>
/// The HTTP verbs a storage request is sent with.
/// </summary>
public static class HttpMethods
{
    public const string Get = "GET";
    public const string Put = "PUT";
    public const string Delete = "DELETE";
    public const string Head = "HEAD";

    /// <summary>
    /// Throws when the method is none of the verbs above.
    /// </summary>
    public static void EnsureValid(string method)
    {
        if (method != Get && method != Put && method != Delete && method != Head)
            throw new ArgumentException(string.Format(Resources.strFormatInvalidMethod, method), "method");
    }
}
