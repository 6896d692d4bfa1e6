using System;

/// <summary>
/// STAND-IN for the Amazon Cloud Drive sign-in service, which is not rebuilt here: it keeps the
/// handlers that are asked for an interactive token, and asks them when an account needs one.
/// </summary>
public static class AmazonAuthService
{
    private static event EventHandler<AmazonAuthArgs> TokenRequired;

    public static void AddTokenRequired(EventHandler<AmazonAuthArgs> handler)
    {
        TokenRequired += handler;
    }

    /// <summary>
    /// Asks the handlers for a token; the token is in the arguments' Result, null when none gave one.
    /// </summary>
    public static void RequestToken(AmazonAuthArgs args)
    {
        if (TokenRequired != null)
            TokenRequired(null, args);
    }
}

/// <summary>
/// A token request: the OAuth client and scope in, the token out.
/// </summary>
public class AmazonAuthArgs : EventArgs
{
    public string ClientId { get; set; }
    public string ClientSecret { get; set; }
    public string Scope { get; set; }
    public string Result { get; set; }
}
