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
}
