using System.Security.Cryptography;

/// <summary>
/// Passwords for new IAM users' console sign-in.
/// </summary>
// ReSharper disable once CheckNamespace
public static class PasswordGenerator
{
    private const string Lower = "abcdefghijkmnopqrstuvwxyz";
    private const string Upper = "ABCDEFGHJKLMNPQRSTUVWXYZ";
    private const string Digits = "23456789";
    private const string Symbols = "!@#$%^&*()-_=+";

    /// <summary>
    /// Twelve random characters with at least one lower case letter, upper case letter, digit
    /// and symbol, as IAM password policies ask.
    /// </summary>
    public static string Generate()
    {
        string[] sets = { Lower, Upper, Digits, Symbols, Lower + Upper + Digits + Symbols };
        var password = new char[12];
        var random = new byte[password.Length];
        using (var rng = RandomNumberGenerator.Create())
            rng.GetBytes(random);
        for (int i = 0; i < password.Length; i++)
        {
            string set = sets[i < 4 ? i : 4];
            password[i] = set[random[i] % set.Length];
        }
        return new string(password);
    }
}
