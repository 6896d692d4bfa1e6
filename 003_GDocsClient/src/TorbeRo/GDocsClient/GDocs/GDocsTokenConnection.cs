using TorbeRo.GDocsClient.Data;

namespace TorbeRo.GDocsClient.GDocs
{
    /// <summary>
    /// Signs an account in: ClientLogin with e-mail and password, or an OAuth token for the client
    /// id and secret.
    /// </summary>
    internal class GDocsTokenConnection
    {
        private readonly string m_uniqueName;

        public GDocsTokenConnection(string uniqueName, AuthenticationType authType, GDocAccountType accountType)
        {
            m_uniqueName = uniqueName;
        }

        public AuthToken GetToken(string application, string userName, string password, GDocAccountType accountType, AuthenticationType authType, SyncContext sync)
        {
            var client = new GDocsClient(m_uniqueName, userName, password, authType, accountType, GDocsClient.DefaultRootUri);
            if (authType == AuthenticationType.ClientLogin)
                return AuthToken.Parse(authType, GDocsConnection.Check(client.GetClientLoginToken(application, userName, password, accountType, sync)));
            return client.GetOAuth20Token(application, userName, password);
        }
    }
}
