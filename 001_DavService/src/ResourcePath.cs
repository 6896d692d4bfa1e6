/*
 * Splits a request URI's path into its first segment and the rest, and joins them again with
 * DavConstants.PathSeparator. Parse returns null when the path is empty or the URI cannot be read.
 */
using System;
using DavConstants = ResourceStrings.DavConstants;

public class ResourcePath
{
    private const char Separator = '/';

    private string firstSegment;
    private string remainder;

    public string GetFirstSegment()
    {
        return firstSegment;
    }

    private void SetFirstSegment(string value)
    {
        firstSegment = value;
    }

    public string GetRemainder()
    {
        return remainder;
    }

    private void SetRemainder(string value)
    {
        remainder = value;
    }

    public string GetFullPath()
    {
        // When the remainder is null, concatenation treats it as empty, so "bucket" plus null ends
        // in a trailing separator.
        return this.GetFirstSegment() + DavConstants.PathSeparator + GetRemainder();
    }

    public ResourcePath(string firstSegment, string remainder)
    {
        this.SetFirstSegment(firstSegment);
        SetRemainder(remainder);
    }

    public static ResourcePath Parse(Uri resourceUri)
    {
        ResourcePath path;
        try
        {
            // Includes the query as well, so "/b?x=1" gives a first segment of "b?x=1".
            string absolutePath = resourceUri.GetComponents(UriComponents.PathAndQuery, UriFormat.Unescaped);
            absolutePath = absolutePath.Trim(Separator);
            // Splits at the first separator only: "/bucket/a/b.txt" gives "bucket" and "a/b.txt".
            // A bare "/" trims to an empty string and gives zero parts.
            string[] parts = absolutePath.Split(new char[] { Separator }, 2, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length == 1)
                path = new ResourcePath(parts[0], null);
            else if (parts.Length == 2)
                path = new ResourcePath(parts[0], parts[1]);
            else
                path = null;
        }
        catch (System.Exception)
        {
            // A relative URI makes GetComponents throw, and that case also ends here as null.
            path = null;
        }

        return path;
    }
}
