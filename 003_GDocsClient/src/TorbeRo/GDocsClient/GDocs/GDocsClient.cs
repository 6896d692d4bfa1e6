/*
 * Provides an authenticated client for a document feed service. Each public operation builds a
 * request through RequestFactory, attaches a token from GetToken, and sends it through
 * DoAuthorizedRequest, usually against the root URI and sometimes against an operation-specific
 * URI. Tokens live in a process-wide dictionary keyed by the unique name given at construction, so
 * every instance built with that name reuses one token. A Forbidden response evicts that token,
 * and the next call connects again. For uploads, CreateResumableMediaLink extracts the link that
 * StartUploading takes, and UploadPart, UploadWholeFile and GetIncompleteUploadCurrentPosition
 * work against a location string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.GDocsClient.Data;
using TorbeRo.GDocsClient.GDocs;
using TorbeRo.GDocsClient.Interfaces;
using TorbeRo.GDocsClient.IO;
using TorbeRo.GDocsClient.Util;

namespace TorbeRo.GDocsClient.GDocs
{
    [System.Reflection.Obfuscation]
    internal class GDocsClient : ServiceClientBase
    {
        /// <summary>
        /// Every read, add and remove of s_tokenCollection happens under this lock. That includes
        /// the network Connect on a cache miss, so parallel callers with the same name connect only
        /// once, and callers with other names wait while that connect runs.
        /// </summary>
        private static object s_tokenLock = new object();

        /// <summary>
        /// Keyed only by _uniqueTokenName and shared by all instances, so two clients built with
        /// the same unique name share one token even if their credentials differ.
        /// </summary>
        private static
            Dictionary<string, AuthToken> s_tokenCollection = new Dictionary<string, AuthToken>();

        private string _uniqueTokenName;
        /// <summary>
        /// Assigned only in the private constructor, where a null argument falls back to
        /// DefaultRetryStrategy.
        /// </summary>
        private readonly Producer<RetryStrategy> _retryStrategy;
        private string _endpointHost;
        private bool _isSSL;
        private string _userName;
        private string _password;

        private GDocAccountType _accountType;
        private AuthenticationType _authType;

        /// <summary>
        /// Each read returns a new delegate that reads the configuration only when invoked. A
        /// RetryPolicy produced later therefore picks up the retry count and delay current at that
        /// moment, not the values at construction.
        /// </summary>
        internal static Producer<RetryStrategy> DefaultRetryStrategy
        {
            get
            {
                return
                    () =>
                    new RetryPolicy(AppConfig.GetInstance().CurrentOptions.GeneralOptions.TimeBetweenRetryAttempts, AppConfig.GetInstance().CurrentOptions.GeneralOptions.RetryAttempts);
            }
        }

        /// <summary>
        /// Also used by MoveResource to build the absolute id placed in the request body.
        /// </summary>
        internal static Uri DefaultRootUri
        {
            get { return new Uri(GDocsConstants.DocumentFeedScheme + GDocsConstants.DocumentFeedHost); }
        }

        /// <summary>
        /// Returns the cached token for this instance's unique name, or connects and caches one on
        /// first use. The connect happens inside the lock, so if Connect throws, nothing is cached
        /// and the next call tries again.
        /// </summary>
        private AuthToken GetToken(SyncContext sync)
        {
            AuthToken token;

            lock (s_tokenLock)
            {
                if (!s_tokenCollection.ContainsKey(_uniqueTokenName))
                {
                    token = Connect(sync);
                    s_tokenCollection.Add(_uniqueTokenName, token);
                }
                else
                {
                    token = s_tokenCollection[_uniqueTokenName];
                }
            }

            return token;
        }

        /// <summary>
        /// Removes the shared entry for this name, whichever instance created it. It does nothing
        /// if the entry is already gone, so repeated Forbidden responses are harmless.
        /// </summary>
        private void ReleaseToken()
        {
            lock (s_tokenLock)
            {
                if (s_tokenCollection.ContainsKey(_uniqueTokenName))
                {
                    s_tokenCollection.Remove(_uniqueTokenName);
                }
            }
        }

        /// <summary>
        /// Builds a token connection from this instance's name, auth type and account type. It then
        /// requests a token with the stored user name and password.
        /// </summary>
        private AuthToken Connect(SyncContext sync)
        {
            var tokenConnection = new GDocsTokenConnection(_uniqueTokenName, _authType, _accountType);
            return tokenConnection.GetToken("writely", _userName, _password, _accountType, _authType, sync);
        }

        /// <summary>
        /// Hides the base method so every operation below gets token eviction on Forbidden. The
        /// Forbidden response is still returned unchanged, so the caller sees the failure, and only
        /// a later call gets a fresh token via GetToken.
        /// </summary>
        public IncompleteUploadStatus DoAuthorizedRequest(ServiceRequest clientRequest, Uri uri)
        {
            IncompleteUploadStatus response = base.DoAuthorizedRequest(clientRequest, uri);
            if (response.GetStatus() == ResponseStatus.Forbidden)
            {
                ReleaseToken();
            }

            return response;
        }

        /// <summary>
        /// Parses the string into a Uri, so a malformed rootUri throws UriFormatException here.
        /// </summary>
        public GDocsClient(string uniqueName, string rootUri)
            : this(uniqueName, new Uri(rootUri))
        {
        }

        /// <summary>
        /// Sets only the token name. Credentials, auth type and account type keep their defaults
        /// unless a chaining constructor assigns them.
        /// </summary>
        public GDocsClient(string uniqueName, Uri rootUri)
            : base(rootUri)
        {
            _uniqueTokenName = uniqueName;
        }

        /// <summary>
        /// Always selects OAuth2 as the authentication type. It does not check the user name.
        /// </summary>
        public GDocsClient(string uniqueName, string userName, string password, GDocAccountType accountType, string rootUri)
            : this(uniqueName, rootUri)
        {
            _accountType = accountType;
            _userName = userName;
            _password = password;
            _authType = AuthenticationType.OAuth2;
        }

        /// <summary>
        /// Accepts any auth type. It does not check the user name.
        /// </summary>
        public GDocsClient(string uniqueName, string userName, string password, AuthenticationType authType, GDocAccountType accountType, Uri rootUri)
            : this(uniqueName, rootUri)
        {
            _accountType = accountType;
            _authType = authType;
            _userName = userName;
            _password = password;
        }

        /// <summary>
        /// Copies credentials, auth settings, retry strategy and token name from another client but
        /// points at a new root. Because the name is shared, both clients use the same cached
        /// token.
        /// </summary>
        public GDocsClient(GDocsClient other, Uri rootUri)
            : this(other._uniqueTokenName, other._userName, other._password, other._authType, other._accountType, rootUri, other._retryStrategy)
        {
        }

        private GDocsClient(string uniqueName, string userName, string password,
            AuthenticationType authType, GDocAccountType accountType, Uri rootUri, Producer<RetryStrategy> retryStrategy)
            : this(uniqueName, userName, password, authType, accountType, rootUri)
        {
            // Only constructors that chain through here reject a null or empty user name.
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentException("UserName cannot be blank");

            _retryStrategy = retryStrategy ?? DefaultRetryStrategy;
            _endpointHost = rootUri.Authority;
            // The comparison ignores case, so a scheme of "HTTPS" also counts as SSL.
            _isSSL = rootUri.Scheme.Equals("https", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Sends a login request with explicit credentials and no cached token.
        /// </summary>
        public IncompleteUploadStatus GetClientLoginToken(string application, string userName, string password, GDocAccountType accountType, SyncContext sync)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreateClientLoginRequest(application, userName, password, accountType, sync);
            using (var reqStream = clientRequest.GetRequestStream())
            {
                // Rewinds the request body before sending so the service receives it from its
                // first byte.
                reqStream.Position = 0;

                // Calls the base method directly, so a Forbidden reply here does not evict any
                // cached token.
                return base.DoAuthorizedRequest(clientRequest, GetRootUri());
            }
        }

        /// <summary>
        /// Exchanges a client id and secret for a response at a fixed feed scope. The response is
        /// parsed into a token using this instance's auth type; the token is returned and not
        /// cached.
        /// </summary>
        public AuthToken GetOAuth20Token(string application, string clientId, string clientSecret)
        {
            var auth = new OAuthHelper(clientId, clientSecret);

            OAuthResponse response = auth.GetCloudStorageResponse("https://docs.google.com/feeds/");

            return AuthToken.Parse(_authType, response);
        }

        public IncompleteUploadStatus ListFiles(GDocsFolder folder, SyncContext sync)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreateListFilesRequest(folder,
                                                                                 GetToken(sync),
                                                                                 sync);
            return DoAuthorizedRequest(clientRequest, GetRootUri());
        }

        /// <summary>
        /// Same as the overload above, but the exact name is passed on so the request can narrow
        /// the listing to one name.
        /// </summary>
        public IncompleteUploadStatus ListFiles(GDocsFolder folder, string exactName, SyncContext sync)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreateListFilesRequest(folder,
                                                                                 exactName,
                                                                                 GetToken(sync),
                                                                                 sync);
            return DoAuthorizedRequest(clientRequest, GetRootUri());
        }

        /// <summary>
        /// Follows a next link taken from an earlier listing response, for paging through large
        /// result sets.
        /// </summary>
        public IncompleteUploadStatus GetNextResults(string nextLink, SyncContext sync)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreateGetNextResultsRequest(nextLink,
                                                                                      GetToken(sync),
                                                                                      sync);
            return DoAuthorizedRequest(clientRequest, GetRootUri());
        }

        public IncompleteUploadStatus ListFolder(IGDocsItem folder, SyncContext sync)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreateListFolderRequest(folder,
                                                                                  GetToken(sync),
                                                                                  sync);
            return DoAuthorizedRequest(clientRequest, GetRootUri());
        }

        /// <summary>
        /// Creates folderName under parent using the current token.
        /// </summary>
        public IncompleteUploadStatus CreateFolder(IGDocsItem parent, string folderName, SyncContext sync)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreateCreateFolderRequest(parent,
                                                                                    folderName,
                                                                                    GetToken(sync),
                                                                                    sync);
            return DoAuthorizedRequest(clientRequest, GetRootUri());
        }

        /// <summary>
        /// Opens an upload session by posting an Atom entry that holds only the title. The file
        /// size goes along as a decimal string.
        /// </summary>
        internal IncompleteUploadStatus StartUploading(string resumableMediaLink, StorageItem file, bool convertFile, SyncContext eventSync)
        {
            var requestFactory = new RequestFactory(this);
            // Escape keeps names with markup characters valid XML; for example "a&b<c" becomes
            // "a&amp;b&lt;c" inside the title element.
            string xmlTemplate = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?>
<entry xmlns=""http://www.w3.org/2005/Atom"" xmlns:docs=""http://schemas.google.com/docs/2007"">
  <title>{0}</title>
</entry>", System.Security.SecurityElement.Escape(file.Name));

            // The body stream is disposed only after the request has been sent, because the return
            // happens inside the using block.
            using (Stream xmlStream = HashUtil.ToStream(xmlTemplate))
            {
                ServiceRequest clientRequest = requestFactory
                    .CreateStartUploadingRequest(resumableMediaLink, file.Name, xmlStream, convertFile, ((IStorageItem)file).Size.ToString(),
                                                 GetToken(eventSync),
                                                 eventSync);
                return DoAuthorizedRequest(clientRequest, GetRootUri());
            }
        }

        /// <summary>
        /// Sends the whole stream in one request to location, with the size given as a decimal
        /// string. The caller keeps ownership of the stream.
        /// </summary>
        internal IncompleteUploadStatus UploadWholeFile(string location, StorageItem file, Stream stream, bool convertFile, SyncContext eventSync)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreatePostWholeFileRequest(location, file.Name, stream,
                                                                                     convertFile, ((IStorageItem)file).Size.ToString(),
                                                                                     GetToken(eventSync),
                                                                                     eventSync);
            return DoAuthorizedRequest(clientRequest, GetRootUri());
        }

        /// <summary>
        /// Requires file.ParentItem to be a GDocsFolder; any other parent makes both casts throw
        /// InvalidCastException.
        /// </summary>
        internal string CreateResumableMediaLink(StorageItem file, bool convertFile, SyncContext eventSync)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreateGetResumableMediaLinkRequest((GDocsFolder) file.ParentItem,
                                                                                             GetToken(eventSync),
                                                                                             eventSync);
            IncompleteUploadStatus webResponse = DoAuthorizedRequest(clientRequest, GetRootUri());

            // Only Created counts as success. Any other status throws, carrying the response body
            // as the message and the response error as the inner exception.
            if (webResponse.GetStatus() != ResponseStatus.Created)
            {
                throw new Exception(webResponse.ReadContentAsString(), webResponse.GetError());
            }

            bool isRootFolder = ((GDocsFolder)file.ParentItem).IsRoot;

            string responseXml = webResponse.ReadContentAsString();
            var xmlDocument = new System.Xml.XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities named in
            // the response.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(responseXml);

            // A root folder answers with a feed document, while any other folder answers with a
            // single entry.
            string rootNodeName = isRootFolder ? "feed" : "entry";

            // Looks only at top-level nodes and throws if the root element name occurs more than
            // once.
            System.Xml.XmlNode rootNode = FindSingleChildNode(xmlDocument.ChildNodes, rootNodeName);
            if (rootNode == null)
                throw new Exception(rootNodeName + " node not found");

            string resumableMediaLink = null;

            foreach (System.Xml.XmlNode childNode in rootNode.ChildNodes)
            {
                if (childNode.Name != "link")
                    continue;

                // Links without a rel attribute, or with a different rel, are skipped rather than
                // treated as errors.
                var relAttribute = childNode.Attributes["rel"];
                if (relAttribute == null || relAttribute.Value != "http://schemas.google.com/g/2005#resumable-create-media")
                    continue;

                var hrefAttribute = childNode.Attributes["href"];
                // The first matching link wins; any later ones are ignored.
                resumableMediaLink = hrefAttribute.Value;
                break;
            }

            // Reaching here with null means no link of the resumable-create kind was present.
            if (resumableMediaLink == null)
                throw new Exception("Media link not found in response");

            return resumableMediaLink;
        }

        /// <summary>
        /// Returns the only node in the list with the given name, or null when none matches. It
        /// compares names exactly, so case and prefix must match.
        /// </summary>
        private static System.Xml.XmlNode FindSingleChildNode(System.Xml.XmlNodeList nodes, string nodeName)
        {
            System.Xml.XmlNode result = null;
            foreach (System.Xml.XmlNode childNode in nodes)
            {
                if (childNode.Name != nodeName)
                    continue;

                if (result != null)
                    throw new Exception("Expected single node " + nodeName + ", found multiple");

                result = childNode;
            }

            return result;
        }


        /// <summary>
        /// Asks a fixed metadata feed URI rather than the root URI.
        /// </summary>
        public IncompleteUploadStatus GetMetaData(SyncContext eventSync)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreateGetMetadataRequest(GetToken(eventSync), eventSync);
            var uri = new Uri("https://docs.google.com/feeds/metadata/");

            return DoAuthorizedRequest(clientRequest, uri);
        }

        /// <summary>
        /// Sends the request to the item's own Href, so a relative or malformed Href throws while
        /// the Uri is built.
        /// </summary>
        public IncompleteUploadStatus GetFileAsStream(IGDocsItem file, SyncContext eventSync, bool bufferOutput)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreateGetFileRequest(file, GetToken(eventSync), eventSync, bufferOutput);
            return DoAuthorizedRequest(clientRequest, new Uri(file.Href));
        }

        /// <summary>
        /// Deletes by the item's resource id via the overload below.
        /// </summary>
        public IncompleteUploadStatus DeleteResource(IGDocsItem file, SyncContext eventSync)
        {
            return DeleteResource(file.ResourceId, eventSync);
        }

        public IncompleteUploadStatus DeleteResource(string resourceId, SyncContext eventSync)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreateDeleteResouceRequest(resourceId,
                                                                                     GetToken(eventSync),
                                                                                     eventSync);
            return DoAuthorizedRequest(clientRequest, GetRootUri());
        }

        /// <summary>
        /// Moves the resource by posting to the destination collection an Atom entry whose id is
        /// the absolute feed address of the resource.
        /// </summary>
        public IncompleteUploadStatus MoveResource(string resourceId, string destCollectionId, SyncContext eventSync)
        {
            var requestFactory = new RequestFactory(this);
            // The resource id is URI-encoded before being joined to the root and private feed
            // path, so characters such as ":" or "/" in it do not split the path.
            string xmlRepr = string.Format(@"<?xml version='1.0' encoding='UTF-8'?>
<entry xmlns=""http://www.w3.org/2005/Atom"">
  <id>{0}{1}/{2}</id>
</entry>", DefaultRootUri, GDocsConstants.PrivateDocumentsFeed, GDocsUtilities.UriEncodeUnsafe(resourceId));

            using (var xmlStream = HashUtil.ToStream(xmlRepr))
            {
                ServiceRequest clientRequest = requestFactory.CreateMoveResourceRequest(resourceId, destCollectionId,
                                                                                        xmlStream,
                                                                                        GetToken(eventSync),
                                                                                        eventSync);
                return DoAuthorizedRequest(clientRequest, GetRootUri());
            }
        }

        /// <summary>
        /// Queries how much of the upload at location the service has stored so far, for resuming
        /// after an interruption.
        /// </summary>
        public IncompleteUploadStatus GetIncompleteUploadCurrentPosition(string location, SyncContext streamSync)
        {
            var requestFactory = new RequestFactory(this);
            ServiceRequest clientRequest = requestFactory.CreateGetIncompleteUploadCurrentPosition(location, GetToken(streamSync), streamSync);
            return DoAuthorizedRequest(clientRequest, GetRootUri());
        }

        /// <summary>
        /// Sends one chunk of a resumable upload. input is invoked once per call, so each attempt
        /// gets its own stream from the producer.
        /// </summary>
        public IncompleteUploadStatus UploadPart(string location, string filename, long startPosition, long length, bool lastChunk,
                                                 Producer<Stream> input, SyncContext sync)
        {
            var requestFactory = new RequestFactory(this);
            // On the last chunk the total size is start plus length; for example start 1000 and
            // length 500 give "1500". Earlier chunks send "*" because the total is not yet
            // declared, and checked makes an overflowing sum throw OverflowException.
            ServiceRequest clientRequest = requestFactory.CreateUploadPartRequest(location, filename, input(), startPosition,
                                                                                  length, lastChunk ? checked(startPosition + length).ToString() : "*",
                                                                                  GetToken(sync),
                                                                                  sync);
            return DoAuthorizedRequest(clientRequest, GetRootUri());
        }
    }
}
