using System.Collections.Specialized;
using System.Net;
using System.Text;
using TorbeRo.GDocsClient.Data;
using TorbeRo.GDocsClient.GDocs;

namespace TorbeRo.GDocsClient.Util
{
    /// <summary>
    /// Gets an OAuth 2.0 access token for a client from Google's token endpoint.
    /// </summary>
    internal class OAuthHelper
    {
        private readonly string m_clientId;
        private readonly string m_clientSecret;

        public OAuthHelper(string clientId, string clientSecret)
        {
            m_clientId = clientId;
            m_clientSecret = clientSecret;
        }

        /// <summary>
        /// The token response for access to the scope, asked with the client's id and secret.
        /// </summary>
        public OAuthResponse GetCloudStorageResponse(string scope)
        {
            using (var client = new WebClient())
            {
                var form = new NameValueCollection
                {
                    { "grant_type", "client_credentials" },
                    { "client_id", m_clientId },
                    { "client_secret", m_clientSecret },
                    { "scope", scope }
                };
                byte[] json = client.UploadValues(GDocsConstants.OAuthTokenUrl, form);
                return new OAuthResponse(Encoding.UTF8.GetString(json));
            }
        }
    }
}
