using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Small helpers shared by the explorer's classes.
/// </summary>
public static partial class ArrayUtils
{
    /// <summary>
    /// A check value for a password: the salt, a colon, then the Base64 SHA-256 of salt, colon and
    /// password. The same salt and password always give the same value.
    /// </summary>
    public static string CalculateHashCode(string salt, string password)
    {
        using (SHA256 sha = SHA256.Create())
        {
            byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(salt + ":" + password));
            return salt + ":" + Convert.ToBase64String(hash);
        }
    }

    private static readonly string[] s_secretNames = { "password", "secret", "key", "token", "credential" };

    /// <summary>
    /// The XML text with the values of the elements and attributes whose names hold a secret's
    /// word (password, secret, key, token, credential; or the words given) replaced by asterisks.
    /// </summary>
    public static string Mask(string xml, string[] secretNames)
    {
        string words = string.Join("|", secretNames ?? s_secretNames);
        string masked = System.Text.RegularExpressions.Regex.Replace(xml, @"<(?<name>[\w:.-]*(" + words + @")[\w:.-]*)(?<attributes>[^>]*)>[^<]*</\k<name>>",
            m => "<" + m.Groups["name"].Value + m.Groups["attributes"].Value + ">*****</" + m.Groups["name"].Value + ">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        return System.Text.RegularExpressions.Regex.Replace(masked, @"(?<name>[\w:.-]*(" + words + @")[\w:.-]*)=""[^""]*""",
            m => m.Groups["name"].Value + "=\"*****\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
    }
}
