using System;
using TorbeRo.Client.MIVEVO;

/// <summary>
/// STAND-IN for the client of the vendor's stored-settings ("MIVEVO") account service, which is
/// not rebuilt here. It keeps the sign-in flow of its callers running: it asks its subscribers for
/// credentials and refuses every sign-in, since no such service can be reached.
/// </summary>
public class AccountService
{
    private static AccountService s_instance;

    private event EventHandler<MivevoSignInArgs> AuthenticationNeeded;

    public static AccountService GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new AccountService();
        }
        return s_instance;
    }

    /// <summary>
    /// The e-mail of the signed-in account; null while signed out.
    /// </summary>
    private string m_signedInEmail;

    public void AddAuthenticationNeeded(EventHandler<MivevoSignInArgs> handler)
    {
        AuthenticationNeeded += handler;
    }

    public void SignIn(string email, string password)
    {
        throw new MIVEVOAuthenticationFailedException("Stored-settings service stand-in: sign-in refused for " + email);
    }

    public void SignOut()
    {
        m_signedInEmail = null;
    }

    /// <summary>
    /// Signs in through the AuthenticationNeeded subscribers first when signed out.
    /// </summary>
    public void Sync()
    {
        if (m_signedInEmail == null)
        {
            var args = new MivevoSignInArgs();
            EventHandler<MivevoSignInArgs> handler = AuthenticationNeeded;
            if (handler != null)
            {
                handler(this, args);
            }
            if (args.CancelLogin || m_signedInEmail == null)
            {
                throw new MIVEVOAuthenticationFailedException("Stored-settings service stand-in: not signed in");
            }
        }
    }
}
