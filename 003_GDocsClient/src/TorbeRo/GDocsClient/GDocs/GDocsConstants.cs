using System;
using System.Configuration;

namespace TorbeRo.GDocsClient.GDocs
{
    /// <summary>
    /// Addresses and paths of the Google Documents List service. The appSettings key
    /// GDocsServiceUrl, when set, puts every Google host (documents, sign-in and tokens) at that
    /// address, scheme and port included.
    /// </summary>
    internal static class GDocsConstants
    {
        private static readonly Uri ServiceUrl = ConfigurationManager.AppSettings["GDocsServiceUrl"] == null
            ? null : new Uri(ConfigurationManager.AppSettings["GDocsServiceUrl"]);

        public static readonly string DocumentFeedScheme = ServiceUrl == null ? "https://" : ServiceUrl.Scheme + "://";

        public static readonly string DocumentFeedHost = ServiceUrl == null ? "docs.google.com" : ServiceUrl.Authority;

        public static readonly string OAuthTokenUrl = new Uri(ServiceUrl ?? new Uri("https://accounts.google.com/"), "o/oauth2/token").AbsoluteUri;

        public const string ClientLoginPath = "accounts/ClientLogin";

        public const string PrivateDefaultFeed = "feeds/default/private/full";

        public const string PrivateFolderFeed = "feeds/folders/private/full";

        public const string PrivateDocumentsFeed = "feeds/documents/private/full";

        public const string FormUrlencoded = "application/x-www-form-urlencoded";
    }
}
