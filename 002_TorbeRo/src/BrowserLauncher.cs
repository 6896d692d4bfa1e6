using System;
using System.Diagnostics;

/// <summary>
/// Opens web pages in the user's browser.
/// </summary>
public static class BrowserLauncher
{
    /// <summary>
    /// Windows opens a URL through the shell; elsewhere xdg-open hands it to the desktop's browser.
    /// </summary>
    public static void Open(string url)
    {
        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        {
            Process.Start(url);
        }
        else
        {
            Process.Start("xdg-open", url);
        }
    }

    /// <summary>
    /// The values on one line, separated by spaces, as a command line is written in the log.
    /// </summary>
    public static string ToDataString(string[] values)
    {
        return string.Join(" ", values);
    }
}
