/*
 * Holds two static string-to-int dictionaries, one for MIME types and one for icon indexes.
 */
using System.Collections.Generic;

internal class MimeLookup
{
    internal static Dictionary<string, int> MimeTypes;
    internal static Dictionary<string, int> IconIndexes;
}
