/*
 * Stores, lists, reads, copies and deletes objects in buckets through one endpoint request object,
 * and manages bucket versioning and ACLs. Uploads that are large, compressed or encrypted are
 * split into numbered chunk objects, and a manifest object records the chunks. Chunk-aware reads,
 * deletes, copies and ACL changes first ask the ChunkMapper whether a key is chunked, then act on
 * each chunk key and the manifest key. Many calls go through ExecuteRequestGeneral, which picks
 * path-style or virtual-host addressing and follows redirects, and any status that is not expected
 * becomes an exception through CreateException. A list of known ACL principals starts from
 * constants and grows as listings and ACL reads reveal owners and grantees.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using TorbeRo.Base;
using TorbeRo.Base.Collections;
using TorbeRo.Base.Data;
using TorbeRo.Base.Encryption;
using TorbeRo.Base.Exceptions;
using TorbeRo.Base.HttpUtil;
using TorbeRo.Client;
using TorbeRo.Client.Chunks;
using TorbeRo.WalrusClient.Properties;
using TorbeRo.WalrusClient.Walrus;
using Resources2;

/// <summary>
/// Holds one endpoint plus the chunk, compression and encryption settings that every upload on this
/// instance uses. Bucket names are passed to each method, so one instance can work on many buckets.
/// </summary>
public class ChunkStore : BaseInterface
{
    /// <summary>
    /// Starts as a copy of every principal in StorageConstants.AclPrincipals.AllPrincipals and only
    /// grows, through _AddKnownPrincipal. Duplicates are skipped with List.Contains, so whatever
    /// equality ACLPrincipal defines decides what counts as already known.
    /// </summary>
    List<ACLPrincipal> knownPrincipals;
    private readonly WalrusRequest _endPoint;
    /// <summary>
    /// Null until CallerPrincipal is first read, then cached as the owner of the bucket listing for
    /// the life of the instance.
    /// </summary>
    private ACLPrincipal _callerPrincipal;
    private RequestStyle _requestStyle;
    #region ChunkSetting
    /// <summary>
    /// The constructor replaces a null argument with a default ChunkSettings. SaveObject still
    /// checks this field for null before it reads UseChunks, because the setter accepts null.
    /// </summary>
    private ChunkSettings _chunkSettings;
    public ChunkSettings ChunkSettings
    {
        get { return _chunkSettings; }
        set { _chunkSettings = value; }
    }
    #endregion ChunkSetting
    /// <summary>
    /// Built once in the constructor from this store and the settings resolved there. Deletes,
    /// reads, copies, metadata lookups and ACL calls ask it whether a key is chunked and which
    /// chunk and manifest keys belong to that key.
    /// </summary>
    ChunkMapper chunkManager;
    /// <summary>
    /// This flag enables compression. Currently Gzip compression is used
    /// </summary>
    private bool _compressionFlag;

    /// <summary>
    /// This flag enables compression. Currently Gzip compression is used
    /// </summary>
    public bool CompressionFlag
    {
        get { return _compressionFlag; }
        set { _compressionFlag = value; }
    }
    #region Encrypt
    /// <summary>
    /// The constructor replaces a null argument with a default EncryptionSettings. Upload code
    /// reads UseEncryption from this field without a null check, so assigning null makes chunked
    /// uploads throw.
    /// </summary>
    EncryptionSettings _encryptionSetting;
    public EncryptionSettings EncryptionSetting
    {
        get
        {
            return _encryptionSetting;
        }
        set
        {
            _encryptionSetting = value;
        }
    }
    #endregion

    public EventHandler<TransferProgressEventArgs> TransferProgress;

    /// <summary>
    /// Never reassigned in this class, so it is always true. It allows a small compressed upload to
    /// be stored as the key itself, and it makes a single-object download decompress when the
    /// compression header is present.
    /// </summary>
    private bool _transparentChunks = true;

    public bool UseGoogleProtocol { get; set; }

    /// <summary>
    /// Each shorter constructor fills in a default and delegates. The defaults are no proxy,
    /// RequestStyle.Rest, no chunk or encryption settings, compression off and the alternative
    /// protocol off.
    /// </summary>
    public ChunkStore(string accessKey, string secritKey, string url) : this(accessKey, secritKey, url, false) { }

    public ChunkStore(string accessKey, string secritKey, string url, bool useProxy) : this(accessKey, secritKey, url, useProxy, RequestStyle.Rest) { }

    public ChunkStore(string accessKey, string secritKey, string url, bool useProxy, RequestStyle requestStyle) : this(new WalrusRequest(accessKey, secritKey, url, useProxy), requestStyle)
    {
    }

    public ChunkStore(WalrusRequest endPoint, RequestStyle requestStyle) : this(endPoint, requestStyle, null)
    {
    }
    public ChunkStore(WalrusRequest endPoint, RequestStyle requestStyle, ChunkSettings chunkSettings) : this(endPoint, requestStyle, chunkSettings, false, false)
    {
    }

    public ChunkStore(WalrusRequest endPoint, RequestStyle requestStyle, ChunkSettings chunkSettings, EncryptionSettings encryptionSetting, bool compressionFlag) : this(endPoint, requestStyle, chunkSettings, encryptionSetting, compressionFlag, false)
    {
    }

    public ChunkStore(WalrusRequest endPoint, RequestStyle requestStyle, ChunkSettings chunkSettings, bool compressionFlag, bool useGoogleProtocol) : this(endPoint, requestStyle, chunkSettings, null, compressionFlag, useGoogleProtocol)
    {
    }

    /// <summary>
    /// The constructor that every other constructor ends in. It resolves null settings to defaults
    /// before the ChunkMapper is created, so the mapper never receives null settings.
    /// </summary>
    public ChunkStore(WalrusRequest endPoint, RequestStyle requestStyle, ChunkSettings chunkSettings, EncryptionSettings encryptionSetting, bool compressionFlag, bool useGoogleProtocol)
    {
        CompressionFlag = compressionFlag;

        _endPoint = endPoint;
        UseGoogleProtocol = useGoogleProtocol;
        this.knownPrincipals = new List<ACLPrincipal>();
        // The principals are copied item by item into a new list, so later additions from listings
        // and ACL reads never touch the shared constant collection.
        foreach (ACLPrincipal knownPrincipal in StorageConstants.AclPrincipals.AllPrincipals) this.knownPrincipals.Add(knownPrincipal);

        _requestStyle = requestStyle;
        _chunkSettings = (chunkSettings == null) ? new ChunkSettings() : chunkSettings;
        // This must come after the settings line above: the mapper is given _chunkSettings, which
        // is non-null only after that line has run.
        chunkManager = new ChunkMapper(this, _chunkSettings);
        _encryptionSetting = (encryptionSetting == null) ? new EncryptionSettings() : encryptionSetting;
        LogFacade.DebugFormat(StringTable.GetString146(), StringTable.GetString147(), endPoint.IsHttps);
    }

    #region Some Walrus-specific API

    public string Url
    {
        get { return _endPoint.AccessKeyId(); }
    }

    public bool UseProxy
    {
        get { return _endPoint.IsHttps; }
    }

    public TimeSpan HttpTimeout
    {
        get { return _endPoint.ClockSkew; }
    }

    /// <summary>
    /// Checks whether a bucket name is valid or not
    /// </summary>
    public bool VerifyBucketName(string bucketName, BucketNaming BucketNaming)
    {
        return _endPoint.IsValidBucketName(bucketName, BucketNaming);
    }

    public bool CreateBucket(string bucketName)
    {
        LogFacade.InfoFormat(StringTable.GetString148(), bucketName);
        WalrusResponse response = ExecuteRequestGeneral(bucketName, null, (x, y) => x.GetBucket(bucketName), null);
        LogFacade.InfoFormat(StringTable.GetString149(), bucketName, response.StatusCode.Code);

        return response.StatusCode == HttpStatusCodes.NotFound;
    }

    /// <summary>
    /// Returns true only on 200. A 403 throws Status403Exception, and every other status, including
    /// 404, throws the exception built by CreateException, so this method never returns false.
    /// </summary>
    public bool BucketExists(string bucketName)
    {
        LogFacade.InfoFormat(StringTable.GetString150(), bucketName);
        WalrusResponse response = ExecuteRequestGeneral(bucketName, null, (x, y) => x.GetBucketInfo(bucketName), null);
        LogFacade.InfoFormat(StringTable.GetString151(), bucketName, response.StatusCode.Code);

        if (response.StatusCode.Equals(HttpStatusCodes.Ok)) return true;

        if (response.StatusCode.Equals(HttpStatusCodes.Forbidden))
        {
            LogFacade.Debug(StringTable.GetString152() + HttpStatusCodes.Forbidden.Description);
            // 403 gets its own exception type here, rather than whatever CreateException would
            // choose from the response details.
            throw new Status403Exception(HttpStatusCodes.Forbidden.Description);
        }

        Exception ex = ChunkStore.CreateException(response);
        LogFacade.Error(string.Format(StringTable.GetString153(), bucketName), ex);
        throw ex;
    }

    public bool ConfigExists(string bucketName)
    {
        return _endPoint.IsValidXmlText(bucketName);
    }

    /// <summary>
    /// Each read sends a service request and parses the server's Date header with DateTime.Parse
    /// under the current culture, then converts it to UTC. A missing or malformed header makes the
    /// parse throw.
    /// </summary>
    public DateTime TimeStamp
    {
        get
        {
            LogFacade.Info(StringTable.GetString154());
            WalrusResponse response = _endPoint.GetServiceInfo();
            LogFacade.InfoFormat(StringTable.GetString155(), response.StatusCode.Code);
            string date = response.ResponseInfo[HeaderNames.Date];
            return DateTime.Parse(date).ToUniversalTime();
        }
    }

    #endregion
    #region Common IStorage API

    public RequestStyle RequestStyle
    {
        get { return _requestStyle; }
    }


    /// <summary>
    /// The first read lists the buckets and caches the owner. If that listing fails, its exception
    /// reaches the caller and nothing is cached, so the next read tries again.
    /// </summary>
    public ACLPrincipal CallerPrincipal
    {
        get
        {
            if (null == _callerPrincipal)
            {
                _callerPrincipal = this.GetListBuckets().Owner;
            }
            return _callerPrincipal;
        }
    }

    /// <summary>
    /// Any exception from the bucket listing, whether network, status or parse, is mapped to false.
    /// Each read costs one full listing request.
    /// </summary>
    public bool IsConnected
    {
        get
        {
            try
            {
                GetListBuckets();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Expiry is measured from the server clock, not the local one: with a server time of 12:00 UTC
    /// and validFor of one hour, the URL expires at 13:00 UTC. TimeSpan.Zero means no limit and
    /// passes DateTime.MaxValue, and this path sends no time request.
    /// </summary>
    public string GeneratePreSignedUrl(RequestStyle requestStyle, string bucketName, string key, string verb, TimeSpan validFor)
    {
        if (TimeSpan.Zero != validFor)
        {
            DateTime expires = (TimeStamp.Add(validFor));
            return _endPoint.BuildPresignedUrl(requestStyle, bucketName, key, verb, expires);
        }
        else
            return _endPoint.BuildPresignedUrl(requestStyle, bucketName, key, verb, DateTime.MaxValue);

    }

    /// <summary>
    /// Sends the listing straight to the endpoint, without the redirect handling in
    /// ExecuteRequestGeneral. On 200 it parses the XML body and registers the owner as a known
    /// principal; any other status throws.
    /// </summary>
    public ListBucketsResult GetListBuckets()
    {
        LogFacade.InfoFormat(StringTable.GetString156(), new object[0]);
        WalrusResponse response = _endPoint.ListBuckets();
        LogFacade.InfoFormat(StringTable.GetString157(), response.StatusCode.Code);

        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            using (XmlReader stream = response.ResponseStream)
            {
                ListBucketsResult result = ListBucketsResult.Parse(stream);
                this._AddKnownPrincipal(result.Owner);

                return result;
            }
        }

        Exception ex = ChunkStore.CreateException(response);
        LogFacade.Error(StringTable.GetString158(), ex);
        throw ex;
    }
    /// <summary>
    /// On 200 the XML body is passed to ObjectVersion.MatchesElement and its answer is returned.
    /// Any other status throws the exception built by CreateException.
    /// </summary>
    public bool BucketRequestPaymentGet(string bucketName)
    {
        LogFacade.InfoFormat(StringTable.GetString159(), bucketName);
        WalrusResponse response = ExecuteRequestGeneral(bucketName, null, (x, y) => x.GetObjectAcl(y, bucketName), null);
        LogFacade.InfoFormat(StringTable.GetString160(), bucketName, response.StatusCode.Code);

        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            using (XmlReader stream = response.ResponseStream)
            {
                return ObjectVersion.MatchesElement(stream);
            }
        }
        Exception ex = ChunkStore.CreateException(response);
        LogFacade.Error(string.Format(StringTable.GetString161(), bucketName), ex);
        throw ex;
    }

    /// <summary>
    /// A 200 response is accepted unless isRequsterPays is true and the response carries the
    /// cache-control header with a value other than the expected table string. In that case the
    /// method throws. A missing header is accepted.
    /// </summary>
    public void SetBucketRequestPaymentGet(string bucketName, bool isRequsterPays)
    {
        LogFacade.InfoFormat(StringTable.GetString162(), bucketName);
        WalrusResponse response = ExecuteRequestGeneral(bucketName, null, (x, y) => x.SetObjectAclPublic(y, bucketName, isRequsterPays), null);
        LogFacade.InfoFormat(StringTable.GetString163(), bucketName, response.StatusCode.Code);

        Exception ex = null;
        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            if (isRequsterPays && response.ResponseInfo.ContainsKey(StorageConstants.HeaderNames.CacheControlHeader) &&
                !response.ResponseInfo[StorageConstants.HeaderNames.CacheControlHeader].Equals(StringTable.GetString164()))
            {
                ex = new Exception(Resources.strImpossibleSetRequestPayProperly);
                LogFacade.Error(Resources.strImpossibleSetRequestPayProperly, ex);
                throw ex;
            }
        }
        else
        {
            ex = ChunkStore.CreateException(response);
            LogFacade.Error(string.Format(StringTable.GetString165(), bucketName), ex);
            throw ex;
        }
    }

    public void SetRequestPaymentForBucket(string bucketName)
    {
        SetRequestPaymentForBucket(bucketName, Datacenter.US);
    }

    /// <summary>
    /// An EU request is rejected before any network call if the name fails DNS-style validation.
    /// The bucket is created directly on the endpoint, without redirect handling, and only 200
    /// counts as success.
    /// </summary>
    public void SetRequestPaymentForBucket(string bucketName, Datacenter datacenter)
    {
        LogFacade.InfoFormat(StringTable.GetString166(), bucketName, datacenter);
        Exception ex = null;
        if (Datacenter.EU == datacenter && !VerifyBucketName(bucketName, BucketNaming.ValidDNS))
        {
            ex = new ArgumentException(Resources.strBucketNameIsNotValidforVHost, StringTable.GetString167());
            LogFacade.Error(Resources.strBucketNameIsNotValidforVHost, ex);
            throw ex;
        }
        WalrusResponse response = _endPoint.CreateBucketInRegion(bucketName, datacenter);
        LogFacade.InfoFormat(StringTable.GetString168(), bucketName, datacenter, response.StatusCode.Code);

        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            return;
        }
        ex = ChunkStore.CreateException(response);
        LogFacade.Error(string.Format(StringTable.GetString169(), bucketName, datacenter), ex);
        throw ex;

    }

    /// <summary>
    /// Only 204 counts as success here. Any other status, including 200, is turned into an
    /// exception.
    /// </summary>
    public void DeleteBucket(string bucketName)
    {
        LogFacade.InfoFormat(StringTable.GetString170(), bucketName);
        WalrusResponse response = ExecuteRequestGeneral(bucketName, null, (x, y) => x.GetObjectMetadata(y, bucketName), null);
        LogFacade.InfoFormat(StringTable.GetString171(), bucketName, response.StatusCode.Code);

        if (response.StatusCode.Equals(HttpStatusCodes.NoContent))
        {
            return;
        }

        Exception ex = ChunkStore.CreateException(response);

        LogFacade.Error(string.Format(StringTable.GetString172(), bucketName), ex);
        throw ex;
    }

    /// <summary>
    /// Passes string.Empty as the prefix, so LoadObjectList still sends an empty prefix parameter.
    /// The overload below passes null, which leaves the parameter out.
    /// </summary>
    public ReadOnlyList<ObjectSummary, string> ListObjects(string bucketName, ProgressCallback progress)
    {
        return this.ListObjects(bucketName, string.Empty, null, progress);
    }

    public ReadOnlyList<ObjectSummary, string> ListObjects(string bucketName, Fn<ReadOnlyList<string>, List<ObjectSummary>, ListOptions, bool, bool> onBucketListing, ProgressCallback progress)
    {
        return this.ListObjects(bucketName, null, onBucketListing, progress);
    }

    public ReadOnlyList<ObjectSummary, string> ListObjects(string bucketName, string prefix, Fn<ReadOnlyList<string>, List<ObjectSummary>, ListOptions, bool, bool> onBucketListing, ProgressCallback progress)
    {
        return ListObjects(bucketName, prefix, null, onBucketListing, progress).Items;
    }

    public ObjectSet ListObjects(string bucketName, string prefix, string delimiter, Fn<ReadOnlyList<string>, List<ObjectSummary>, ListOptions, bool, bool> onBucketListing, ProgressCallback progress)
    {
        // Supplies default ListOptions, built from a table string with SearchType.Prefix, for
        // callers that pass none.
        return this.ListObjects(bucketName, prefix, delimiter, onBucketListing, new ListOptions(StringTable.GetString173(), SearchType.Prefix), progress);
    }

    /// <summary>
    /// Loads every page, then registers each listed object's owner as a known principal before
    /// returning.
    /// </summary>
    public ObjectSet ListObjects(string bucketName, string prefix, string delimiter, Fn<ReadOnlyList<string>, List<ObjectSummary>, ListOptions, bool, bool> onBucketListing, ListOptions options, ProgressCallback progress)
    {
        ObjectSet result = LoadAllObjects(bucketName, prefix, delimiter, onBucketListing, options, progress);
        foreach (ObjectSummary entry in result.Items)
        {
            this._AddKnownPrincipal(entry.Owner);
        }
        return result;
    }

    public VersionSet ListVersions(string bucketName, string prefix, string delimiter, Fn<ReadOnlyList<string>, List<ObjectSummary>, ListOptions, bool, bool> onBucketListing, ListOptions options, ProgressCallback progress)
    {
        VersionSet result = LoadVersions(bucketName, prefix, delimiter, onBucketListing, options, progress);
        foreach (ObjectSummary entry in result.Items)
        {
            this._AddKnownPrincipal(entry.Owner);
        }
        return result;
    }

    /// <summary>
    /// Pages through object versions 1000 at a time until the server stops reporting truncation or
    /// the callback asks to stop. Versions gather across pages, while common prefixes are kept once
    /// each in first-seen order. With a callback, after each page the items gathered so far, sorted
    /// by key, are passed along with that page's prefixes and a flag that is true on the last page.
    /// If the callback returns true, the loop ends early and the items gathered so far are
    /// returned.
    /// </summary>
    public VersionSet LoadVersions(string bucketName, string prefix, string delimiter, Fn<ReadOnlyList<string>, List<ObjectSummary>, ListOptions, bool, bool> onBucketListing, ListOptions options, ProgressCallback progress)
    {
        List<ObjectSummary> allItems = new List<ObjectSummary>();
        List<string> allCommonPrefixes = new List<string>();
        string nextMarker = null;
        string nextVersionIdMarker = null;
        bool skipAll = false;
        ListVersionsResult result;
        do
        {
            result = LoadVersionList(bucketName, prefix, nextMarker, nextVersionIdMarker, 1000, delimiter, progress);
            // A null page is replaced by an empty, non-truncated result, which ends the loop after
            // this pass.
            if (result == null)
            {
                result = new ListVersionsResult(bucketName, prefix, nextMarker, nextVersionIdMarker, null, null, 0, false, delimiter, new List<RemoteFileItem>(), new List<string>());
            }

            foreach (RemoteFileItem entry in result.Versions)
            {
                allItems.Add(entry);
            }
            // Once set, skipAll stays true: it latches when any page returns no versions, or when
            // nothing has been gathered yet, as at the check below.
            skipAll |= 0 == result.Versions.Count;
            foreach (string Prefix in result.CommonPrefixes)
            {
                if (!allCommonPrefixes.Contains(Prefix))
                    allCommonPrefixes.Add(Prefix);
            }

            nextMarker = result.NextKeyMarker;
            nextVersionIdMarker = result.NextVersionIdMarker;
            // Fallback marker for a truncated page that carries no NextKeyMarker. Example: a
            // truncated page of 1000 versions continues from the key of the 1000th; a page with no
            // versions continues from the last common prefix gathered.
            if (result.IsTruncated && nextMarker == null)
            {
                if (result.Versions.Count > 0)
                {
                    nextMarker = ((ObjectSummary)result.Versions[result.Versions.Count - 1]).Key;
                }
                else if (allCommonPrefixes.Count > 0)
                {
                    nextMarker = allCommonPrefixes[allCommonPrefixes.Count - 1];
                }
            }
            skipAll |= 0 == allItems.Count;

            if (null != onBucketListing)
            {
                allItems.Sort(CompareByKey);
                // The callback runs only when there is something to report or skipAll has latched,
                // so an empty page still reaches it once a page has come back empty.
                if (0 < allItems.Count + result.CommonPrefixes.Count || skipAll)
                {
                    if (onBucketListing.Invoke(result.CommonPrefixes, allItems, options, !result.IsTruncated))
                        break;
                }
            }
        } while (result.IsTruncated);

        // Every gathered item was added from result.Versions, which holds RemoteFileItem objects,
        // so this cast holds for each of them.
        List<RemoteFileItem> versions = new List<RemoteFileItem>();
        foreach (ObjectSummary item in allItems)
        {
            versions.Add((RemoteFileItem)item);
        }
        return new VersionSet(versions, allCommonPrefixes);
    }

    /// <summary>
    /// Builds the query for one page of versions. The first parameter is always present with a null
    /// value. Empty markers and a maxKeys of 0 are left out, while an empty prefix or delimiter is
    /// still sent.
    /// </summary>
    private ListVersionsResult LoadVersionList(string bucketName, string prefix, string keyMarker, string versionIdMarker, int maxKeys, string delimiter, ProgressCallback progress)
    {
        ChunkMetadata parameters = new ChunkMetadata();
        parameters[StringTable.GetString174()] = null;
        if (prefix != null)
        {
            parameters[StringTable.GetString175()] = prefix;
        }
        if (!string.IsNullOrEmpty(keyMarker))
        {
            parameters[StringTable.GetString176()] = keyMarker;
        }
        if (!string.IsNullOrEmpty(versionIdMarker))
        {
            parameters[StringTable.GetString177()] = versionIdMarker;
        }
        if (maxKeys != 0)
        {
            parameters[StringTable.GetString178()] = maxKeys.ToString();
        }
        if (delimiter != null)
        {
            parameters[StringTable.GetString179()] = delimiter;
        }
        LogFacade.InfoFormat(StringTable.GetString180(), new object[] { bucketName, prefix, keyMarker, maxKeys, delimiter });
        WalrusResponse response = ExecuteRequestGeneral(bucketName, null, (x, y) => x.SendWithHeaders(y, bucketName, parameters, progress), null);
        // A null response is replaced by an empty 204. That is not 200, so it falls through to the
        // cancelled check or to CreateException below.
        if (response == null)
        {
            response = new WalrusResponse(HttpStatusCodes.NoContent, new ChunkMetadata(), new MemoryStream());
        }
        LogFacade.InfoFormat(StringTable.GetString181(), new object[] { bucketName, prefix, keyMarker, maxKeys, delimiter, response.StatusCode.Code });

        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            string text = response.ResponseText;
            // Before parsing, each regex match is rewritten by EscapeLineBreaks so that carriage
            // returns and line feeds inside the matched text become encoded characters. The reader
            // then skips character checking, ignores DTDs and has no resolver.
            text = Regex.Replace(text, StringTable.GetString182(), EscapeLineBreaks, RegexOptions.Singleline);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.CheckCharacters = false;
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (XmlReader stream = XmlReader.Create(ObjectTypeChecks.CreateStringReader(text), settings))
            {
                return ListVersionsResult.Parse(stream);
            }
        }

        // When a failed page coincides with a cancelled progress, an empty non-truncated result is
        // returned instead of throwing, so LoadVersions ends quietly.
        if (progress != null && progress.Cancelled)
            return new ListVersionsResult(bucketName, prefix, keyMarker, versionIdMarker, null, null, maxKeys, false, delimiter, new List<RemoteFileItem>(), new List<string>());

        Exception ex = ChunkStore.CreateException(response);
        LogFacade.Error(string.Format(StringTable.GetString183(), new object[] { bucketName, prefix, keyMarker, maxKeys, delimiter }), ex);
        throw ex;
    }

    /// <summary>
    /// For a chunked key, each chunk listed in the map is deleted and the map object is deleted
    /// last. If a chunk delete throws, the loop stops and the map object is left in place. The
    /// version argument applies only to keys that are not chunked.
    /// </summary>
    public void DeleteObject(string bucketName, string key, string version)
    {
        if (!chunkManager.IsChunked(bucketName, key))
        {
            DeleteSingleObject(bucketName, key, version);
        }
        else
        {
            string mapKey = chunkManager.GetMapKey(key);
            List<string> chunkKeys = chunkManager.GetChunkKeys(bucketName, mapKey);
            foreach (string chunkKey in chunkKeys)
            {
                DeleteSingleObject(bucketName, chunkKey, null);
            }
            DeleteSingleObject(bucketName, mapKey, null);
        }
    }

    /// <summary>
    /// Skips the chunk lookup and deletes exactly the key given, such as a single chunk or manifest
    /// object.
    /// </summary>
    public void DeleteRawObject(string bucketName, string key, string version)
    {
        DeleteSingleObject(bucketName, key, version);
    }

    /// <summary>
    /// Only 204 counts as success here. Any other status, including 200, becomes an exception.
    /// </summary>
    private void DeleteSingleObject(string bucketName, string key, string version)
    {
        LogFacade.InfoFormat(StringTable.GetString184(), bucketName, key);

        WalrusResponse response = ExecuteRequestGeneral(bucketName, key, (x, y) => x.PutObjectTagging(y, bucketName, key, version), null);
        LogFacade.InfoFormat(StringTable.GetString185(), bucketName, key, response.StatusCode.Code);

        if (response.StatusCode.Equals(HttpStatusCodes.NoContent))
        {
            return;
        }

        Exception ex = ChunkStore.CreateException(response);
        LogFacade.Error(string.Format(StringTable.GetString186(), bucketName, key), ex);
        throw ex;
    }

    /// <summary>
    /// Asks for a single key with a table-supplied delimiter. One object or one common prefix under
    /// the prefix is enough to return true.
    /// </summary>
    public bool PrefixExists(string bucketName, string prefix)
    {
        ListBucketResult result = this.LoadObjectList(bucketName, prefix, null, 1, StringTable.GetString1(), null);
        return result.CommonPrefixes.Count + result.Contents.Count > 0;
    }

    /// <summary>
    /// A null bucket returns false with null metadata and sends no request. For a chunked key the
    /// headers come from the map object, not from the chunks. The chunk map is fetched first, but
    /// its result is not used.
    /// </summary>
    public bool GetStorageObjectMetadata(string bucketName, string key, string versionId, out ChunkMetadata metadata)
    {
        if (null == bucketName)
        {
            metadata = null;
            return false;
        }

        if (!chunkManager.IsChunked(bucketName, key))
            return VersioningGetObjectMetadata(bucketName, key, versionId, out metadata);

        string mapKey = chunkManager.GetMapKey(key);
        chunkManager.GetChunkMap(bucketName, mapKey, null);
        return VersioningGetObjectMetadata(bucketName, mapKey, versionId, out metadata);
    }

    /// <summary>
    /// An empty key checks that the bucket appears in the caller's bucket list, and metadata is
    /// then an empty ChunkMetadata. For a real key, 200 returns the response headers, 404 returns
    /// false with empty metadata, and any other status throws.
    /// </summary>
    public bool VersioningGetObjectMetadata(string bucketName, string key, string versionId, out ChunkMetadata metadata)
    {
        LogFacade.InfoFormat(StringTable.GetString187(), bucketName, key);

        if (string.IsNullOrEmpty(key))
        {
            metadata = new ChunkMetadata();
            ListBucketsResult result = GetListBuckets();
            foreach (ObjectEntry entry in result)
            {
                if (entry.Name == bucketName)
                {
                    return true;
                }
            }
            return false;
        }

        WalrusResponse headResponse = ExecuteRequestGeneral(bucketName, key, (x, y) => x.ListObjectVersions(y, bucketName, key, versionId), null);

        LogFacade.InfoFormat(StringTable.GetString188(), bucketName, key, headResponse.StatusCode.Code);

        if (headResponse.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            metadata = headResponse.ResponseInfo;
            return true;
        }
        else if (headResponse.StatusCode.Equals(HttpStatusCodes.NotFound))
        {
            metadata = new ChunkMetadata();
            return false;
        }

        Exception headEx = ChunkStore.CreateException(headResponse);
        LogFacade.Error(string.Format(StringTable.GetString189(), bucketName, key), headEx);
        throw headEx;
    }

    /// <summary>
    /// For a chunked key, the map object's headers are returned, but FileSize is overwritten with
    /// the manifest's Size. At upload Size is set to the original input length, so callers see the
    /// logical length rather than the manifest object's length.
    /// </summary>
    public ChunkMetadata GetObjectMetadata(string bucketName, string key, string versionId)
    {
        if (!chunkManager.IsChunked(bucketName, key))
            return LoadObjectMetadata(bucketName, key, versionId);

        string mapKey = chunkManager.GetMapKey(key);
        ChunkManifest manifest = chunkManager.GetChunkMap(bucketName, mapKey, null);
        ChunkMetadata metadata = LoadObjectMetadata(bucketName, mapKey, versionId);
        metadata[HeaderNames.FileSize] = manifest.Size.ToString();
        return metadata;
    }

    /// <summary>
    /// Unlike VersioningGetObjectMetadata, a 404 here throws instead of returning false.
    /// </summary>
    public ChunkMetadata LoadObjectMetadata(string bucketName, string key, string versionId)
    {
        LogFacade.InfoFormat(StringTable.GetString190(), bucketName, key);
        WalrusResponse response = ExecuteRequestGeneral(bucketName, key, (x, y) => x.ListObjectVersions(y, bucketName, key, versionId), null);
        LogFacade.InfoFormat(StringTable.GetString191(), bucketName, key, response.StatusCode.Code);

        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            return new ChunkMetadata(response.ResponseInfo);
        }

        Exception ex = ChunkStore.CreateException(response);
        LogFacade.Error(string.Format(StringTable.GetString192(), bucketName, key), ex);
        throw ex;
    }

    /// <summary>
    /// Returns null at once if progress is already cancelled. A key that is not chunked goes to the
    /// single-object overload and the password is ignored. A chunked key is read as one stream over
    /// all its chunks. Decryption is applied first and decompression over it, the reverse of
    /// upload, where the gzip stream writes into the encrypting stream.
    /// </summary>
    public Stream VersioningGetObject(string bucketName, string key, string versionId, bool flag, string password, ProgressCallback progress)
    {
        if (null != progress && progress.Cancelled)
        {
            return null;
        }

        if (!chunkManager.IsChunked(bucketName, key))
        {
            return VersioningGetObject(bucketName, key, versionId, flag, progress);
        }

        string mapKey = chunkManager.GetMapKey(key);
        ChunkManifest manifest = chunkManager.GetChunkMap(bucketName, mapKey, null);
        ChunkedObjectStream chunkStream = new ChunkedObjectStream(this, bucketName, key, manifest);
        Stream plainStream;
        if (manifest.EncryptionInfo != null && manifest.EncryptionInfo.Algo != EncryptionAlgorithm.None)
        {
            // The key is derived from the password at the key size recorded in the manifest. When
            // the manifest stores a hash, a mismatch throws InvalidKeyException before any chunk
            // data is read.
            byte[] keyBytes = KeyDeriver.DeriveKey(password, manifest.EncryptionInfo.KeySize);
            if (manifest.EncryptionInfo.Hash != null && !KeyDeriver.HashesEqual(KeyDeriver.ComputeHash(keyBytes), manifest.EncryptionInfo.Hash))
                throw new InvalidKeyException(string.Format(Resources.strInvalidDecryptionPassword, StringTable.GetString1() + bucketName + StringTable.GetString1() + key));
            plainStream = new DecryptingStream(chunkStream, manifest.EncryptionInfo.Algo, keyBytes, manifest.EncryptionInfo.IV);
        }
        else
        {
            plainStream = chunkStream;
        }

        if (manifest.CompressionInfo != null)
        {
            return new DecompressingStream(plainStream);
        }
        return plainStream;
    }

    /// <summary>
    /// On 200, a compression header equal to the value written at upload wraps the body in
    /// DecompressingStream. Other bodies are returned as received. Any non-200 status throws.
    /// </summary>
    public Stream VersioningGetObject(string bucketName, string key, string versionId, bool flag, ProgressCallback progress)
    {
        LogFacade.InfoFormat(StringTable.GetString193(), bucketName, key, flag);
        WalrusResponse response = ExecuteRequestGeneral(bucketName, key, (x, y) => x.GetObjectWithOptions(y, bucketName, key, versionId, flag, progress), progress);
        LogFacade.InfoFormat(StringTable.GetString194(), new object[] { bucketName, key, flag, response.StatusCode.Code });

        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            if (_transparentChunks && response.ResponseInfo.ContainsKey(HeaderNames.Compression) &&
                response.ResponseInfo[HeaderNames.Compression] == StringTable.GetString25())
            {
                return new DecompressingStream(response.DataStream);
            }
            return response.DataStream;
        }

        Exception ex = ChunkStore.CreateException(response);
        LogFacade.Error(string.Format(StringTable.GetString195(), bucketName, key), ex);
        throw ex;
    }

    public void SaveObject(string bucketName, string key, string strText, ProgressCallback progress)
    {
        // The text is encoded as UTF-8 and stored with empty metadata, taking the same route as
        // byte-array uploads.
        this.SaveObject(bucketName, key, new ChunkMetadata(), Encoding.UTF8.GetBytes(strText), progress);
    }

    public void SaveObject(string bucketName, string key, ChunkMetadata metadata, byte[] bytes, ProgressCallback progress)
    {
        // Each call of this factory returns a new MemoryStream over the same bytes, so the data
        // can be read again from the start; it is reported as seekable.
        Fn<Stream> onWriteStream = () => new MemoryStream(bytes);
        this.SaveObject(bucketName, key, metadata, onWriteStream, true, bytes.Length, progress);
    }

    public void SaveObject(string bucketName, string key, ChunkMetadata metadata, string file, ProgressCallback progress)
    {
        LogFacade.InfoFormat(StringTable.GetString196(), bucketName, key, file);

        // The file is opened only when the factory is called, with read/write sharing. Its length
        // is taken from the file info before the upload starts.
        Fn<Stream> onWriteStream = () => LongPathFile.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        this.SaveObject(bucketName, key, metadata, onWriteStream, true, new LongPathFileInfo(file).Length, progress);

        LogFacade.InfoFormat(StringTable.GetString197(), bucketName, key, file);
    }

    public void SaveObject(string bucketName, string key, ChunkMetadata metadata, Stream stream, long length, ProgressCallback progress)
    {
        // Every call of this factory returns the caller's stream object, so the upload is told it
        // cannot seek. The caller keeps ownership of the stream and its position.
        Fn<Stream> onWriteStream = () => stream;
        this.SaveObject(bucketName, key, metadata, onWriteStream, false, length, progress);
    }

    public void SaveObject(string bucketName, string key, ChunkMetadata metadata, Fn<Stream> onWriteStream, long length, ProgressCallback progress)
    {
        SaveObject(bucketName, key, metadata, onWriteStream, true, length, progress);
    }

    /// <summary>
    /// Chooses between a plain single upload, a single upload compressed in advance, and a chunked
    /// upload with a manifest. An already cancelled progress returns before any request is sent. A
    /// progress cancelled during the upload leads to deletion of what was written.
    /// </summary>
    private void SaveObject(string bucketName, string key, ChunkMetadata metadata, Fn<Stream> onWriteStream, bool canSeek, long length, ProgressCallback progress)
    {
        if (progress != null)
        {
            if (progress.Cancelled)
            {
                return;
            }
        }

        bool useChunks = false;
        // Chunking is considered only when chunking is enabled and the input reaches the chunk
        // size, or when compression or encryption is on.
        if (_chunkSettings != null && _chunkSettings.UseChunks &&
            (length >= _chunkSettings.Size || _compressionFlag || _encryptionSetting.UseEncryption))
        {
            // Chunking is turned back off only for a key ending with the table suffix that also
            // has length 0. The same key with any content is still chunked.
            useChunks = !(key != null && key.EndsWith(StringTable.GetString1())) || length != 0;
        }

        if (!useChunks)
        {
            if (CompressionFlag)
            {
                CompressingStream gzipProgress = null;
                MemoryStream tempStream = null;
                Stream tempFileStream = null;
                long compressedLength = 0;
                metadata = metadata ?? new ChunkMetadata();

                // The compression marker tells downloads to decompress. The original, uncompressed
                // length is stored under the header named by AmzDateAuthHeader.
                metadata[HeaderNames.Compression] = StringTable.GetString25();
                metadata[StorageConstants.HeaderNames.AmzDateAuthHeader] = length.ToString();

                ProgressReporter ChangedFileProgress = new ProgressReporter();
                ((ProgressCallback)ChangedFileProgress).AddProgressHandler(delegate(object Sender, ProgressEventArgs Args)
                {
                    if (null != progress)
                    {
                        // Compression counts as the first half of the upload's progress. Example:
                        // length 200 with 50 of 100 bytes processed gives 50 / 100 / 2 = 0.25, and
                        // 200 × 0.25 = 50 is reported.
                        double Percents = Convert.ToDouble(ChangedFileProgress.ProcessedBytes) / ChangedFileProgress.TotalBytes / 2d;
                        long ChangedProgress = Convert.ToInt64(length * Percents);
                        progress.ReportProgress(ChangedProgress);
                    }
                });
                if (null != progress)
                    progress.AddCancelHandler(delegate(object Sender, EventArgs Args) { ((ProgressCallback)ChangedFileProgress).Cancel(); });

                try
                {
                    // Inputs longer than 104857600 bytes are compressed into a temporary file, and
                    // smaller ones into memory. Either way the compressed length is known before
                    // the upload starts.
                    if (length > 104857600L)
                    {
                        string tempFileName = TempFileNames.Create();
                        try
                        {
                            using (Stream fileStream = LongPathFile.Create(tempFileName))
                            {
                                gzipProgress = new CompressingStream(fileStream);
                                ObjectTypeChecks.CopyStream(onWriteStream.Invoke(), gzipProgress, 65536, ChangedFileProgress, null);
                                gzipProgress.Finish();
                            }
                        }
                        catch (Exception)
                        {
                            // If compression fails, a lock still held on the temporary file is
                            // released and the original exception is rethrown. Errors from
                            // releasing the lock are ignored.
                            try
                            {
                                if (LongPathFile.IsLocked(tempFileName)) LongPathFile.Release(tempFileName);
                            }
                            catch { }
                            throw;
                        }
                        // The file is reopened with DeleteOnClose, so closing this stream in the
                        // finally block below also removes the temporary file.
                        tempFileStream = new LongPathFileStream(tempFileName, FileMode.Open, FileAccess.Read, FileShare.Read, 65536, FileOptions.DeleteOnClose | FileOptions.SequentialScan);
                        compressedLength = tempFileStream.Length;
                        SaveSingleObject(bucketName, key, metadata, () => tempFileStream, canSeek, compressedLength, progress);

                        // Only a ByteCountingSource is told the bytes sent, and it receives the
                        // compressed length, not the original length.
                        if (progress is ByteCountingSource)
                            ((ByteCountingSource)progress).ReportDataBytesSent(compressedLength);
                    }
                    else
                    {
                        tempStream = new MemoryStream();
                        gzipProgress = new CompressingStream(tempStream);
                        ObjectTypeChecks.CopyStream(onWriteStream.Invoke(), gzipProgress, 65536, ChangedFileProgress, null);
                        gzipProgress.Finish();
                        tempStream.Position = 0;
                        tempFileStream = tempStream;
                        compressedLength = tempStream.Length;
                        SaveSingleObject(bucketName, key, metadata, () => tempFileStream, canSeek, compressedLength, progress);
                        if (progress is ByteCountingSource)
                            ((ByteCountingSource)progress).ReportDataBytesSent(compressedLength);
                    }
                }
                finally
                {
                    // Each stream that was created is closed, whether the upload succeeded or not.
                    // Closing the temporary file stream deletes the file.
                    if (null != gzipProgress)
                    {
                        gzipProgress.Close();
                    }
                    if (null != tempFileStream)
                    {
                        tempFileStream.Close();
                    }
                    if (null != tempStream)
                    {
                        tempStream.Close();
                    }
                }
            }
            else
            {
                SaveSingleObject(bucketName, key, metadata, onWriteStream, canSeek, length, progress);
                if (progress is ByteCountingSource)
                    ((ByteCountingSource)progress).ReportDataBytesSent(length);
            }
        }
        else
        {
            long remaining = length;
            // Checked before anything is written, so an invalid chunk size uploads nothing and
            // leaves no marker behind.
            if (_chunkSettings.SizeKbytes <= 0)
            {
                throw ClientLibException.Create(Resources.strFormatInvalidChunkSizekB, _chunkSettings.SizeKbytes);
            }
            uint count = 0;
            long length_compressed = 0;

            var cm = new ChunkManifest();
            // Size holds the original input length, before compression or encryption.
            // GetObjectMetadata later reports it as FileSize.
            cm.Size = length;
            cm.Key = key;
            if (CompressionFlag)
                cm.CompressionInfo = new ChunkCompressionInfo(ChunkCompressionInfo.CompressionAlgorithm.GZip);

            Stream baseStream = null;
            Stream uploadStream = null;

            bool compress = false;
            var headKey = ChunkMapper.GetUploadMarkerKey(key);
            // The buffer is sized for two chunks, or for twice the input when the input is smaller
            // than a chunk. Example: a chunk size of 5,000,000 and a length of 1,200 give a
            // 2,400-byte starting capacity.
            var chunkSize = (length >= _chunkSettings.Size) ? (int)_chunkSettings.Size : (int)length;

            using (var chunkBuffer = new MemoryStream(chunkSize * 2))
            using (var chunker = new ChunkReader(chunkBuffer, _chunkSettings.Size, length))
            {
                CompressingStream gzipStream = null;
                EncryptingStream cryptoStream = null;
                StringCollection addedChunks = new StringCollection();
                try
                {
                    // Bytes flow from the source through the optional gzip stream, then the
                    // optional encrypting stream, into chunkBuffer. The ChunkReader cuts finished
                    // chunks out of that buffer.
                    if (EncryptionSetting.UseEncryption)
                    {
                        cryptoStream = new EncryptingStream(chunkBuffer, EncryptionSetting.Algorithm, EncryptionSetting.Key);
                        baseStream = cryptoStream;
                        cm.EncryptionInfo = new ChunkEncryptionInfo(cryptoStream.Algorithm);
                        // The key size is stored in bits, for example a 32-byte key gives 256,
                        // together with the IV. A download needs both to derive the key and
                        // decrypt.
                        cm.EncryptionInfo.KeySize = EncryptionSetting.Key.Length * 8;
                        cm.EncryptionInfo.IV = cryptoStream.IV;
                    }
                    else
                    {
                        baseStream = chunkBuffer;
                    }
                    if (CompressionFlag)
                    {
                        gzipStream = new CompressingStream(baseStream);
                        uploadStream = gzipStream;
                    }
                    else
                    {
                        uploadStream = baseStream;
                    }

                    Stream sourceStream = onWriteStream();
                    int Percent = 0;
                    ProgressCallback chunkProgress = new ProgressReporter();
                    // Progress comes from the source position, or from length minus remaining when
                    // the source cannot seek. The percentage is kept between calls and lowered by
                    // one when positive, so a fully copied source reports 99. Example: 500 of 1000
                    // bytes gives 50, reported as 49.
                    chunkProgress.AddProgressHandler(delegate(object Sender, ProgressEventArgs Args)
                    {
                        if (null != progress)
                        {
                            long currentPosition;
                            if (sourceStream.CanSeek)
                            {
                                currentPosition = sourceStream.Position;
                            }
                            else
                            {
                                currentPosition = length - remaining;
                            }
                            if (length > 0 && currentPosition > 0)
                            {
                                Percent = Convert.ToInt32(Math.Round(100d * currentPosition / length, 0));
                            }
                            if (0 < Percent)
                                Percent--;
                            ProgressEventArgs WalrusProgress = ProgressEventArgs.Create(Percent, currentPosition, length);
                            progress.ReportProgress(WalrusProgress);
                        }
                    });
                    if (null != progress)
                        progress.AddCancelHandler(delegate(object Sender, EventArgs Args) { chunkProgress.Cancel(); });

                    bool isFinalRead = false;
                    while (!isFinalRead)
                    {
                        // Copies at most one chunk's worth of source bytes, and no more than
                        // remaining. When remaining reaches zero or below, this is the final pass.
                        long chunkLength = ChunkReader.CopyChunk(sourceStream, uploadStream, _chunkSettings.Size, remaining, chunkProgress);
                        remaining -= chunkLength;
                        if (remaining <= 0)
                            isFinalRead = true;
                        if (isFinalRead)
                        {
                            // On the final pass, the gzip trailer and the last encrypted block are
                            // flushed into the buffer. Only after that is the remainder taken, so
                            // no trailing bytes are lost.
                            if (CompressionFlag) gzipStream.Finish();
                            if (EncryptionSetting.UseEncryption)
                                cryptoStream.FlushFinalBlock();
                        }
                        chunker.MarkBoundary();
                        List<Stream> allChunks = chunker.GetChunks();
                        // Compression can leave less than a full chunk in the buffer; in that case
                        // nothing is uploaded and reading continues.
                        if (!isFinalRead && allChunks.Count == 0)
                        {
                            continue;
                        }

                        if (isFinalRead)
                        {
                            Stream lastChunk = chunker.GetRemainder();
                            if (lastChunk != null && lastChunk.Length > 0)
                                allChunks.Add(lastChunk);
                        }

                        // Small compressed, unencrypted data that fits in a single chunk on the
                        // first and final pass is stored under the key itself with the compression
                        // marker. No marker object or manifest is written for it.
                        if (_transparentChunks && count == 0 && isFinalRead && CompressionFlag && allChunks.Count <= 1
                            && !EncryptionSetting.UseEncryption)
                        {
                            compress = true;
                        }

                        foreach (Stream currentStream in allChunks)
                        {
                            if (0 == currentStream.Length)
                                break;
                            count++;
                            long LengthOfChunk = currentStream.Length;

                            string chunkName;
                            if (compress)
                            {
                                chunkName = key;

                                metadata = metadata ?? new ChunkMetadata();
                                metadata[HeaderNames.Compression] = StringTable.GetString25();
                                metadata[StorageConstants.HeaderNames.AmzDateAuthHeader] = length.ToString();
                            }
                            else
                            {
                                // Before the first numbered chunk, an empty marker object is
                                // written with no stream and length 0. It stays in place until the
                                // completed manifest is saved after the loop.
                                if (1 == count)
                                {
                                    SaveSingleObject(bucketName, headKey, null, null, true, 0L, chunkProgress);
                                    addedChunks.Add(headKey);
                                }
                                chunkName = ChunkMapper.GetChunkName(key, count);
                            }

                            if (!addedChunks.Contains(chunkName))
                            {
                                // Chunk names go to the front of the cleanup list while the marker
                                // and manifest keys are added at the end. On cancellation the
                                // chunks are deleted newest first, before the marker and the
                                // manifest.
                                addedChunks.Insert(0, chunkName);
                            }
                            SaveSingleObject(bucketName, chunkName, metadata, () => currentStream, canSeek, LengthOfChunk, chunkProgress);
                            length_compressed += LengthOfChunk;
                            if (progress is ByteCountingSource)
                                ((ByteCountingSource)progress).ReportDataBytesSent(length_compressed);

                            if (!compress)
                            {
                                if (CompressionFlag)
                                {
                                    // CompressedSize gathers the stored bytes of every chunk,
                                    // while Size keeps the original length.
                                    cm.CompressionInfo.CompressedSize += LengthOfChunk;
                                }
                                cm.AddNode(new ChunkNode(chunkName, LengthOfChunk));
                                cm.ChunkCount = count;

                                // The manifest is rewritten after every chunk with Completed still
                                // unset, so a partly uploaded object already has a map listing the
                                // chunks written so far.
                                using (MemoryStream mapStream = cm.GetMapStream())
                                {
                                    string mapKey = ChunkMapper.GetManifestKey(key);
                                    SaveSingleObject(bucketName, mapKey, metadata, () => mapStream, canSeek, mapStream.Length, chunkProgress);
                                    if (!addedChunks.Contains(mapKey))
                                        addedChunks.Add(mapKey);
                                }
                            }
                        }

                        // Complete on the final pass and Reset otherwise, so the buffer is ready
                        // for the next chunk's bytes.
                        if (isFinalRead) chunker.Complete();
                        else chunker.Reset();
                    }
                }
                finally
                {
                    if (null != gzipStream)
                        gzipStream.Dispose();

                    if (null != cryptoStream)
                        cryptoStream.Dispose();

                    // On cancellation, each key written so far is deleted through DeleteObject. A
                    // failed delete is only logged so that the other keys are still removed.
                    if (null != progress && progress.Cancelled)
                    {
                        foreach (string addedChunk in addedChunks)
                        {
                            try
                            {
                                DeleteObject(bucketName, addedChunk, null);
                            }
                            catch
                            {
                                LogFacade.DebugFormat(StringTable.GetString198(), addedChunk);
                            }
                        }
                    }
                }
            }

            // After all chunks are uploaded, the manifest is written one last time with Completed
            // set. Only then is the marker object deleted.
            if (!compress)
            {
                cm.ChunkCount = count;
                cm.Completed = true;

                using (MemoryStream mapStream = cm.GetMapStream())
                {
                    SaveSingleObject(bucketName, ChunkMapper.GetManifestKey(key), metadata, () => mapStream, canSeek, mapStream.Length, progress);
                }

                DeleteObject(bucketName, headKey, null);
            }
        }

        // A cancelled progress also removes the target key itself, ignoring any error, after the
        // chunk cleanup above has run.
        if (null != progress && progress.Cancelled)
        {
            try
            {
                DeleteObject(bucketName, key, null);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Uploads one object straight to the endpoint with RequestStyle.Rest, without the redirect
    /// handling in ExecuteRequestGeneral. Only 200 counts as success. The headers set below are
    /// written to a new ChunkMetadata built from the caller's.
    /// </summary>
    private void SaveSingleObject(string bucketName, string key, ChunkMetadata metadata, Fn<Stream> onWriteStream, bool canSeek, long length, ProgressCallback progress)
    {
        LogFacade.InfoFormat(StringTable.GetString199(), bucketName, key);

        metadata = metadata ?? new ChunkMetadata();
        metadata = new ChunkMetadata(metadata);

        // With this protocol, a Content-MD5 header is added. A seekable stream is hashed and
        // rewound to position 0 so the upload starts from the beginning. A stream that cannot seek
        // gets only a warning and no header.
        if (UseGoogleProtocol)
        {
            if (null == onWriteStream)
            {
                // With no body factory, as for the empty marker object, a fixed 16-byte digest
                // from this table is sent instead of hashing a stream.
                byte[] md5Bytes = new byte[] { 0xD4, 0x1D, 0x8C, 0xD9, 0x8F, 0x00, 0xB2, 0x04, 0xE9, 0x80, 0x09, 0x98, 0xEC, 0xF8, 0x42, 0x7E };
                metadata[HeaderNames.ContentMd5] = Convert.ToBase64String(md5Bytes);
                LogFacade.Debug(string.Format(Resources.strCalculedMD5, ObjectTypeChecks.ToHex(md5Bytes)));
            }
            else
            {
                Stream stream = onWriteStream();
                if (!stream.CanSeek)
                {
                    LogFacade.Warn(Resources.strCalculatingMD5HashForNonSeakableStreamIsNotImplmented);
                }
                else
                {
                    byte[] md5Bytes = ObjectTypeChecks.ComputeMd5(stream);
                    metadata[HeaderNames.ContentMd5] =
                        Convert.ToBase64String(md5Bytes);
                    LogFacade.Debug(string.Format(Resources.strCalculedMD5, ObjectTypeChecks.ToHex(md5Bytes)));
                    stream.Position = 0;
                }
            }
        }

        Exception exception = null;
        // FileSize always carries the length passed in: for a chunk that is the chunk's stored
        // size, and for a manifest it is the manifest stream's length.
        metadata[HeaderNames.FileSize] = length.ToString();
        WalrusResponse response = _endPoint.PutObjectFromFactory(RequestStyle.Rest, bucketName, key, metadata, onWriteStream, canSeek, progress);
        if (!response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            exception = ChunkStore.CreateException(response);
            LogFacade.Error(string.Format(StringTable.GetString201(), bucketName, key), exception);
            throw exception;
        }
        LogFacade.InfoFormat(StringTable.GetString200(), bucketName, key, response.StatusCode.Code);
    }

    /// <summary>
    /// Public entry point that stores exactly the bytes given under the key. There is no chunking
    /// or compression.
    /// </summary>
    public void UploadStream(string bucketName, string key, ChunkMetadata metadata, Fn<Stream> onWriteStream, bool canSeek, long length, ProgressCallback progress)
    {
        SaveSingleObject(bucketName, key, metadata, onWriteStream, canSeek, length, progress);
    }

    /// <summary>
    /// The ACL is read before the object is copied onto itself with replaced metadata and written
    /// back after the copy. Whatever ACL the copy leaves is therefore replaced by the one read
    /// beforehand. If a later step throws, the metadata may already be replaced while the ACL is
    /// not restored.
    /// </summary>
    public CopyResult UpdateObjectMetadata(string bucketName, string key, ChunkMetadata metadata)
    {
        LogFacade.InfoFormat(StringTable.GetString202(), bucketName, key);
        CopyResult result = null;
        try
        {
            AclTree acl = GetObjectACL(bucketName, key, null);
            result = CopyObject(bucketName, key, null, bucketName, key, MetadataDirective.Replace, metadata, null);
            SetObjectACL(bucketName, key, null, acl);
            LogFacade.InfoFormat(StringTable.GetString203(), bucketName, key);
        }
        catch (Exception ex)
        {
            LogFacade.Error(string.Format(StringTable.GetString204(), bucketName, key), ex);
            throw;
        }
        return result;
    }

    public CopyResult CopyObject(string sourceBucket, string sourceKey, string destinationBucket, string destinationKey)
    {
        return CopyObject(sourceBucket, sourceKey, null, destinationBucket, destinationKey, (string)null);
    }

    public CopyResult CopyObject(string sourceBucket, string sourceKey, string versionId, string destinationBucket, string destinationKey)
    {
        return CopyObject(sourceBucket, sourceKey, versionId, destinationBucket, destinationKey, (string)null);
    }

    public CopyResult CopyObject(string sourceBucket, string sourceKey, string versionId, string destinationBucket, string destinationKey, string contentMd5)
    {
        return CopyObject(sourceBucket, sourceKey, versionId, destinationBucket, destinationKey, contentMd5, null);
    }

    /// <summary>
    /// Builds the metadata to send from the optional Content-MD5 and the caller's entries. A caller
    /// entry with the same name overrides the MD5 entry. Metadata is copied from the source unless
    /// a version id is given: then the directive becomes Replace, and with no MD5 and no metadata
    /// the null metadata lets CopySingleObject reuse that version's headers.
    /// </summary>
    public CopyResult CopyObject(string sourceBucket, string sourceKey, string versionId, string destinationBucket, string destinationKey, string contentMd5, ChunkMetadata metadata)
    {
        ChunkMetadata metadataCopy = null;

        if (null != contentMd5)
        {
            metadataCopy = new ChunkMetadata();
            metadataCopy[StorageConstants.HeaderNames.ContentMd5Header] = contentMd5;
        }

        if (null != metadata)
        {
            metadataCopy = metadataCopy ?? new ChunkMetadata();

            foreach (KeyValuePair<string, string> kvp in metadata)
            {
                metadataCopy[kvp.Key] = kvp.Value;
            }
        }

        MetadataDirective metaDataDirective = MetadataDirective.Copy;

        if (!string.IsNullOrEmpty(versionId))
        {
            metaDataDirective = MetadataDirective.Replace;
        }

        return this.CopyObject(sourceBucket, sourceKey, versionId, destinationBucket, destinationKey, metaDataDirective, metadataCopy, null);
    }

    public CopyResult CopyObject(string sourceBucket, string sourceKey, string destinationBucket, string destinationKey, ChunkMetadata metaData)
    {
        return CopyObject(sourceBucket, sourceKey, null, destinationBucket, destinationKey, metaData);
    }

    /// <summary>
    /// Always uses Replace, so the destination gets exactly the metadata given here.
    /// </summary>
    public CopyResult CopyObject(string sourceBucket, string sourceKey, string versionId, string destinationBucket, string destinationKey, ChunkMetadata metaData)
    {
        return CopyObject(sourceBucket, sourceKey, versionId, destinationBucket, destinationKey, MetadataDirective.Replace, metaData, null);
    }

    /// <summary>
    /// A key that is not chunked is copied with one request. A chunked key has each chunk copied to
    /// a name numbered from 1 under the destination key, then a completed manifest is written for
    /// the destination. The result returned is that of the last chunk copy, or null when the
    /// manifest has no chunks.
    /// </summary>
    private CopyResult CopyObject(string sourceBucket, string sourceKey, string sourceVersionId, string destinationBucket, string destinationKey, MetadataDirective metadataDirective, ChunkMetadata metadata, ProgressCallback progress)
    {
        if (!chunkManager.IsChunked(sourceBucket, sourceKey))
        {
            return this.CopySingleObject(sourceBucket, sourceKey, sourceVersionId, destinationBucket, destinationKey, metadataDirective, metadata, progress);
        }

        string mapKey = chunkManager.GetMapKey(sourceKey);
        ChunkManifest sourceManifest = chunkManager.GetChunkMap(sourceBucket, mapKey, progress);
        // The source names must be read before the renaming loop. The new list still holds the
        // same ChunkNode objects as the source manifest, and setting Name through a list indexer
        // compiles only for a class type.
        List<string> sourceChunks = sourceManifest.GetChunkNameList();
        CopyResult retVal = null;
        ChunkManifest targetManifest = new ChunkManifest();
        List<ChunkNode> nodes = new List<ChunkNode>(sourceManifest.Chunks);
        for (int i = 0; i < nodes.Count; i++)
        {
            nodes[i].Name = ChunkMapper.GetChunkName(destinationKey, (uint)(i + 1));
        }
        targetManifest.Key = destinationKey;
        targetManifest.CompressionInfo = sourceManifest.CompressionInfo;
        targetManifest.EncryptionInfo = sourceManifest.EncryptionInfo;
        targetManifest.Size = sourceManifest.Size;
        targetManifest.Chunks = nodes;
        targetManifest.ChunkCount = (uint)nodes.Count;
        for (int i = 0; i < sourceChunks.Count; i++)
        {
            retVal = this.CopySingleObject(sourceBucket, sourceChunks[i], null, destinationBucket, nodes[i].Name, metadataDirective, metadata, progress);
        }
        string targetMapKey = ChunkMapper.GetManifestKey(destinationKey);
        targetManifest.Completed = true;
        using (Stream mapStream = targetManifest.GetMapStream())
        {
            SaveSingleObject(destinationBucket, targetMapKey, metadata, () => mapStream, true, mapStream.Length, progress);
            _endPoint.CopyObject(this.RequestStyle, null, destinationBucket, destinationKey, destinationBucket, destinationKey, MetadataDirective.Copy, metadata, progress);
        }
        return retVal;
    }

    /// <summary>
    /// Copies one object. When a version id is given and the source and destination are the same
    /// bucket and key, the copy restores that version. If no metadata was supplied, the version's
    /// own headers are fetched and reused.
    /// </summary>
    private CopyResult CopySingleObject(string sourceBucket, string sourceKey, string sourceVersionId, string destinationBucket, string destinationKey, MetadataDirective metadataDirective, ChunkMetadata metadata, ProgressCallback progress)
    {
        LogFacade.InfoFormat(StringTable.GetString205(), new object[] { sourceBucket, sourceKey, destinationBucket, destinationKey });

        bool restoreVersion = !string.IsNullOrEmpty(sourceVersionId) &&
            string.Compare(sourceBucket, destinationBucket, StringComparison.InvariantCulture) == 0 &&
            string.Compare(sourceKey, destinationKey, StringComparison.InvariantCulture) == 0;
        if (restoreVersion && metadata == null)
        {
            WalrusResponse headResponse = ExecuteRequestGeneral(sourceBucket, sourceKey, (x, y) => x.ListObjectVersions(y, sourceBucket, sourceKey, sourceVersionId), progress);
            if (!(headResponse != null && headResponse.StatusCode == HttpStatusCodes.Ok))
            {
                LogFacade.InfoFormat(StringTable.GetString206(), sourceBucket, sourceKey, sourceVersionId);
                throw ChunkStore.CreateException(headResponse);
            }
            metadata = headResponse.ResponseInfo;
            // Transport, response and service-generated headers are dropped from the fetched
            // headers so that only stored object metadata is sent back with the copy.
            metadata.Remove(HeaderNames.ETag);
            metadata.Remove(HeaderNames.LastModified);
            metadata.Remove(HeaderNames.FileSize);
            metadata.Remove(HeaderNames.Server);
            metadata.Remove(HeaderNames.Date);
            metadata.Remove(HeaderNames.RequestId);
            metadata.Remove(HeaderNames.VersionId);
            metadata.Remove(StorageConstants.HeaderNames.MetaPrefixHeader);
            metadata.Remove(StorageConstants.HeaderNames.AuthorizationHeader);
            metadata.Remove(StorageConstants.HeaderNames.HostHeader);
            metadata.Remove(StorageConstants.HeaderNames.ContentLengthHeader);
            metadata.Remove(StorageConstants.HeaderNames.ContentEncodingHeader);
        }

        WalrusResponse response = ExecuteRequestGeneral(destinationBucket, destinationKey,
            (x, y) => x.CopyObject(y, sourceBucket, sourceKey, sourceVersionId, destinationBucket, destinationKey, metadataDirective, metadata, progress), progress);
        LogFacade.InfoFormat(StringTable.GetString207(), new object[] { sourceBucket, sourceKey, destinationBucket, destinationKey, response.StatusCode.Code });

        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            CopyObjectResult copyResult;
            using (XmlReader stream = response.ResponseStream)
            {
                copyResult = CopyObjectResult.Parse(stream);
            }
            if (copyResult.IsLatest)
            {
                throw new ClientLibException(copyResult.OwnerName);
            }
            return new CopyResult(copyResult.ETag, copyResult.LastModified);
        }

        Exception copyObjectException = ChunkStore.CreateException(response);
        LogFacade.Error(string.Format(StringTable.GetString208(), new object[] { sourceBucket, sourceKey, destinationBucket, destinationKey }), copyObjectException);
        throw copyObjectException;
    }

    /// <summary>
    /// Sends a request built by the callback, choosing addressing first and then following
    /// redirects. Path-style on the endpoint is used unless the style is not Rest, the bucket name
    /// is DNS-valid, the bucket's regional host resolves and the key is not a reserved table value.
    /// In that case the first attempt goes straight to the regional host. A null result or a 301 is
    /// retried on the regional host, and one 307 is followed to the Location host.
    /// </summary>
    internal WalrusResponse ExecuteRequestGeneral(string bucketName, string key, Fn<WalrusRequest, RequestStyle, WalrusResponse> request, ProgressCallback progress)
    {
        WalrusResponse response = null;
        // Builds a new request object for the given host with the endpoint's scheme and clock
        // skew, and runs the callback with virtual-host style. The callback may therefore run up
        // to three times for one call.
        Action<string> retryOnHost = host =>
        {
            WalrusRequest redirected = new WalrusRequest(_endPoint, new Uri(((WalrusClientBase)_endPoint).Endpoint().Scheme + StringTable.GetString266() + host + StringTable.GetString1()));
            redirected.SetClockSkew(_endPoint.ClockSkew);
            response = request.Invoke(redirected, RequestStyle.VHost);
        };
        string regionHost = bucketName + StringTable.GetString97() + StorageConstants.DefaultRegion;

        bool useVirtualHost = _requestStyle != RequestStyle.Rest && VerifyBucketName(bucketName, BucketNaming.ValidDNS) &&
            ObjectTypeChecks.HostExists(regionHost) && key != StringTable.GetString209();
        if (!useVirtualHost)
        {
            response = request.Invoke(_endPoint, RequestStyle.Rest);
        }

        if (response == null || response.StatusCode.Equals(HttpStatusCodes.MovedPermanently))
        {
            LogFacade.InfoFormat(StringTable.GetString210(), regionHost);
            retryOnHost(regionHost);
        }

        if (response != null && response.StatusCode.Equals(HttpStatusCodes.TemporaryRedirect))
        {
            string host = new Uri(response.ResponseInfo[HeaderNames.Location]).Host;
            LogFacade.InfoFormat(StringTable.GetString211(), host);
            retryOnHost(host);
        }
        return response;
    }

    /// <summary>
    /// Maps a response to an exception object, which callers then throw. A null response gives a
    /// generic ClientLibException. 407, 502 and 404 get typed exceptions carrying the body. 500,
    /// 503, 504 and 400 carry the response text, or the status when there is no text. Other
    /// statuses with empty text carry the status, and 403 is further split by the details entry.
    /// </summary>
    public static Exception CreateException(WalrusResponse response)
    {
        if (response == null)
        {
            return new ClientLibException(StringTable.GetString212());
        }

        HttpStatusCodes status = response.StatusCode;
        LogFacade.ErrorFormat(StringTable.GetString213(), status);
        LogFacade.Error(response.ResponseText);
        switch (status.Code)
        {
            case 407:
                return new Status407Exception(HttpStatusCodes.ProxyAuthenticationRequired.Description, response.ResponseBody);
            case 502:
                return new Status502Exception(HttpStatusCodes.BadGateway.Description, response.ResponseBody);
            case 404:
                return new Status404Exception(HttpStatusCodes.NotFound.Description, response.ResponseBody);
        }

        if (status == HttpStatusCodes.InternalServerError || status == HttpStatusCodes.ServiceUnavailable ||
            status == HttpStatusCodes.GatewayTimeout || status == HttpStatusCodes.BadRequest)
        {
            if (string.IsNullOrEmpty(response.ResponseText))
                return new ClientLibException(status.ToString(), response.ResponseBody);
            return new ClientLibException(response.ResponseText, response.ResponseBody);
        }

        if (string.IsNullOrEmpty(response.ResponseText))
        {
            return new ClientLibException(status.ToString(), response.ResponseBody);
        }

        string message = string.Empty;
        ChunkMetadata details = new ChunkMetadata();
        details.Add(StringTable.GetString6(), status.ToString());
        try
        {
            message = response.ResponseText;
            if (string.IsNullOrEmpty(message))
            {
                if (details[StringTable.GetString107()] == StringTable.GetString214())
                {
                    message = string.Format(StringTable.GetString215(), details[StringTable.GetString216()], details[StringTable.GetString217()]);
                }
            }
        }
        catch (Exception)
        {
            LogFacade.Warn(StringTable.GetString218());
        }

        // For 403, the details entry picks RequestTooSkewedException or NotSignedUpException.
        // Otherwise a Status403Exception with the response text is returned.
        if (status.Code == HttpStatusCodes.Forbidden.Code)
        {
            if (details.ContainsKey(StringTable.GetString107()) && details[StringTable.GetString107()] == StringTable.GetString219())
            {
                return new RequestTooSkewedException();
            }
            if (details.ContainsKey(StringTable.GetString107()) && details[StringTable.GetString107()] == StringTable.GetString220())
            {
                return new NotSignedUpException(message);
            }
            return new Status403Exception(message);
        }
        return new ClientLibException(message);
    }

    /// <summary>
    /// Pages through object listings 1000 keys at a time. Unlike LoadVersions, it ignores any
    /// server-provided next marker: a truncated page always continues from its last key, or from
    /// the last common prefix gathered when it has no objects. Callback, skipAll and early-stop
    /// rules match LoadVersions.
    /// </summary>
    private ObjectSet LoadAllObjects(string bucketName, string prefix, string delimiter, Fn<ReadOnlyList<string>, List<ObjectSummary>, ListOptions, bool, bool> onBucketListing, ListOptions options, ProgressCallback progress)
    {
        List<ObjectSummary> allItems = new List<ObjectSummary>();
        List<string> allCommonPrefixes = new List<string>();
        string nextMarker = null;
        bool skipAll = false;
        ListBucketResult result;
        do
        {
            result = LoadObjectList(bucketName, prefix, nextMarker, 1000, delimiter, progress);
            if (result == null)
            {
                result = new ListBucketResult(bucketName, prefix, nextMarker, 0, false, delimiter, new List<ObjectSummary>(), new List<string>());
            }

            allItems.AddRange(result.Contents);
            skipAll |= 0 == result.Contents.Count;
            foreach (string Prefix in result.CommonPrefixes)
            {
                if (!allCommonPrefixes.Contains(Prefix))
                    allCommonPrefixes.Add(Prefix);
            }

            // Reset each pass, so a page that is not truncated leaves no marker. The loop
            // condition ends the paging in that case.
            nextMarker = null;
            if (result.IsTruncated)
            {
                if (result.Contents.Count > 0)
                {
                    nextMarker = result.Contents[result.Contents.Count - 1].Key;
                }
                else if (allCommonPrefixes.Count > 0)
                {
                    nextMarker = allCommonPrefixes[allCommonPrefixes.Count - 1];
                }
            }
            skipAll |= 0 == allItems.Count;

            if (null != onBucketListing)
            {
                allItems.Sort(CompareByKey);
                if (0 < allItems.Count + result.CommonPrefixes.Count || skipAll)
                {
                    if (onBucketListing.Invoke(result.CommonPrefixes, allItems, options, !result.IsTruncated))
                        break;
                }
            }
        } while (result.IsTruncated);

        return new ObjectSet(allItems, allCommonPrefixes);
    }

    /// <summary>
    /// Builds the query for one listing page. Any non-null marker is sent, even an empty one,
    /// unlike the version listing, which leaves out empty markers. A parse failure logs the raw
    /// text and rethrows.
    /// </summary>
    private ListBucketResult LoadObjectList(string bucketName, string prefix, string marker, int maxKeys, string delimiter, ProgressCallback progress)
    {
        ChunkMetadata parameters = new ChunkMetadata();
        if (prefix != null)
        {
            parameters[StringTable.GetString175()] = prefix;
        }
        if (marker != null)
        {
            parameters[StringTable.GetString221()] = marker;
        }
        if (maxKeys != 0)
        {
            parameters[StringTable.GetString178()] = maxKeys.ToString();
        }
        if (delimiter != null)
        {
            parameters[StringTable.GetString179()] = delimiter;
        }
        LogFacade.InfoFormat(StringTable.GetString222(), new object[] { bucketName, prefix, marker, maxKeys, delimiter });
        WalrusResponse response = ExecuteRequestGeneral(bucketName, null, (x, y) => x.GetObjectWithHeaders(y, bucketName, parameters, progress), null);
        LogFacade.InfoFormat(StringTable.GetString223(), new object[] { bucketName, prefix, marker, maxKeys, delimiter, response.StatusCode.Code });

        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            string text = response.ResponseText;
            text = Regex.Replace(text, StringTable.GetString182(), EscapeLineBreaks, RegexOptions.Singleline);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.CheckCharacters = false;
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            try
            {
                using (XmlReader stream = XmlReader.Create(ObjectTypeChecks.CreateStringReader(text), settings))
                {
                    return ListBucketResult.Parse(stream);
                }
            }
            catch (Exception parseEx)
            {
                LogFacade.Error(StringTable.GetString224(), parseEx);
                LogFacade.Error(text);
                throw;
            }
        }

        // A failed page during cancellation returns an empty, non-truncated result, so
        // LoadAllObjects stops without an exception.
        if (progress != null && progress.Cancelled)
            return new ListBucketResult(bucketName, prefix, marker, maxKeys, false, delimiter, new List<ObjectSummary>(), new List<string>());

        Exception ex = ChunkStore.CreateException(response);
        LogFacade.Error(string.Format(StringTable.GetString225(), new object[] { bucketName, prefix, marker, maxKeys, delimiter }), ex);
        throw ex;
    }

    /// <summary>
    /// Returns true only when the parsed status is Enabled. Suspended or no status gives false, and
    /// a non-200 response throws.
    /// </summary>
    public bool GetBucketVersioning(string bucketName)
    {
        LogFacade.InfoFormat(StringTable.GetString226(), bucketName);
        WalrusResponse response = ExecuteRequestGeneral(bucketName, null, (x, y) => x.ListObjects(bucketName), null);
        LogFacade.InfoFormat(StringTable.GetString227(), bucketName, response.StatusCode.Code);

        bool versioning = false;
        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            using (XmlReader stream = response.ResponseStream)
            {
                IStreamSource result = IStreamSource.ReadFromXml(stream);
                versioning = result.GetStatus() == IStreamSource.BucketVersioningInfoStatus.Enabled;
            }
        }
        else
        {
            throw ChunkStore.CreateException(response);
        }

        return versioning;
    }

    public void SetBucketVersion(string bucketName, bool bucketVersion)
    {
        LogFacade.InfoFormat(StringTable.GetString228(), bucketName);
        // True sends an enabled configuration and false a suspended one. Only 200 counts as
        // success.
        IStreamSource configuration = bucketVersion ? IStreamSource.CreateEnabled() : IStreamSource.CreateSuspended();
        WalrusResponse response = ExecuteRequestGeneral(bucketName, null, (x, y) => x.PutObject(bucketName, configuration), null);
        LogFacade.InfoFormat(StringTable.GetString229(), bucketName, response.StatusCode.Code);

        if (!response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            throw ChunkStore.CreateException(response);
        }
    }

    public AclTree GetBucketACL(string bucketName)
    {
        return GetObjectACL(bucketName, null, null);
    }

    /// <summary>
    /// For a chunked key, the ACL is read from its manifest object, under the current or the legacy
    /// manifest name. The chunks are not consulted. A null key falls through to the bucket ACL.
    /// </summary>
    public AclTree GetObjectACL(string bucketName, string key, string versionId)
    {
        if (!chunkManager.HasChunkMap(bucketName, key, false))
        {
            return this.LoadObjectAcl(bucketName, key);
        }

        string mapKey = null;
        if (!chunkManager.UsesLegacyManifest(bucketName, key)) mapKey = ChunkMapper.GetManifestKey(key);
        else
        {
            mapKey = ChunkMapper.GetLegacyManifestKey(key);
        }
        return this.LoadObjectAcl(bucketName, mapKey);
    }

    /// <summary>
    /// On 200, the ACL is parsed and its owner and grantees are added to the known principals. Any
    /// other status throws.
    /// </summary>
    private AclTree LoadObjectAcl(string bucketName, string key)
    {
        LogFacade.InfoFormat(StringTable.GetString230(), bucketName, key);
        WalrusResponse response = ExecuteRequestGeneral(bucketName, key, (x, y) => x.DeleteObjectVersion(y, bucketName, key), null);
        LogFacade.InfoFormat(StringTable.GetString231(), bucketName, key, response.StatusCode.Code);

        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            using (XmlReader stream = response.ResponseStream)
            {
                return ParseAndRegisterAcl(stream);
            }
        }
        Exception ex = ChunkStore.CreateException(response);
        LogFacade.Error(string.Format(StringTable.GetString232(), bucketName, key), ex);
        throw ex;
    }

    public void SetBucketACL(string bucketName, AclTree acl)
    {
        this.SetObjectACL(bucketName, null, null, acl);
    }

    /// <summary>
    /// For a chunked key, the same ACL is written to every chunk and then to the manifest object. A
    /// failure part-way leaves the remaining chunks and the manifest unchanged.
    /// </summary>
    public void SetObjectACL(string bucketName, string key, string versionId, AclTree acl)
    {
        if (!chunkManager.HasChunkMap(bucketName, key, false))
        {
            this.UploadObjectAcl(bucketName, key, acl);
        }
        else
        {
            string mapKey = null;
            if (!chunkManager.UsesLegacyManifest(bucketName, key)) mapKey = ChunkMapper.GetManifestKey(key);
            else
            {
                mapKey = ChunkMapper.GetLegacyManifestKey(key);
            }
            List<string> chunkKeys = chunkManager.GetChunkKeys(bucketName, mapKey);
            foreach (string chunkKey in chunkKeys)
            {
                this.UploadObjectAcl(bucketName, chunkKey, acl);
            }
            this.UploadObjectAcl(bucketName, mapKey, acl);
        }
    }

    /// <summary>
    /// Serialises the ACL as XML with the owner's ID and name, then one grant element for each
    /// principal–permission pair. A principal with two permissions therefore produces two grants.
    /// Groups are written by ID, principals with an email address by email, and all others by ID.
    /// An empty key targets the bucket; otherwise the object.
    /// </summary>
    private void UploadObjectAcl(string bucketName, string key, AclTree acl)
    {
        using (MemoryStream buffer = new MemoryStream())
        {
            XmlWriter writer = XmlWriter.Create(buffer);
            writer.WriteStartDocument();
            writer.WriteStartElement(StringTable.GetString233(), StorageConstants.ServiceHost);
            writer.WriteStartElement(StringTable.GetString234());
            writer.WriteElementString(StringTable.GetString235(), acl.Owner.ID);
            writer.WriteElementString(StringTable.GetString236(), acl.Owner.Name);
            writer.WriteEndElement();
            writer.WriteStartElement(StringTable.GetString237());
            foreach (ACLPrincipal principal in acl.Principals)
            {
                foreach (string permission in acl.GetPermissions(principal))
                {
                    writer.WriteStartElement(StringTable.GetString238());
                    writer.WriteStartElement(StringTable.GetString239());
                    if (principal.IsGroup)
                    {
                        writer.WriteAttributeString(StringTable.GetString240(), StringTable.GetString241(), StorageConstants.DefaultServiceUrl, StringTable.GetString242());
                        writer.WriteElementString(StringTable.GetString243(), principal.ID);
                    }
                    else
                    {
                        AmazonCustomerByEmail customer = principal as AmazonCustomerByEmail;
                        if (customer != null)
                        {
                            writer.WriteAttributeString(StringTable.GetString240(), StringTable.GetString241(), StorageConstants.DefaultServiceUrl, StringTable.GetString244());
                            writer.WriteElementString(StringTable.GetString245(), customer.EmailAddress);
                        }
                        else
                        {
                            writer.WriteAttributeString(StringTable.GetString240(), StringTable.GetString241(), StorageConstants.DefaultServiceUrl, StringTable.GetString246());
                            writer.WriteElementString(StringTable.GetString235(), principal.ID);
                        }
                    }
                    writer.WriteEndElement();
                    writer.WriteElementString(StringTable.GetString247(), permission);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();

            LogFacade.InfoFormat(StringTable.GetString248(), bucketName, key);
            WalrusResponse response = ExecuteRequestGeneral(bucketName, key, (x, y) =>
            {
                // The buffer is rewound past the encoding preamble inside the callback, so each
                // attempt made by ExecuteRequestGeneral sends the whole document from its first
                // element.
                buffer.Position = writer.Settings.Encoding.GetPreamble().Length;
                if (string.IsNullOrEmpty(key))
                {
                    return x.PutObjectStream(y, bucketName, buffer);
                }
                return x.PutObjectStreamTyped(y, bucketName, key, buffer);
            }, null);
            LogFacade.InfoFormat(StringTable.GetString249(), bucketName, key, response.StatusCode.Code);

            if (response.StatusCode.Equals(HttpStatusCodes.Ok))
            {
                return;
            }
            Exception ex = ChunkStore.CreateException(response);
            LogFacade.Error(string.Format(StringTable.GetString250(), bucketName, key), ex);
            throw ex;
        }
    }

    /// <summary>
    /// This method returns a collection of ACLPrincipal objects that correspond to all well-known ACL principals.
    /// </summary>
    public ReadOnlyList<ACLPrincipal> GetKnownPrincipals()
    {
        // Includes the constant principals plus every owner and grantee seen so far through
        // listings and ACL reads.
        return new ReadOnlyList<ACLPrincipal>(knownPrincipals);
    }

    /// <summary>
    /// This method creates a new ACL object with the object's owner set to the client's CallerPrincipal and
    /// no grants.
    /// </summary>
    public AclTree GetNewObjectACL()
    {
        // The first call lists the buckets to learn the caller, through CallerPrincipal.
        return new AclTree(false, CallerPrincipal, ChunkStore.GetPermissionName);
    }

    /// <summary>
    /// Builds a map of the five setting keys to table names on every call and indexes it. What a
    /// key outside those five returns depends on ChunkMetadata's indexer.
    /// </summary>
    public static string GetPermissionName(string str)
    {
        ChunkMetadata retVal = new ChunkMetadata();
        retVal.Add(StorageConstants.SettingKeys.VersioningKey, StringTable.GetString251());
        retVal.Add(StorageConstants.SettingKeys.LoggingKey, StringTable.GetString252());
        retVal.Add(StorageConstants.SettingKeys.LifecycleKey, StringTable.GetString253());
        retVal.Add(StorageConstants.SettingKeys.CorsKey, StringTable.GetString254());
        retVal.Add(StorageConstants.SettingKeys.PolicyKey, StringTable.GetString255());

        return retVal[str];
    }

    /// <summary>
    /// Reads until the root element closes. An owner element starts the tree. Each permission
    /// element is paired with the grantee element read most recently, so grants rely on document
    /// order. If the input ends before the root closes, the method throws.
    /// </summary>
    public static AclTree ParseObjectACL(XmlReader stream, Converter<string, string> converter)
    {
        AclTree result = null;
        ACLPrincipal grantee = null;
        string permission = null;
        while (stream.Read())
        {
            if (stream.NodeType == XmlNodeType.Element)
            {
                if (stream.Name == StringTable.GetString234())
                {
                    ACLPrincipal owner = ACLPrincipal.Parse(stream, StringTable.GetString234());
                    result = new AclTree(false, owner, converter);
                }
                if (stream.Name == StringTable.GetString239())
                {
                    grantee = ACLPrincipal.Parse(stream, StringTable.GetString239());
                }
                if (stream.Name == StringTable.GetString247())
                {
                    permission = ObjectTypeChecks.ReadElementText(stream);
                    result.AddPermission(grantee, permission);
                }
            }

            if (stream.NodeType == XmlNodeType.EndElement && stream.Name == StringTable.GetString233())
            {
                return result;
            }
        }

        Exception ex = ClientLibException.Create(Resources.strFaildParseACL);
        LogFacade.Error(StringTable.GetString256(), ex);
        throw ex;
    }

    /// <summary>
    /// Any status other than 200 throws the location parse-failure exception, not the one
    /// CreateException would build from the response.
    /// </summary>
    public Datacenter GetBucketLocationContraint(string bucketName)
    {
        LogFacade.InfoFormat(StringTable.GetString257(), bucketName);

        WalrusResponse response = ExecuteRequestGeneral(bucketName, null, (x, y) => x.GetObject(y, bucketName), null);
        LogFacade.InfoFormat(StringTable.GetString258(), bucketName, response.StatusCode.Code);

        if (response.StatusCode.Equals(HttpStatusCodes.Ok))
        {
            using (XmlReader stream = response.ResponseStream)
            {
                string locationConstraint = ChunkStore.ReadBucketLocationContraintParseResult(stream);
                return DatacenterMapper.ParseDatacenter(locationConstraint);
            }
        }

        Exception ex = ClientLibException.Create(Resources.strFaildParseLocationConstraint);
        LogFacade.Error(string.Format(StringTable.GetString259(), bucketName), ex);
        throw ex;
    }

    /// <summary>
    /// Returns the text of the first element with the table-supplied name. If no such element is
    /// found, the method throws.
    /// </summary>
    internal static string ReadBucketLocationContraintParseResult(XmlReader stream)
    {
        while (stream.Read())
        {
            if (XmlNodeType.Element == stream.NodeType && StringTable.GetString260() == stream.Name)
            {
                return ObjectTypeChecks.ReadElementText(stream);
            }
        }

        Exception ex = ClientLibException.Create(Resources.strFaildParseLocationConstraint);
        LogFacade.Error(StringTable.GetString261(), ex);
        throw ex;
    }

    /// <summary>
    /// Reads the chunk's own object by the node's name with no version. The key argument is not
    /// used.
    /// </summary>
    public Stream GetStorageChunkStream(string bucketName, string key, ChunkNode node, ProgressCallback progress)
    {
        return VersioningGetObject(bucketName, node.Name, null, false, progress);
    }

    /// <summary>
    /// Reads the key as one stored object, with no chunk or manifest handling.
    /// </summary>
    public Stream GetStorageObjectStream(string bucketName, string key, ProgressCallback progress)
    {
        return VersioningGetObject(bucketName, key, null, false, progress);
    }

    /// <summary>
    /// Check whether a key exists in a bucket or not.
    /// </summary>
    /// <param name="bucketName">Bucket name</param>
    /// <param name="key">Object key</param>
    /// <returns>true if object exists, false otherwise</returns>
    public bool IsStorageObjectExists(string bucketName, string key)
    {
        ChunkMetadata metadata = null;
        return VersioningGetObjectMetadata(bucketName, key, null, out metadata);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Uses String.CompareTo, which compares with the current culture rather than ordinally.
    /// </summary>
    private static int CompareByKey(ObjectSummary first, ObjectSummary second)
    {
        return first.Key.CompareTo(second.Key);
    }

    /// <summary>
    /// Takes the first capture group of a match, replaces two table strings with the encoded forms
    /// of carriage return and line feed, and wraps the result in two more table strings.
    /// </summary>
    private static string EscapeLineBreaks(Match match)
    {
        string value = match.Groups[1].Value.Replace(StringTable.GetString262(), ObjectTypeChecks.EncodeChar('\r')).Replace(StringTable.GetString263(), ObjectTypeChecks.EncodeChar('\n'));
        return StringTable.GetString264() + value + StringTable.GetString265();
    }

    /// <summary>
    /// Every ACL read through LoadObjectAcl passes here, so its owner and grantees join the known
    /// principals.
    /// </summary>
    private AclTree ParseAndRegisterAcl(XmlReader stream)
    {
        AclTree acl = ParseObjectACL(stream, ChunkStore.GetPermissionName);
        this._AddKnownPrincipals(acl);
        return acl;
    }

    private void _AddKnownPrincipals(AclTree policy)
    {
        this._AddKnownPrincipal(policy.Owner);
        foreach (ACLPrincipal principal in policy.Principals)
        {
            this._AddKnownPrincipal(principal);
        }
    }

    private void _AddKnownPrincipal(ACLPrincipal principal)
    {
        // A principal already in the list, by List.Contains equality, is not added again.
        if (false == knownPrincipals.Contains(principal))
        {
            knownPrincipals.Add(principal);
        }
    }

    #endregion
}
