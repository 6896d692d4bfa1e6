using System;

/// <summary>
/// The user agent the program sends with its web requests: name and version.
/// </summary>
public static class AppRegistry
{
    private static string s_userAgent;
    private static Version s_version;

    public static void SetUserAgent(string userAgent)
    {
        s_userAgent = userAgent;
    }

    public static void SetUserAgentVersion(Version version)
    {
        s_version = version;
    }
}
