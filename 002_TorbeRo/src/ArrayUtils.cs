using System;
using System.Linq;

public static partial class ArrayUtils
{
    /// <summary>
    /// True when the value equals one of the values.
    /// </summary>
    public static bool Contains(object value, object[] values)
    {
        return values.Contains(value);
    }

    /// <summary>
    /// Names compared as the explorer sorts them: ignoring case, with nulls first.
    /// </summary>
    public static int CompareStrings(string x, string y)
    {
        return string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);
    }

    /// <summary>
    /// A byte count in the largest unit that leaves a whole part, e.g. 1536 with 3 digits and 1
    /// decimal gives "1.5 KB"; the digits bound the whole part before moving up a unit.
    /// </summary>
    public static string FormatBytesToString(long bytes, int digits, int decimals)
    {
        string[] units = { "B", "KB", "MB", "GB", "TB", "PB" };
        double value = bytes;
        int unit = 0;
        while (unit < units.Length - 1 && value >= Math.Pow(10, digits))
        {
            value /= 1024;
            unit++;
        }
        return unit == 0 ? bytes + " " + units[0] : Math.Round(value, decimals) + " " + units[unit];
    }

    /// <summary>
    /// A date as policy conditions write it: UTC, ISO 8601, e.g. "2024-05-01T12:00:00Z".
    /// </summary>
    public static string FormatDate(DateTime date)
    {
        return date.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture);
    }
}
