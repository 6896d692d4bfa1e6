using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using TorbeRo.Base;
using TorbeRo.Base.WebService;
using TorbeRo.Client.MIVEVO;

/// <summary>
/// Client of the stored-settings ("MIVEVO") account service, at the address in the
/// StoredSettingsServiceUrl setting (stand-in: stubs/settings_account_server.py). It signs in with
/// e-mail and password, keeps the session the service hands out, and asks its subscribers for
/// credentials when a sync finds it signed out.
/// </summary>
public class AccountService
{
    private static AccountService s_instance;

    private event EventHandler<MivevoSignInArgs> AuthenticationNeeded;

    private readonly string m_serviceUrl = ConfigurationManager.AppSettings["StoredSettingsServiceUrl"];

    public static AccountService GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new AccountService();
        }
        return s_instance;
    }

    /// <summary>
    /// The session the service gave at sign-in; null while signed out.
    /// </summary>
    private string m_session;

    public void AddAuthenticationNeeded(EventHandler<MivevoSignInArgs> handler)
    {
        AuthenticationNeeded += handler;
    }

    /// <summary>
    /// Throws MIVEVOAuthenticationFailedException when the service refuses the e-mail or password.
    /// </summary>
    public void SignIn(string email, string password)
    {
        m_session = Send("POST", "signin", "email=" + Uri.EscapeDataString(email) + "&password=" + Uri.EscapeDataString(password));
    }

    /// <summary>
    /// Registers an account for the e-mail address; the service mails its password there.
    /// </summary>
    public void Register(string email)
    {
        Send("POST", "register", "email=" + Uri.EscapeDataString(email));
    }

    /// <summary>
    /// Has the service mail a new password to the account's address.
    /// </summary>
    public void ForgotPassword(string email)
    {
        Send("POST", "forgot", "email=" + Uri.EscapeDataString(email));
    }

    public void SignOut()
    {
        string session = m_session;
        m_session = null;
        if (session != null)
        {
            Send("POST", "signout", "", session);
        }
    }

    /// <summary>
    /// Signs in through the AuthenticationNeeded subscribers first when signed out, then reads the
    /// account's stored settings from the service. A session the service no longer knows is
    /// dropped, so the next sync asks the subscribers again.
    /// </summary>
    public void Sync()
    {
        SignIn();
        try
        {
            Send("GET", "settings", null, m_session);
        }
        catch (MIVEVOAuthenticationFailedException)
        {
            m_session = null;
            throw;
        }
    }

    /// <summary>
    /// Signs in through the AuthenticationNeeded subscribers when signed out.
    /// </summary>
    public void SignIn()
    {
        if (m_session == null)
        {
            var args = new MivevoSignInArgs();
            EventHandler<MivevoSignInArgs> handler = AuthenticationNeeded;
            if (handler != null)
            {
                handler(this, args);
            }
            if (args.CancelLogin || m_session == null)
            {
                throw new MIVEVOAuthenticationFailedException("Not signed in to the stored-settings service");
            }
        }
    }

    /// <summary>
    /// The accounts' settings the service keeps for the signed-in account (signing in first).
    /// </summary>
    public StoredSettings[] GetAccounts()
    {
        SignIn();
        var accounts = new List<StoredSettings>();
        foreach (string line in Send("GET", "settings", null, m_session).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] fields = line.Split('\t');
            CloudType cloudType;
            Enum.TryParse(fields.Length > 2 ? fields[2] : string.Empty, out cloudType);
            accounts.Add(new StoredSettings { ID = fields[0], Name = fields.Length > 1 ? fields[1] : fields[0], CloudType = cloudType });
        }
        return accounts.ToArray();
    }

    /// <summary>
    /// One stored account's settings as the service keeps them (SerializedSettings reads them).
    /// </summary>
    public string DownloadSettings(string id)
    {
        SignIn();
        return Send("GET", "settings/" + Uri.EscapeDataString(id), null, m_session);
    }

    /// <summary>
    /// One request to the service; returns its text. Refusals (401, 403) become
    /// MIVEVOAuthenticationFailedException with the service's message.
    /// </summary>
    private string Send(string method, string operation, string form, string session = null)
    {
        var request = (HttpWebRequest)WebRequest.Create(m_serviceUrl.TrimEnd('/') + "/" + operation);
        request.Method = method;
        if (session != null)
        {
            request.Headers["Session"] = session;
        }
        if (form != null)
        {
            byte[] body = Encoding.UTF8.GetBytes(form);
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
        }
        try
        {
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
        catch (WebException ex)
        {
            var response = ex.Response as HttpWebResponse;
            if (response == null || (response.StatusCode != HttpStatusCode.Unauthorized && response.StatusCode != HttpStatusCode.Forbidden))
            {
                throw;
            }
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                throw new MIVEVOAuthenticationFailedException(reader.ReadToEnd());
            }
        }
    }
}
