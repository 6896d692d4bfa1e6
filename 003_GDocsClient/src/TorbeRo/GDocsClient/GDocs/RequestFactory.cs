/*
 * Builds ServiceRequest objects for the Google Docs feed calls: login, folder and file listing,
 * paging, folder creation, upload steps, download, delete, move and metadata. Each method fills an
 * UploadMetadata header set (mostly GData-Version plus an Authorization header from the
 * AuthToken), builds a feed path or takes a link from the caller, and may build a body stream. It
 * then hands all of these to ServiceRequest.Create together with the caller's SyncContext and the
 * RetryStrategy property. The only shared state is the client given to the constructor, which two
 * listing methods read to choose their path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Reflection;

using TorbeRo.GDocsClient.IO;
using TorbeRo.GDocsClient.Data;
using TorbeRo.Client;
using TorbeRo.Client.IO;
using TorbeRo.GDocsClient.Data.Internal;
using TorbeRo.GDocsClient.Util;
using TorbeRo.GDocsClient.Interfaces;
using TorbeRo.Client.Options;

namespace TorbeRo.GDocsClient.GDocs
{
    [Obfuscation]
    class RequestFactory
    {
        /// <summary>
        /// Read only by CreateListFolderRequest and CreateListFilesRequest, which compare its
        /// DocsUploadRoot with GDocsClient.DefaultRootUri.
        /// </summary>
        TorbeRo.GDocsClient.GDocs.GDocsClient _client;

        public RequestFactory(TorbeRo.GDocsClient.GDocs.GDocsClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Every factory method reads this once and passes the value to ServiceRequest.Create; as
        /// written it returns null.
        /// </summary>
        RetryStrategy RetryStrategy
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a form-urlencoded ClientLogin POST with the fields Email, Passwd, source, service
        /// and accountType, joined by '&amp;'. If accountType matches none of the three cases, no
        /// accountType field is written and the body ends with the '&amp;' left by the service
        /// pair.
        /// </summary>
        public ServiceRequest CreateClientLoginRequest(string application, string userName, string password, GDocAccountType accountType, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add(ResponseHeaders.ContentType, GDocsConstants.FormUrlencoded);
            MemoryStream ms = new MemoryStream();
            StringBuilder builder = new StringBuilder();
            // Each value is URI-encoded so an '&' or '=' inside a user name or password cannot
            // split or break a pair.
            builder.AppendFormat("{0}={1}&", "Email", GDocsUtilities.UriEncodeUnsafe(userName));
            builder.AppendFormat("{0}={1}&", "Passwd", GDocsUtilities.UriEncodeUnsafe(password));
            builder.AppendFormat("{0}={1}&", "source", GDocsUtilities.UriEncodeUnsafe("TorbeRo Explorer fof GDocs/1.0.0"));
            builder.AppendFormat("{0}={1}&", "service", GDocsUtilities.UriEncodeUnsafe(application));
            switch (accountType)
            {
                case GDocAccountType.GoogleOrHosted:
                    builder.AppendFormat("{0}={1}", "accountType", "HOSTED_OR_GOOGLE");
                    break;
                case GDocAccountType.Google:
                    builder.AppendFormat("{0}={1}", "accountType", "GOOGLE");
                    break;
                case GDocAccountType.Hosted:
                    builder.AppendFormat("{0}={1}", "accountType", "HOSTED");
                    break;
            }
            
            var encoder = new System.Text.ASCIIEncoding();
            byte[] data = encoder.GetBytes(builder.ToString());
            ms.Write(data, 0, data.Length);
            // Rewinds the stream after writing so the request reads the body from its first byte;
            // Content-Length comes from the stream length, not from the builder.
            ms.Position = 0;
            headers.Add(ResponseHeaders.ContentLength, ms.Length.ToString());
            RetryStrategy strategy = RetryStrategy;

            return ServiceRequest.Create(HttpMethod.POST, GDocsConstants.ClientLoginPath, headers, ms, sync, strategy);
        }

        /// <summary>
        /// Lists subfolders with the path PrivateDefaultFeed + "/" + encoded id + "/folder". An
        /// item with a null or empty ResourceId is treated as the root and uses the encoded
        /// "folder:root" instead.
        /// </summary>
        public ServiceRequest CreateListFolderRequest(IGDocsItem folder, AuthToken token, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "3.0");
            headers.Add(ResponseHeaders.ContentType, "application/atom+xml; charset=UTF-8");
            headers.Add("Authorization", token.ToHttpHeader());

            string folderToList = GDocsConstants.PrivateDefaultFeed;
            if(!String.IsNullOrEmpty(folder.ResourceId))
            {
                folderToList = folderToList + "/" + GDocsUtilities.UriEncodeUnsafe(folder.ResourceId);
            }
            else
            {
                folderToList = folderToList + "/" + GDocsUtilities.UriEncodeUnsafe("folder:root");
            }
            folderToList = folderToList + "/folder";
            
            RetryStrategy strategy = RetryStrategy;

            // When the client's DocsUploadRoot differs from DefaultRootUri, an empty path is
            // passed instead of the built one.
            return ServiceRequest.Create(HttpMethod.GET, TorbeRo.GDocsClient.GDocs.GDocsClient.DefaultRootUri != _client.DocsUploadRoot ? "" : folderToList, headers, null, sync, strategy);
        }

        /// <summary>
        /// The next link is used exactly as given, with no extra encoding, as the path of a
        /// bodiless GET.
        /// </summary>
        public ServiceRequest CreateGetNextResultsRequest(string nextLink, AuthToken token, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "3.0");            
            headers.Add(ResponseHeaders.ContentType, "application/atom+xml; charset=UTF-8");
            headers.Add("Authorization", token.ToHttpHeader());
            string folderToList = nextLink;

            RetryStrategy strategy = RetryStrategy;
            
            return ServiceRequest.Create(HttpMethod.GET, folderToList, headers, null, sync, strategy);

        }

        /// <summary>
        /// Unlike the folder listing, this builds an absolute address starting with DefaultRootUri.
        /// The segment check is made on the encoded ResourceId: when that is empty, the id segment
        /// is left out and the path ends with the feed followed by "/contents".
        /// </summary>
        public ServiceRequest CreateListFilesRequest(GDocsFolder folder, string exactName, AuthToken token, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "3.0");
            headers.Add(ResponseHeaders.ContentType, "application/atom+xml; charset=UTF-8");
            headers.Add("Authorization", token.ToHttpHeader());
            
            string folderToList = TorbeRo.GDocsClient.GDocs.GDocsClient.DefaultRootUri + GDocsConstants.PrivateDefaultFeed;

            string folderName = GDocsUtilities.UriEncodeUnsafe(folder.ResourceId);
            if (!String.IsNullOrEmpty(folderName))
            {
                folderToList = folderToList + "/" + folderName;
            }
            folderToList = folderToList + "/contents";
            // A null exactName adds no parameter. A name such as "a.txt" adds "title=" plus the
            // encoded name and "&title-exact=true".
            List<string> queryParameters = new List<string>();
            if (exactName != null)
            {
                queryParameters.Add("title=" + GDocsUtilities.UriEncodeUnsafe(exactName) + "&title-exact=true");
            }

            // The first parameter follows '?' and any later one follows '&'; with an empty list
            // the path gets no query string at all.
            if (queryParameters.Count > 0)
            {
                folderToList += "?";
                for (int i = 0; i < queryParameters.Count; i++)
                {
                    if (i != 0)
                    {
                        folderToList += "&";
                    }
                    folderToList += queryParameters[i];
                }
            }

            RetryStrategy strategy = RetryStrategy;
            
            return ServiceRequest.Create(HttpMethod.GET, TorbeRo.GDocsClient.GDocs.GDocsClient.DefaultRootUri != _client.DocsUploadRoot ? "" : folderToList, headers, null, sync, strategy);
        }

        /// <summary>
        /// Passes a null name, so no title filter is added to the contents listing.
        /// </summary>
        public ServiceRequest CreateListFilesRequest(GDocsFolder folder, AuthToken token, SyncContext sync)
        {
            return CreateListFilesRequest(folder, null, token, sync);
        }

        /// <summary>
        /// POSTs an Atom entry of the folder kind to the parent's contents path. A parent with an
        /// empty ResourceId is posted under the encoded "folder:root".
        /// </summary>
        public ServiceRequest CreateCreateFolderRequest(IGDocsItem parent, string folderName, AuthToken token, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "3.0");
            headers.Add(ResponseHeaders.ContentType, "application/atom+xml");
            headers.Add("Authorization", token.ToHttpHeader());

            string collectionId = GDocsConstants.PrivateDefaultFeed;
            if (!string.IsNullOrEmpty(parent.ResourceId))
            {
                collectionId = collectionId + "/" + GDocsUtilities.UriEncodeUnsafe(parent.ResourceId);
            }
            else
            {
                collectionId = collectionId + "/" + GDocsUtilities.UriEncodeUnsafe("folder:root");
            }
            collectionId = collectionId + "/contents";

            MemoryStream ms = new MemoryStream();
            StringBuilder builder = new StringBuilder();

            // SecurityElement.Escape replaces characters such as '<', '&' and quotes in the folder
            // name, so it cannot break the XML. The bytes below are UTF-8 to match the encoding
            // that the XML declaration states.
            builder.AppendFormat("<?xml version='1.0' encoding='UTF-8'?>" +
                                 "<entry xmlns=\"http://www.w3.org/2005/Atom\">" +
                                    "<category scheme=\"http://schemas.google.com/g/2005#kind\" term=\"http://schemas.google.com/docs/2007#folder\"/>" +
                                    "<title>{0}</title>" +
                                 "</entry>", System.Security.SecurityElement.Escape(folderName));

            System.Text.Encoding encoder = new System.Text.UTF8Encoding();
            byte[] data = encoder.GetBytes(builder.ToString());
            ms.Write(data, 0, data.Length);
            ms.Position = 0;
            RetryStrategy strategy = RetryStrategy;

            return ServiceRequest.Create(HttpMethod.POST, collectionId, headers, ms, sync, strategy);
        }

        /// <summary>
        /// Opens an upload by POSTing the caller's metadata stream to the given link.
        /// X-Upload-Content-Type is worked out from the file name, and X-Upload-Content-Length
        /// carries the full file size as given. Reading metadataStream.Length requires a stream
        /// that supports seeking.
        /// </summary>
        public ServiceRequest CreateStartUploadingRequest(string resumableMediaLink, string fileName, Stream metadataStream, bool convertFile, string fileSize, AuthToken token, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "3.0");
            headers.Add("Authorization", token.ToHttpHeader());
            headers.Add(ResponseHeaders.ContentLength, metadataStream.Length.ToString());
            headers.Add(ResponseHeaders.ContentType, "application/atom+xml");
            headers.Add("X-Upload-Content-Type", ContentTypes.GetMediaTypeByFileName(fileName));
            headers.Add("X-Upload-Content-Length", fileSize);

            string folderToCreate = resumableMediaLink;
            // Appends "?convert=false" only when no conversion is wanted; otherwise the link is
            // used unchanged.
            if (!convertFile)
            {
                folderToCreate += "?convert=false";
            }

            RetryStrategy strategy = RetryStrategy;

            return ServiceRequest.Create(HttpMethod.POST, folderToCreate, headers, metadataStream, sync, strategy);
        }

        /// <summary>
        /// PUTs the whole stream to the upload location in one request, declaring its range as
        /// starting at 0. Example: a 1000-byte stream with fileSize "1000" gives "bytes
        /// 0-999/1000".
        /// </summary>
        public ServiceRequest CreatePostWholeFileRequest(string location, string fileName, Stream inputStream, bool convertFile, string fileSize, AuthToken token, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "3.0");
            headers.Set(ResponseHeaders.ContentType, ContentTypes.GetMediaTypeByFileName(fileName));
            headers.Add("Authorization", token.ToHttpHeader());
            headers.Add(ResponseHeaders.ContentLength, string.Format("{0}", inputStream.Length));
            headers.Add(ResponseHeaders.ContentRange, string.Format("bytes {0}-{1}/{2}", 0, inputStream.Length - 1, fileSize));

            RetryStrategy strategy = RetryStrategy;

            return ServiceRequest.Create(HttpMethod.PUT, location, headers, inputStream, sync, strategy);
        }

        /// <summary>
        /// PUTs one part, with an inclusive byte range worked out from startPosition and length.
        /// Example: startPosition 524288, length 262144 and total "1048576" give Content-Length
        /// 262144 and "bytes 524288-786431/1048576".
        /// </summary>
        public ServiceRequest CreateUploadPartRequest(string location, string fileName, Stream inputStream, long startPosition, long length, string totalFileSize, AuthToken token, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "3.0");
            headers.Set(ResponseHeaders.ContentType, ContentTypes.GetMediaTypeByFileName(fileName));
            headers.Add("Authorization", token.ToHttpHeader());
            headers.Add(ResponseHeaders.ContentLength, string.Format("{0}", length));
            headers.Add(ResponseHeaders.ContentRange, string.Format("bytes {0}-{1}/{2}", startPosition, startPosition + length - 1, totalFileSize));

            RetryStrategy strategy = RetryStrategy;

            return ServiceRequest.Create(HttpMethod.PUT, location, headers, inputStream, sync, strategy);
        }

        /// <summary>
        /// GETs the default feed for the root folder, or that feed followed by the encoded
        /// ResourceId for any other folder.
        /// </summary>
        public ServiceRequest CreateGetResumableMediaLinkRequest(GDocsFolder parent, AuthToken token, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();

            headers.Add("GData-Version", "3.0");
            headers.Add("Authorization", token.ToHttpHeader());            

            string path = GDocsConstants.PrivateDefaultFeed;

            if (!parent.IsRoot)
            {
                path = path + "/" + GDocsUtilities.UriEncodeUnsafe(parent.ResourceId);
            }
            
            RetryStrategy strategy = RetryStrategy;

            return ServiceRequest.Create(HttpMethod.GET, path, headers, null, sync, strategy);
        }

        /// <summary>
        /// The path given to ServiceRequest.Create is only the "&amp;exportFormat=" fragment built
        /// from the item's DownloadFormat, or an empty string when that format is empty.
        /// BufferOutput is copied from the caller.
        /// </summary>
        public ServiceRequest CreateGetFileRequest(IGDocsItem file, AuthToken token, SyncContext sync, bool bufferOutput)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "3.0");
            headers.Add("Authorization", token.ToHttpHeader());
            
            string exportFormat = string.Empty;            
            string format = file.DownloadFormat;

            if (!string.IsNullOrEmpty(format))
            {
                exportFormat = string.Format("&exportFormat={0}", format);
            }
            
            RetryStrategy strategy = RetryStrategy;

            ServiceRequest request = ServiceRequest.Create(HttpMethod.GET, exportFormat, headers, null, sync, strategy);
            request.BufferOutput = bufferOutput;

            return request;
        }

        /// <summary>
        /// A null or empty resourceId throws ArgumentException before any request is built.
        /// Otherwise the DELETE carries If-Match "*" and ends with "?delete=true".
        /// </summary>
        public ServiceRequest CreateDeleteResouceRequest(string resourceId, AuthToken token, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "3.0");
            headers.Add(ResponseHeaders.IfMatch, "*");
            headers.Add("Authorization", token.ToHttpHeader());

            string folderToRemove = GDocsConstants.PrivateDefaultFeed;
            if (!String.IsNullOrEmpty(resourceId))
            {
                folderToRemove = folderToRemove + "/" + GDocsUtilities.UriEncodeUnsafe(resourceId);
            }
            else
            {
                throw new ArgumentException("The resouce ID cannot be blank");
            }

            folderToRemove += "?delete=true";
            RetryStrategy strategy = RetryStrategy;

            return ServiceRequest.Create(HttpMethod.DELETE, folderToRemove, headers, null, sync, strategy);
        }

        /// <summary>
        /// Unlike the other requests this one declares GData-Version 2.0 and sets an explicit Host
        /// header. It POSTs the caller's metadata stream to the folder feed, and Content-Length
        /// comes from metadataStream.Length.
        /// </summary>
        public ServiceRequest CreateMoveResourceRequest(string resourceId, string destCollectionId, Stream metadataStream, AuthToken token, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "2.0");                      
            headers.Add("Authorization", token.ToHttpHeader());
            headers.Add(ResponseHeaders.ContentLength, metadataStream.Length.ToString());
            headers.Add(ResponseHeaders.ContentType, "application/atom+xml");
            headers.Add(ResponseHeaders.Host, GDocsConstants.DocumentFeedHost);

            string path = GDocsConstants.PrivateFolderFeed;

            // Only the exact string "folder:root" posts to the bare folder feed; any other
            // destination id is encoded and appended.
            if (destCollectionId != "folder:root")
            {
                path = path + "/" + GDocsUtilities.UriEncodeUnsafe(destCollectionId);
            }

            RetryStrategy strategy = RetryStrategy;

            return ServiceRequest.Create(HttpMethod.POST, path, headers, metadataStream, sync, strategy);
        }

        /// <summary>
        /// A bodiless GET on the relative path "default", sent with If-Match "*".
        /// </summary>
        internal ServiceRequest CreateGetMetadataRequest(AuthToken token, SyncContext streamSync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "3.0");
            headers.Add(ResponseHeaders.IfMatch, "*");
            headers.Add("Authorization", token.ToHttpHeader());

            string folderToRemove = "default";

            RetryStrategy strategy = RetryStrategy;

            return ServiceRequest.Create(HttpMethod.GET, folderToRemove, headers, null, streamSync, strategy);
        }

        public ServiceRequest CreateGetIncompleteUploadCurrentPosition(string location, AuthToken token, SyncContext sync)
        {
            UploadMetadata headers = new UploadMetadata();
            headers.Add("GData-Version", "3.0");
            headers.Add("Authorization", token.ToHttpHeader());
            headers.Add(ResponseHeaders.ContentLength, "0");
            headers.Add(ResponseHeaders.ContentRange, string.Format("bytes */{0}", 1));

            RetryStrategy strategy = RetryStrategy;

            return ServiceRequest.Create(HttpMethod.PUT, location, headers, null, sync, strategy);
        }
    }
}
