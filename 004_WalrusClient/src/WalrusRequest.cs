/*
 * Builds, signs and sends requests to a storage service over HTTP. Each instance holds one key
 * pair, one endpoint, a clock skew and optional gateway settings. The public operations choose a
 * method, bucket, key and query, then pass through the chain of SendRequest overloads into
 * ExecuteRequest. ExecuteRequest sets the Host and default headers, wraps everything in a
 * ServiceRequest carrying a PresignedRequest as its details, and hands it to the base Execute.
 * AuthorizeRequest then rebuilds the canonical string from those details with FormCanonicalString
 * and signs it with HMAC-SHA1 of the secret key, or gets the signature from a SOAP gateway.
 * Presigned URLs and form uploads reuse the same canonical-string and HMAC routines to build their
 * own URLs and bodies.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;
using System.Globalization;
using System.Security;
using System.Security.Cryptography;
using TorbeRo.WalrusClient.Walrus;
using System.Web.Services;
using TorbeRo.Base;
using HttpUtil = TorbeRo.Base.HttpUtil;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Collections.Specialized;
using Resources2;


/// <summary>
/// Request builder bound to one endpoint and one key pair. It is not stateless: the clock skew, the
/// gateway settings, the endpoint (changed by the form and presigned helpers) and even the access
/// key ID can change between calls.
/// </summary>
public class WalrusRequest : WalrusClientBase
{
    #region Symbols

    /// <summary>
    /// Not readonly because the gateway branch of AuthorizeRequest overwrites it through an out
    /// parameter, and every later request then signs with that value.
    /// </summary>
    private string _accessKeyId;
    /// <summary>
    /// HMAC key for every signature this class computes. The copy constructor passes it on as is.
    /// </summary>
    private readonly string _secretKey;
    /// <summary>
    /// Called on every SendRequest, and again inside ExecuteRequest for the ServiceRequest. With
    /// the default factory each call yields a new ClientConfig, so clock-sync state lives only
    /// within one top-level call and its retry.
    /// </summary>
    private readonly Fn<IClientConfig> _configFactory;
    /// <summary>
    /// Derived once from the endpoint scheme in the private constructor. It decides the default
    /// port (80 or 443) and the scheme prefix ExecuteRequest uses to build the request URI.
    /// </summary>
    private readonly bool _isHttps;
    /// <summary>
    /// Holds the endpoint's Authority, so it includes the port only when the port differs from the
    /// scheme's default. ExecuteRequest compares it with StorageConstants.DefaultRegion to choose
    /// the Host header.
    /// </summary>
    private string _host;
    private readonly bool _reducedRedundancy;

    /// <summary>
    /// When non-empty, AuthorizeRequest passes this value to the StorageSoapClient constructor;
    /// when empty it uses the parameterless constructor.
    /// </summary>
    private string _bucketName;
    /// <summary>
    /// Switches AuthorizeRequest from local HMAC signing to asking the SOAP gateway, which is
    /// called with the key, scope and token below.
    /// </summary>
    private bool _useSecurityGateway;
    private string _gatewayKey;
    private string _gatewayScope;
    private string _gatewayToken;

    /// <summary>
    /// Shared by every instance that is not given its own factory. It is created on first use by
    /// GetDefaultConfigFactory.
    /// </summary>
    private static Fn<IClientConfig> s_defaultConfigFactory;

    #endregion

    #region Properties

    public string BucketName()
    {
        return _bucketName;
    }

    public void SetBucketName(string value)
    {
        _bucketName = value;
    }

    public bool UseSecurityGateway()
    {
        return _useSecurityGateway;
    }

    public void SetUseSecurityGateway(bool value)
    {
        _useSecurityGateway = value;
    }

    public string GatewayKey()
    {
        return _gatewayKey;
    }

    public void SetGatewayKey(string value)
    {
        _gatewayKey = value;
    }

    public string GatewayScope()
    {
        return _gatewayScope;
    }

    public void SetGatewayScope(string value)
    {
        _gatewayScope = value;
    }

    public string GatewayToken()
    {
        return _gatewayToken;
    }

    public void SetGatewayToken(string value)
    {
        _gatewayToken = value;
    }

    #endregion

    /// <summary>
    /// Lazily creates the shared factory. The delegate wraps CreateDefaultConfig, so each
    /// invocation reads the current application options again.
    /// </summary>
    internal static Fn<IClientConfig> GetDefaultConfigFactory()
    {
        if (s_defaultConfigFactory == null)
        {
            s_defaultConfigFactory = new Fn<IClientConfig>(CreateDefaultConfig);
        }

        return s_defaultConfigFactory;
    }

    /// <summary>
    /// Used by the three-argument constructor, so callers that do not say otherwise get a plain
    /// (non-SSL) endpoint.
    /// </summary>
    private static bool DefaultUseHttps
    {
        get { return false; }
    }

    /// <summary>
    /// Concatenates a scheme prefix chosen by useSSL, a fixed domain string, the caller's endpoint
    /// with trailing '/' characters removed, and a final separator string. For example, "abc//"
    /// contributes "abc". Uri parsing throws if the result is not a valid absolute URI.
    /// </summary>
    private static Uri BuildEndpoint(bool useSSL, string endpoint)
    {
        string prefix = useSSL ? StringTable.GetString269() : StringTable.GetString268();
        string domain = StringTable.GetString266();

        return new Uri(prefix + domain + endpoint.TrimEnd('/') + StringTable.GetString1());
    }

    /// <summary>
    /// Creates a request builder for the given endpoint
    /// </summary>
    /// <param name="accessKeyId">A case-sensitive string of characters that you use to interact with the service</param>
    /// <param name="secretAccessKey">A case-sensitive string of characters used interacting with the service</param>
    protected WalrusRequest(string accessKeyId, string secretAccessKey, string endpoint)
        : this(accessKeyId, secretAccessKey, endpoint, DefaultUseHttps)
    {
    }
    public WalrusRequest(string accessKeyId, string secretAccessKey, string endpoint, bool useSSL)
        : this(accessKeyId, secretAccessKey, endpoint, useSSL, GetDefaultConfigFactory()) 
    {
    }
    /// <summary>
    /// Turns the string endpoint into a Uri via BuildEndpoint, then defers to the private
    /// constructor that does the validation.
    /// </summary>
    public WalrusRequest(string accessKeyId, string secretAccessKey, string endpoint, bool useSSL, Fn<IClientConfig> configFactory) 
        :this(accessKeyId, secretAccessKey, BuildEndpoint(useSSL, endpoint), configFactory)
    {
    }

    /// <summary>
    /// Clones credentials and config factory onto another endpoint. Gateway settings and the bucket
    /// name are copied only when the source has gateway mode on; otherwise they stay at their
    /// defaults. The clock skew is not carried over and starts at zero.
    /// </summary>
    public WalrusRequest(WalrusRequest source, Uri endpoint) : this(source.AccessKeyId(), source._secretKey, endpoint, source._configFactory)
    {
        if (source.UseSecurityGateway())
        {
            SetGatewayKey(source.GatewayKey());
            SetGatewayScope(source.GatewayScope());
            SetGatewayToken(source.GatewayToken());
            SetBucketName(source.BucketName());
            
            SetUseSecurityGateway(source.UseSecurityGateway());
        }
    }
    /// <summary>
    /// Creates a request builder for the given endpoint
    /// </summary>
    /// <param name="accessKeyId">A case-sensitive string of characters that you use to interact with the service</param>
    /// <param name="secretAccessKey">A case-sensitive string of characters used interacting with the service</param>
    protected WalrusRequest(string accessKeyId, string secretAccessKey, Uri endpoint)
        : this(accessKeyId, secretAccessKey, endpoint, GetDefaultConfigFactory())
    {
    }
    /// <summary>
    /// Every public path ends here. A null or empty key ID or secret throws ArgumentException
    /// before any field is set, and a null factory falls back to the shared default.
    /// </summary>
    private WalrusRequest(string accessKeyId, string secretAccessKey, Uri endpoint, Fn<IClientConfig> configFactory)
        : base(endpoint)
    {
        if (string.IsNullOrEmpty(accessKeyId))
        {
            throw new System.ArgumentException(TorbeRo.WalrusClient.Properties.Resources.strAccessKeyIDCannotBeBlank);
        }

        if (string.IsNullOrEmpty(secretAccessKey))
        {
            throw new System.ArgumentException(TorbeRo.WalrusClient.Properties.Resources.strSecretAccessKeyCannotBeBlank);
        }

        _accessKeyId = accessKeyId;
        _secretKey = secretAccessKey;

        _configFactory = configFactory ?? GetDefaultConfigFactory();

        _host = endpoint.Authority;
        // The test is case-insensitive against the same string BuildEndpoint uses as its SSL
        // prefix, so endpoints from either constructor path agree on _isHttps.
        _isHttps = endpoint.Scheme.Equals(StringTable.GetString269(), StringComparison.InvariantCultureIgnoreCase);
    }

    public string AccessKeyId()
    {
        return _accessKeyId;
    }

    public bool IsHttps
    {
        get { return _isHttps; }
    }

    /// <summary>
    /// Compensates time difference between local PC time and the server
    /// </summary>
    private TimeSpan _clockSkew = TimeSpan.Zero;

    /// <summary>
    /// Added to DateTime.UtcNow when AuthorizeRequest writes the Date header. ExecuteRequest sets
    /// it from the server's reported time after a Forbidden reply.
    /// </summary>
    public TimeSpan ClockSkew
    {
        get { return _clockSkew; }
    }

    public void SetClockSkew(TimeSpan value)
    {
        _clockSkew = value;
    }

    /// <summary>
    /// Sends a GET on the bucket alone (no key) with RequestKeys.TaggingKey as the whole query.
    /// Because that name is in SubresourceNames, it is kept in the signed string.
    /// </summary>
    public WalrusResponse GetObject(HttpUtil.RequestStyle requestStyle, string bucket)
    {
        return SendRequest(requestStyle, HttpMethods.Get, bucket, null, RequestKeys.TaggingKey, null);
    }

    /// <summary>
    /// Sends a GET on bucket and key with RequestKeys.AclKey as the query, which
    /// FormCanonicalString keeps as a subresource.
    /// </summary>
    public WalrusResponse GetObjectVersion(HttpUtil.RequestStyle requestStyle, string bucket, string key)
    {
        return SendRequest(requestStyle, HttpMethods.Get, bucket, key, RequestKeys.AclKey, null);
    }

    /// <summary>
    /// Signs with the expiry time standing in for the date, and returns the base URL, the resource
    /// path and the three signing parameters as a query string.
    /// </summary>
    public string BuildPresignedUrl(HttpUtil.RequestStyle requestStyle, string method, string bucket, string key, DateTime expires)
    {
        HttpMethods.EnsureValid(method);

        // This path goes into the returned URL. For BucketInResource the signed resource is built
        // separately below, because BuildResourcePathWithSlash leaves the bucket out of the path
        // for that style.
        string resourcePath = BuildResourcePathWithSlash(bucket, key, null, requestStyle, true);

        string resource = resourcePath;

        string baseUrl = Endpoint().ToString();
        // For path-style requests, the signed resource and the base URL are rebuilt as though the
        // bucket were the host: the signature covers bucket plus key, and the URL host is built
        // from the bucket and the default region.
        if (requestStyle == HttpUtil.RequestStyle.BucketInResource)
        {
            resource = BuildResourcePathWithSlash(bucket, key, null, HttpUtil.RequestStyle.VirtualHosting, true);
            baseUrl = StringTable.GetString31() + bucket + StringTable.GetString97() + StorageConstants.DefaultRegion + StringTable.GetString1();
        }

        // Seconds since the Unix epoch in UTC, with fractions cut off by the cast. For example, an
        // expiry of 1970-01-01 00:01:40.9 UTC gives 100. An expiry of Unspecified kind is treated
        // as local time by ToUniversalTime.
        long unixLikeExpiryTime = (long)((expires.ToUniversalTime() - DateTime.SpecifyKind((new DateTime(1970, 1, 1)), DateTimeKind.Utc)).TotalSeconds);
        string expiresString = unixLikeExpiryTime.ToString();
        // No headers are passed, so the signed string holds the method, blank content-type and MD5
        // slots, the expiry in the date slot, and the resource.
        string secretKeyData = FormCanonicalString(requestStyle, method, resource, null, expiresString);
        string signature = ObjectTypeChecks.ToBase64(ObjectTypeChecks.HmacSha1(Encoding.UTF8, _secretKey, secretKeyData));

        ChunkMetadata queryParameters = new ChunkMetadata();
        queryParameters[StringTable.GetString270()] = _accessKeyId;
        queryParameters[StringTable.GetString271()] = expiresString;
        queryParameters[StringTable.GetString272()] = signature;

        // FormQueryParameter URL-encodes each value but not its name. The pairs are joined with a
        // separator string and appended after the query-start string.
        return baseUrl + resourcePath + StringTable.GetString69() + ObjectTypeChecks.Join<string>(StringTable.GetString273(), queryParameters.ConvertAll<string>(FormQueryParameter));
    }

    /// <summary>
    /// Path-style GET with RequestKeys.UploadsKey as the query. autoClose is passed as false,
    /// unlike the shorter SendRequest overloads, which pass true.
    /// </summary>
    public WalrusResponse ListObjects(string bucket)
    {
        return SendRequest(HttpUtil.RequestStyle.BucketInResource, HttpMethods.Get, bucket, null, RequestKeys.UploadsKey, null, null, false, null);
    }

    /// <summary>
    /// The body stream is disposed as soon as SendRequest returns, so sending must be finished with
    /// it by then. retryWithBody is false, so a Forbidden reply is not retried with this body.
    /// </summary>
    public WalrusResponse PutObject(string bucket, IStreamSource source)
    {
        WalrusResponse response = null;
        using (Stream body = source.BuildConfigStream())
        {
            response = SendRequest(HttpUtil.RequestStyle.BucketInResource, HttpMethods.Put, bucket, null, RequestKeys.UploadsKey, null, body, false, null);
        }
        return response;
    }

    public WalrusResponse DeleteObject(HttpUtil.RequestStyle requestStyle, string bucket)
    {
        return DeleteObjectVersion(requestStyle, bucket, null);
    }

    /// <summary>
    /// Sends a request carrying RequestKeys.ContentTypeKey as the query. With a null key, as from
    /// DeleteObject, the path stops at the bucket.
    /// </summary>
    public WalrusResponse DeleteObjectVersion(HttpUtil.RequestStyle requestStyle, string bucket, string key)
    {
        return SendRequest(requestStyle, HttpMethods.Get, bucket, key, RequestKeys.ContentTypeKey, null);
    }

    public WalrusResponse PutObjectStream(HttpUtil.RequestStyle requestStyle, string bucket, Stream body)
    {
        return PutObjectStreamTyped(requestStyle, bucket, null, body);
    }

    /// <summary>
    /// PUT with the caller's stream and RequestKeys.ContentTypeKey as the query. The stream is not
    /// disposed here, so the caller still owns it.
    /// </summary>
    public WalrusResponse PutObjectStreamTyped(HttpUtil.RequestStyle requestStyle, string bucket, string key, Stream body)
    {
        return SendRequest(requestStyle, HttpMethods.Put, bucket, key, RequestKeys.ContentTypeKey, body, null);
    }

    /// <summary>
    /// With VirtualHosting and a null bucket, BuildResourcePathWithSlash appends nothing, so the
    /// resource path is empty.
    /// </summary>
    public WalrusResponse ListBuckets()
    {
        return SendRequest(HttpUtil.RequestStyle.VirtualHosting, HttpMethods.Get, null, null, null, null);
    }

    public WalrusResponse GetServiceInfo()
    {
        return SendRequest(HttpUtil.RequestStyle.VirtualHosting, HttpMethods.Delete, null, null, null, null);
    }

    /// <summary>
    /// Delegates to ListObjectVersions with no key and no version, so no query is added and the
    /// request targets the bare bucket.
    /// </summary>
    public WalrusResponse HeadObject(HttpUtil.RequestStyle requestStyle, string bucket)
    {
        return ListObjectVersions(requestStyle, bucket, null, null);
    }

    public WalrusResponse GetObjectWithCallback(HttpUtil.RequestStyle requestStyle, string bucket, ProgressCallback progress)
    {
        return SendRequest(requestStyle, HttpMethods.Get, bucket, null, null, progress);
    }

    /// <summary>
    /// The caller's parameter map becomes the query string. Only a name matching SubresourceNames
    /// survives into the signature, and only as a name unless it is the version ID.
    /// </summary>
    public WalrusResponse GetObjectWithHeaders(HttpUtil.RequestStyle requestStyle, string bucket, ChunkMetadata queryParameters, ProgressCallback progress)
    {
        return SendRequest(requestStyle, HttpMethods.Get, bucket, null, ObjectTypeChecks.ToQueryString(queryParameters), progress);
    }

    public WalrusResponse SendWithHeaders(HttpUtil.RequestStyle requestStyle, string bucket, ChunkMetadata queryParameters, ProgressCallback progress)
    {
        return SendRequest(requestStyle, HttpMethods.Get, bucket, null, ObjectTypeChecks.ToQueryString(queryParameters), progress);
    }

    /// <summary>
    /// The query is the same table value as RequestKeys.PayloadHashKey, one of the subresource
    /// names, so FormCanonicalString keeps it in the signed string.
    /// </summary>
    public WalrusResponse GetObjectAcl(HttpUtil.RequestStyle requestStyle, string bucket)
    {
        return SendRequest(requestStyle, HttpMethods.Get, bucket, null, StringTable.GetString274(), null);
    }

    public WalrusResponse SetObjectAclPublic(HttpUtil.RequestStyle requestStyle, string bucket, bool isPublic)
    {
        // One of two fixed grant strings, chosen by isPublic, is placed into a fixed body template
        // and sent as a PUT body on the bucket.
        string grant = isPublic ? StringTable.GetString102() : StringTable.GetString275();
        string payload = string.Format(StringTable.GetString276(), grant);
        return SendRequest(requestStyle, HttpMethods.Put, bucket, null, StringTable.GetString274(), ObjectTypeChecks.ToStream(payload), null);
    }

    public WalrusResponse CreateBucket(string bucketName)
    {
        return CreateBucketInRegion(bucketName, Datacenter.US);
    }

    /// <summary>
    /// The US location sends no body and uses VirtualHosting. Any other location sends a body
    /// naming the region and uses path style. Either style may still be switched to VirtualHosting
    /// in ExecuteRequest when the host is the default region.
    /// </summary>
    public WalrusResponse CreateBucketInRegion(string bucketName, Datacenter location)
    {
        string payload = null;
        if (location != Datacenter.US)
            payload = string.Format(
                StringTable.GetString277(), 
                DatacenterMapper.ToRegionName(location)
            );

        if (payload == null)
            return SendRequest(HttpUtil.RequestStyle.VirtualHosting, HttpMethods.Put, bucketName, null, null, null);
        else
            return SendRequest(HttpUtil.RequestStyle.BucketInResource, HttpMethods.Put, bucketName, null, null, ObjectTypeChecks.ToStream(payload), null);
    }

    public WalrusResponse GetObjectMetadata(HttpUtil.RequestStyle requestStyle, string bucket)
    {
        return SendRequest(requestStyle, HttpMethods.Head, bucket, null, null, null);
    }

    public WalrusResponse SendRequestWithBody(HttpUtil.RequestStyle requestStyle, string bucket, string key)
    {
        return ListObjectVersions(requestStyle, bucket, key, null);
    }

    /// <summary>
    /// An empty or null versionId adds no query. Otherwise the single version-ID parameter becomes
    /// the query, and FormCanonicalString signs its full query (name and value) rather than just
    /// the name.
    /// </summary>
    public WalrusResponse ListObjectVersions(HttpUtil.RequestStyle requestStyle, string bucket, string key, string versionId)
    {
        string queryParameters = null;
        if (!string.IsNullOrEmpty(versionId))
        {
            ChunkMetadata queryParametersContainer = new ChunkMetadata();
            queryParametersContainer[RequestKeys.VersionIdKey] = versionId;

            queryParameters = ObjectTypeChecks.ToQueryString(queryParametersContainer);
        }

        return SendRequest(requestStyle, HttpMethods.Delete, bucket, key, queryParameters, null);
    }

    /// <summary>
    /// Same version-ID handling as ListObjectVersions, but sent with HttpMethods.Head.
    /// </summary>
    public WalrusResponse PutObjectTagging(HttpUtil.RequestStyle requestStyle, string bucket, string key, string versionId)
    {
        string queryParameters = null;
        if (!string.IsNullOrEmpty(versionId))
        {
            ChunkMetadata queryParametersContainer = new ChunkMetadata();
            queryParametersContainer[RequestKeys.VersionIdKey] = versionId;

            queryParameters = ObjectTypeChecks.ToQueryString(queryParametersContainer);
        }

        return SendRequest(requestStyle, HttpMethods.Head, bucket, key, queryParameters, null);
    }

    public WalrusResponse GetObjectRange(HttpUtil.RequestStyle requestStyle, string bucket, string key, string versionId, ProgressCallback progress)
    {
        return GetObjectWithOptions(requestStyle, bucket, key, versionId, true, progress);
    }

    /// <summary>
    /// autoClose is forwarded unchanged, so callers can choose whether the response is closed for
    /// them. GetObjectRange always passes true.
    /// </summary>
    public WalrusResponse GetObjectWithOptions(HttpUtil.RequestStyle requestStyle, string bucket, string key, string versionId, bool autoClose, ProgressCallback progress)
    {
        string queryParameters = null;
        if (!string.IsNullOrEmpty(versionId))
        {
            ChunkMetadata queryParametersContainer = new ChunkMetadata();
            queryParametersContainer[RequestKeys.VersionIdKey] = versionId;

            queryParameters = ObjectTypeChecks.ToQueryString(queryParametersContainer);
        }

        return SendRequest(requestStyle, HttpMethods.Get, bucket, key, queryParameters, null, null, autoClose, progress);
    }

    public WalrusResponse PutObjectWithCallback(HttpUtil.RequestStyle requestStyle, string bucket, string key, Stream body, ProgressCallback progress)
    {
        return SendRequest(requestStyle, HttpMethods.Put, bucket, key, null, body, progress);
    }

    public WalrusResponse PutObjectWithMetadata(HttpUtil.RequestStyle requestStyle, string bucket, string key, ChunkMetadata metadata, Stream body, ProgressCallback progress)
    {
        // Wraps the already-open stream in a delegate so it fits PutObjectFromFactory. That method
        // passes autoClose false and calls the delegate once.
        return PutObjectFromFactory(requestStyle, bucket, key, metadata, delegate { return body; }, false, progress);
    }

    /// <summary>
    /// The factory is called here, once. A null factory means no body. The resulting stream goes
    /// through the overload that sets retryWithBody to false.
    /// </summary>
    public WalrusResponse PutObjectFromFactory(HttpUtil.RequestStyle requestStyle, string bucket, string key, ChunkMetadata metadata, Fn<Stream> body, bool autoClose, ProgressCallback progress)
    {
        return SendRequest(requestStyle, HttpMethods.Put, bucket, key, null, metadata, body == null ? null : body(), autoClose, progress);
    }

    /// <summary>
    /// Builds the copy headers: the ETagHeader slot holds the encoded source bucket and key, each
    /// preceded by a separator string, and the DateHeader slot holds the upper-cased directive.
    /// Both names are on the list FormCanonicalString keeps, so they are signed.
    /// </summary>
    public WalrusResponse CopyObject(HttpUtil.RequestStyle requestStyle, string sourceBucket, string sourceKey, string sourceVersionId, string bucket, string key, MetadataDirective directive, ChunkMetadata metadata, ProgressCallback progress)
    {
        ChunkMetadata headers = new ChunkMetadata(metadata ?? new ChunkMetadata());
        headers[StorageConstants.HeaderNames.ETagHeader] = StringTable.GetString1() + ObjectTypeChecks.EncodePath(sourceBucket) + StringTable.GetString1() + ObjectTypeChecks.EncodePath(sourceKey);
        headers[StorageConstants.HeaderNames.DateHeader] = directive.ToString().ToUpper();
        if (!string.IsNullOrEmpty(sourceVersionId))
        {
            // A source version is appended to the same header after a separator string, not sent
            // as a separate header.
            headers[StorageConstants.HeaderNames.ETagHeader] = headers[StorageConstants.HeaderNames.ETagHeader] + StringTable.GetString278() + sourceVersionId;
        }

        return SendRequest(requestStyle, HttpMethods.Put, bucket, key, null, headers, null, true, progress);
    }

    /// <summary>
    /// Checks if the bucket name is valid
    /// </summary>
    /// <param name="s">search string</param>
    /// <param name="bucketNaming">search strictness. Valid values: bucketNameRestricted, bucketNameFlexible and bucketNameRelaxed</param>
    /// <returns>A bool representing pass/fail (true/false)</returns>
    public bool IsValidBucketName(string s, BucketNaming bucketNaming)
    {
        // Null or empty names fail before any other rule.
        if (string.IsNullOrEmpty(s))
        {
            return false;
        }

        // regardless what rules are used following checks are mandatory:  
        if (s.Length < 3 || s.Length > 255)
        {
            return false;
        }

        // used characters are letters, digits, dashe, underscores, dots 
        foreach (char c in s)
        {
            // Allows only '_', '.', '-', ASCII digits (0x30–0x39), upper-case letters (65–0x5a)
            // and lower-case letters (0x61–0x7a). For example, "my bucket" fails on the space at
            // every strictness level.
            if (!(c == '_' || c == '.' || c == '-' || (c >= 0x30 && c <= 0x39) || (c >= 65 && c <= 0x5a) || (c >= 0x61 && c <= 0x7a)))
            {
                return false;
            }
        }

        // The loosest level stops after the length and character checks, so "My_Bucket" passes
        // here but fails the lower-case test below.
        if (bucketNaming == BucketNaming.Allowed)
        {
            return true;
        }

        // After the character filter, this rejects only names that start with '_', '.' or '-'.
        if (!char.IsLetterOrDigit(s[0]))
        {
            return false;
        }

        // bucket name must be in lower case
        if (s != s.ToLower())
        {
            return false;
        }

        // Any match of s_bucketNamingRegEx rejects the name at both stricter levels.
        if (s_bucketNamingRegEx.IsMatch(s))
        {
            return false;
        }

        // Only the strictest level continues past here, adding a forbidden substring, a
        // 63-character limit, a rule against a trailing dash and two more forbidden substrings.
        if (bucketNaming == BucketNaming.Valid)
        {
            return true;
        }

        // mandatory checks for restricted version
        if (s.Contains(StringTable.GetString279()))
        {
            return false;
        }

        // The lower bound repeats the earlier check. Only the 63-character upper limit is new at
        // this level.
        if (s.Length < 3 || s.Length > 63)
        {
            return false;
        }

        // bucket name can't end with dash
        if (s[s.Length - 1] == '-')
        {
            return false;
        }

        if (s.Contains(StringTable.GetString280()) || s.Contains(StringTable.GetString281()))
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// A char never exceeds 0xFFFF, so the only character rejected is U+0000. An empty string
    /// returns true, and a null string throws when enumerated.
    /// </summary>
    public bool IsValidXmlText(string s)
    {
        foreach (char c in s)
        {
            if (c > 0 && c <= 0xFFFF)
            {
                continue;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Replaces the five markup characters with table strings. Control characters below a space,
    /// except tab, LF and CR, and code 247 become character entities via ToCharEntity. All other
    /// characters pass through unchanged.
    /// </summary>
    public string XmlEscape(string s)
    {
        StringBuilder result = new StringBuilder();

        foreach (char c in s)
        {
            Int32 code = (Int32)c;

            if (c == '&')
            {
                result.Append(StringTable.GetString282());
            }
            else if (c == '"')
            {
                result.Append(StringTable.GetString283());
            }
            else if (c == '\'')
            {
                result.Append(StringTable.GetString284());
            }
            else if (c == '<')
            {
                result.Append(StringTable.GetString285());
            }
            else if (c == '>')
            {
                result.Append(StringTable.GetString286());
            }
            else if (code < Convert.ToInt32(' ') || code == 247)
            {
                if (Convert.ToInt32((char)9).Equals(code) || Convert.ToInt32((char)10).Equals(code) || Convert.ToInt32((char)13).Equals(code))
                {
                    result.Append(c);
                }
                else
                {
                    result.Append(ObjectTypeChecks.ToCharEntity(c));
                }
            }
            else
            {
                result.Append(c);
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// GetBucket and GetBucketInfo are the same call: HeadObject with VirtualHosting.
    /// </summary>
    public WalrusResponse GetBucket(string bucket)
    {
        return HeadObject(HttpUtil.RequestStyle.VirtualHosting, bucket);
    }

    public WalrusResponse GetBucketInfo(string bucket)
    {
        return HeadObject(HttpUtil.RequestStyle.VirtualHosting, bucket);
    }

    /// <summary>
    /// Builds a signed form upload. A policy (an expiration plus a conditions array of five
    /// one-entry objects) is serialized, base64-encoded from UTF-8 and signed. The form fields
    /// repeat the same condition names, so policy and form stay in step only while both use the
    /// same table entries.
    /// </summary>
    public void PostFormUpload(string bucket, string key, string contentType, string acl, DateTime expiration, Stream content, Action<WalrusResponse> callback, ProgressCallback progress)
    {
        XmlBuilder policy = new XmlBuilder();
        using (policy.BeginObject())
        {
            policy.WriteValue(StringTable.GetString287(), ObjectTypeChecks.FormatIsoDate(expiration));
            policy.WriteName(StringTable.GetString288());
            using (policy.BeginArray())
            {
                using (policy.BeginObject())
                {
                    policy.WriteValue(StringTable.GetString167(), bucket);
                }
                using (policy.BeginObject())
                {
                    policy.WriteValue(StringTable.GetString289(), key);
                }
                using (policy.BeginObject())
                {
                    policy.WriteValue(StringTable.GetString290(), acl);
                }
                using (policy.BeginObject())
                {
                    policy.WriteValue(StringTable.GetString291(), StringTable.GetString292());
                }
                using (policy.BeginObject())
                {
                    policy.WriteValue(StringTable.GetString293(), contentType);
                }
            }
        }

        // Replaces this instance's endpoint with one built from the bucket and the default region.
        // That change stays for every later request made through this object.
        SetEndpoint(new Uri(string.Format(StringTable.GetString294(), bucket, StorageConstants.DefaultRegion)));

        string encodedPolicy = ObjectTypeChecks.ToBase64(Encoding.UTF8.GetBytes(policy.ToString()));
        // The HMAC covers the base64 text of the policy, not the raw policy.
        string signature = ObjectTypeChecks.ToBase64(ObjectTypeChecks.HmacSha1(Encoding.UTF8, _secretKey, encodedPolicy));

        ChunkMetadata headers = new ChunkMetadata();
        MemoryStream body = new MemoryStream();
        // FormWriter fills headers while it writes, so the headers passed to the request factory
        // below are complete only after this block ends. The file part is written last, after all
        // the signing fields.
        using (FormWriter form = new FormWriter(new BinaryWriter(body), headers))
        {
            form.WriteField(StringTable.GetString289(), key);
            form.WriteField(StringTable.GetString290(), acl);
            form.WriteField(StringTable.GetString293(), contentType);
            form.WriteField(StringTable.GetString291(), StringTable.GetString292());
            form.WriteField(StringTable.GetString270(), AccessKeyId());
            form.WriteField(StringTable.GetString295(), encodedPolicy);
            form.WriteField(StringTable.GetString272(), signature);
            form.WriteFile(StringTable.GetString34(), StringTable.GetString296(), contentType, content);
        }

        // Rewinds the buffer so the request reads the form from its start rather than from the end
        // where writing stopped.
        body.Position = 0L;
        Execute(StreamRequestFactory.Create(StringTable.GetString297(), headers, body, progress), callback);
    }

    /// <summary>
    /// Builds a presigned GET valid for 30 minutes from local now and sends it through the
    /// asynchronous Execute with the caller's callback.
    /// </summary>
    public void GetPresignedDownload(string bucket, string key, Action<WalrusResponse> callback, ProgressCallback progress)
    {
        TimeSpan validity = TimeSpan.FromMinutes(30d);
        SetEndpoint(new Uri(string.Format(StringTable.GetString294(), bucket, StorageConstants.DefaultRegion)));

        string url = BuildPresignedUrl(HttpUtil.RequestStyle.BucketInResource, HttpMethods.Get, bucket, key, DateTime.Now.Add(validity));
        // Removes as many leading characters as the endpoint's string form has, so the presigned
        // URL must start with a base of exactly that length. The endpoint set just above is built
        // from the same bucket and default region.
        string relativeUrl = url.Substring(Endpoint().ToString().Length);

        Execute(PresignedRequestFactory.Create(relativeUrl, progress), callback);
    }

    private WalrusResponse SendRequest(HttpUtil.RequestStyle requestStyle, string method, string bucket, string key, string query, ProgressCallback progress)
    {
        return SendRequest(requestStyle, method, bucket, key, query, (Stream)null, progress);
    }

    private WalrusResponse SendRequest(HttpUtil.RequestStyle requestStyle, string method, string bucket, string key, string query, Stream body, ProgressCallback progress)
    {
        return SendRequest(requestStyle, method, bucket, key, query, null, body, true, progress);
    }

    private WalrusResponse SendRequest(HttpUtil.RequestStyle requestStyle, string method, string bucket, string key, string query, ChunkMetadata headers, Stream body, bool autoClose, ProgressCallback progress)
    {
        // The stream is wrapped in a delegate that returns the same instance each time.
        // retryWithBody is false, so ExecuteRequest never retries a request whose body may already
        // have been read.
        return SendRequest(requestStyle, method, bucket, key, query, headers, delegate { return body; }, false, autoClose, progress);
    }

    private WalrusResponse SendRequest(HttpUtil.RequestStyle requestStyle, string method, string bucket, string key, string query, ChunkMetadata headers, Fn<Stream> bodyFactory, bool retryWithBody, bool autoClose, ProgressCallback progress)
    {
        // A fresh config from the factory drives the clock-sync retry decision for this call and
        // its retry.
        return ExecuteRequest(_configFactory(), requestStyle, method, bucket, key, query, headers, bodyFactory, retryWithBody, autoClose, progress);
    }

    /// <summary>
    /// When the endpoint authority equals the default region, the Host header is that region and
    /// any request naming a bucket is forced to VirtualHosting. Otherwise the Host header is the
    /// endpoint authority and the caller's style is kept.
    /// </summary>
    public WalrusResponse ExecuteRequest(IClientConfig config, HttpUtil.RequestStyle requestStyle, string method, string bucket, string key, string query, ChunkMetadata headers, Fn<Stream> bodyFactory, bool retryWithBody, bool autoClose, ProgressCallback progress)
    {
        string host = StorageConstants.DefaultRegion;
        if (_host == StorageConstants.DefaultRegion)
        {
            if (bucket != null)
            {
                requestStyle = HttpUtil.RequestStyle.VirtualHosting;
            }
        }
        else
        {
            host = _host;
        }

        string resource = BuildResourcePath(bucket, key, query, requestStyle);
        // The details record the style, the endpoint path without leading slashes, bucket, key and
        // query. AuthorizeRequest later casts them back and rebuilds the signed resource from
        // them.
        PresignedRequest details = new PresignedRequest(requestStyle, Endpoint().AbsolutePath.TrimStart('/'), bucket, key, query);

        headers = headers == null ? new ChunkMetadata() : headers;
        // Overwrites any Host the caller supplied, so the Host always reflects the choice made
        // above.
        headers[HeaderNames.Host] = host;

        if (SigningPolicy.UseDefaultContentType() && !headers.ContainsKey(HeaderNames.ContentType))
        {
            headers[HeaderNames.ContentType] = SigningDefaults.ContentType;
        }

        // When true, a fixed value is written into the ExpiresHeader slot of the request headers.
        if (_reducedRedundancy)
        {
            headers[StorageConstants.HeaderNames.ExpiresHeader] = RequestKeys.ReducedRedundancyValue;
        }

        // The factory is called on every pass, including the retry, so a factory returning one
        // stream hands back the same instance.
        Stream body = bodyFactory();
        ServiceRequest request = ServiceRequest.Create(method, resource, headers, body, progress, _configFactory());
        request.SetDetails(details);
        request.SetAutoClose(autoClose);

        Uri requestUri = null;
        // Always true, since Host was set above. The port is appended only when it is not the
        // scheme's default and the host has no port separator yet. For example, host "h" over HTTP
        // on port 8080 becomes "h" plus the separator plus "8080".
        if (headers.ContainsKey(HeaderNames.Host))
        {
            // The retry passes these same headers back in, and this check stops the port being
            // appended a second time.
            if (!headers[HeaderNames.Host].Contains(StringTable.GetString298()))
            {
                if (!_isHttps && Endpoint().Port != 80)
                {
                    headers[HeaderNames.Host] = headers[HeaderNames.Host] + StringTable.GetString298() + Endpoint().Port.ToString();
                }
                else if (_isHttps && Endpoint().Port != 443)
                {
                    headers[HeaderNames.Host] = headers[HeaderNames.Host] + StringTable.GetString298() + Endpoint().Port.ToString();
                }
            }

            requestUri = new Uri((_isHttps ? StringTable.GetString299() : StringTable.GetString31()) + headers[HeaderNames.Host] + Endpoint().PathAndQuery);
        }

        WalrusResponse response = Execute(request, requestUri, null);

        // Forbidden triggers one clock-sync attempt. This happens only when the config allows it,
        // there is no body (or a retry with body is allowed) and the response text matches the
        // server-time pattern.
        if (response != null && response.StatusCode.Equals(HttpStatusCodes.Forbidden))
        {
            if (config.ShouldSyncClock() && (body == null || retryWithBody))
            {
                string responseText = response.ResponseText;
                Match match = Regex.Match(responseText, StringTable.GetString300(), RegexOptions.Singleline);
                if (match.Success)
                {
                    string serverTime = match.Groups[1].Value;
                    // The first regex group is parsed with DateTime.Parse, which throws if the
                    // text is not a date. The difference from local time becomes the skew
                    // AuthorizeRequest applies.
                    _clockSkew = DateTime.Parse(serverTime) - DateTime.Now;
                    // Disables sync on this same config before recursing, so a second Forbidden on
                    // the retry does not loop.
                    config.DisableClockSync();
                    return ExecuteRequest(config, requestStyle, method, bucket, key, query, headers, bodyFactory, retryWithBody, autoClose, progress);
                }
            }
        }

        return response;
    }

    public static string BuildResourcePath(string bucket, string key, string query, HttpUtil.RequestStyle requestStyle)
    {
        return BuildResourcePathWithSlash(bucket, key, query, requestStyle, false);
    }

    /// <summary>
    /// For VirtualHosting the path is the bucket, then '/' and the encoded key. For other styles
    /// only the encoded key appears, because the bucket is carried elsewhere. A query is appended
    /// after a separator string. For example, VirtualHosting with bucket "b", no key and no query
    /// gives "b".
    /// </summary>
    public static string BuildResourcePathWithSlash(string bucket, string key, string query, HttpUtil.RequestStyle requestStyle, bool includeSlash)
    {
        StringBuilder path = new StringBuilder();
        if (requestStyle == HttpUtil.RequestStyle.VirtualHosting)
        {
            path.Append(bucket);
        }

        if (key != null)
        {
            if (requestStyle == HttpUtil.RequestStyle.VirtualHosting)
            {
                path.Append('/');
            }
            path.Append(ObjectTypeChecks.EncodePath(key));
        }

        if (query != null)
        {
            path.Append(StringTable.GetString69() + query);
        }

        return path.ToString();
    }

    /// <summary>
    /// Makes the canonical String for Authorization
    /// </summary>
    /// <param name="requestStyle"></param>
    /// <param name="requestMethodType"></param>
    /// <param name="requestUri"></param>
    /// <param name="requestHeaders"></param>
    /// <param name="dateString"></param>
    /// <returns></returns>
    private static string FormCanonicalString(HttpUtil.RequestStyle requestStyle, string requestMethodType, string requestUri, ChunkMetadata requestHeaders, string dateString)
    {
        // The canonical string is the method, the header values, the resource, then either the
        // whole version-ID query or a single subresource name. Each part is separated by the same
        // table string.
        StringBuilder requestNormalized = new StringBuilder();
        requestNormalized.Append(requestMethodType);
        requestNormalized.Append(StringTable.GetString263());

        ChunkMetadata headerGroup = new ChunkMetadata();
        if (requestHeaders != null)
        {
            foreach (string requestHeader in requestHeaders.Keys)
            {
                // Only the date, content-type, content-md5 and storage-prefixed headers are kept;
                // every other request header is left out of the signature.
                if (requestHeader.Equals(HeaderNames.Date, StringComparison.InvariantCultureIgnoreCase) || requestHeader.Equals(HeaderNames.ContentType, StringComparison.InvariantCultureIgnoreCase) || requestHeader.Equals(HeaderNames.ContentMd5, StringComparison.InvariantCultureIgnoreCase) || requestHeader.ToLowerInvariant().StartsWith(StringTable.GetString132()) || ObjectTypeChecks.IsAnyOf(requestHeader.ToLowerInvariant(), new object[] { StorageConstants.HeaderNames.ETagHeader, StorageConstants.HeaderNames.DateHeader }))
                {
                    if (requestHeader.ToLowerInvariant().StartsWith(StringTable.GetString132()))
                    {
                        headerGroup[requestHeader.ToLowerInvariant()] = requestHeaders[requestHeader];
                    }
                    else
                    {
                        headerGroup[requestHeader] = requestHeaders[requestHeader];
                    }
                }
            }
        }

        // When the kept headers include the ContentLengthHeader name, the date slot is blanked. An
        // explicit dateString is applied afterwards and wins, which is how presigned URLs put
        // their expiry in that slot.
        if (headerGroup.ContainsKey(StorageConstants.HeaderNames.ContentLengthHeader))
        {
            headerGroup[HeaderNames.Date.ToLower()] = string.Empty;
        }

        if (dateString != null)
        {
            headerGroup[HeaderNames.Date.ToLower()] = dateString;
        }

        // Content-type and MD5 slots are always present, even when empty, so their lines hold
        // fixed places in the sorted output.
        foreach (string key in new string[2] { HeaderNames.ContentType, HeaderNames.ContentMd5 })
        {
            if (!headerGroup.ContainsKey(key))
            {
                headerGroup[key] = string.Empty;
            }
        }

        // Ordinal sort keeps the order independent of culture. Headers starting with the
        // ContentTypeHeader prefix are written as a lower-cased name, a separator and the trimmed
        // value; every other kept header contributes only its value.
        foreach (string header in ObjectTypeChecks.Sort<string>(headerGroup.Keys, CompareOrdinal))
        {
            if (StringOps.StartsWith(header, StorageConstants.HeaderNames.ContentTypeHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                requestNormalized.Append(header.ToLower());
                requestNormalized.Append(StringTable.GetString298());
                requestNormalized.Append(headerGroup[header].Trim());
            }
            else
            {
                requestNormalized.Append(headerGroup[header]);
            }

            requestNormalized.Append(StringTable.GetString263());
        }

        Converter<string, string> replaceConverter = ReplaceWithUrlEncodedBackSlash;

        int queryStringIndex = requestUri.IndexOf('?');

        if (queryStringIndex == -1)
        {
            requestNormalized.Append(StringTable.GetString1() + replaceConverter(requestUri));
        }
        else
        {
            // some resource could have query string parameter (specs) and should not be included in the signature
            requestNormalized.Append(StringTable.GetString1() + replaceConverter(requestUri.Substring(0, queryStringIndex)));
        }

        // A path-style resource with no separator in it (a bare bucket or an empty path) gets one
        // appended, so bucket-level requests sign a trailing separator.
        if (requestStyle == HttpUtil.RequestStyle.BucketInResource && !requestUri.Contains(StringTable.GetString1()))
        {
            requestNormalized.Append(StringTable.GetString1());
        }

        Match find = _subresourceRegex.Match(requestUri);

        // A version-ID match appends the whole query parsed through a Uri, which begins with '?',
        // so its value is signed. Any other subresource match appends only its name after the
        // query-start string, leaving its value out of the signature.
        if (find.Success)
        {
            if (find.Groups[1].Value == RequestKeys.VersionIdKey)
            {
                Uri canonicalUri = new Uri(StringTable.GetString301() + requestUri);
                requestNormalized.Append(canonicalUri.Query);
            }
            else
            {
                requestNormalized.Append(StringTable.GetString69() + find.Groups[1].Value);
            }
        }

        return requestNormalized.ToString();
    }

    /// <summary>
    /// Signs the request
    /// </summary>
    /// <param name="client"></param>
    /// <param name="request"></param>
    public override void AuthorizeRequest(HttpWebRequest client, ServiceRequest request)
    {
        // The cast expects the PresignedRequest that ExecuteRequest attached, so a request built
        // any other way fails here with InvalidCastException.
        PresignedRequest details = (PresignedRequest)request.Details();
        HttpUtil.RequestStyle requestStyle = details.RequestStyle();

        string resource = details.BuildUrl();

        ChunkMetadata requestHeaders = new ChunkMetadata();

        foreach (string requestHeaderKey in client.Headers.AllKeys)
        {
            // The content-length name is skipped with a case-sensitive compare and Date with a
            // case-insensitive one. Date is set freshly below, so any value already on the request
            // never reaches the signature.
            if (string.Compare(requestHeaderKey, StorageConstants.HeaderNames.ContentLengthHeader) == 0 || string.Compare(requestHeaderKey, HeaderNames.Date, true) == 0)
            {
                continue;
            }

            requestHeaders[requestHeaderKey] = client.Headers[requestHeaderKey];
        }

        // ContentType lives in a property rather than in Headers on HttpWebRequest, so it is added
        // here to be signed.
        if (client.ContentType != null)
            requestHeaders[HeaderNames.ContentType] = client.ContentType;

        // The skew shifts the signed date toward the server's clock. With zero skew this is plain
        // UTC now, formatted with the invariant culture so the text does not depend on locale.
        var datetime = DateTime.UtcNow;
        datetime = datetime.Add(_clockSkew);
        
        var dateString2 = datetime.ToString(StringTable.GetString302(), CultureInfo.InvariantCulture);
        // The date header is restricted on HttpWebRequest headers, so it is set through a
        // non-public method found by reflection; where the runtime has no such method, the
        // request's Date property sets the header.
        MethodInfo addDateInfo = client.Headers.GetType().GetMethod(StringTable.GetString303(), BindingFlags.Instance | BindingFlags.NonPublic);
        if (addDateInfo != null) addDateInfo.Invoke(client.Headers, new string[2] { StringTable.GetString304(), dateString2 });
        else client.Date = datetime;
        requestHeaders[HeaderNames.Date] = dateString2;

        // A null dateString means the Date value just added is what gets signed.
        string requestUri = FormCanonicalString(requestStyle, client.Method, resource, requestHeaders, null);

        string formCanonicalString = null;
        if (UseSecurityGateway())
        {
            try
            {
                // On success the gateway call replaces _accessKeyId through its out parameter, so
                // the Authorization header below and all later requests on this instance use the
                // key ID the gateway returned.
                StorageSoapClient securityGateway = string.IsNullOrEmpty(BucketName()) ? new StorageSoapClient() : new StorageSoapClient(BucketName());

                formCanonicalString = securityGateway.GetResourceString(GatewayKey(), GatewayScope(), GatewayToken(), requestUri, details.SecretKey(), out _accessKeyId);

                // An exact, case-sensitive match of the returned string with a fixed value is
                // treated as a refusal: it is logged and raised as SecurityGateway403Exception.
                if (string.Compare(formCanonicalString, StringTable.GetString305(), false) == 0)
                {
                    LogFacade.Error(StringTable.GetString306());
                    throw new SecurityGateway403Exception();
                }
            }
            catch (SecurityGateway403Exception)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogFacade.Error(StringTable.GetString307(), ex);
                throw;
            }
        }
        else
        {
            // Local signing is base64 of HMAC-SHA1 over the UTF-8 canonical string, keyed with the
            // secret.
            formCanonicalString = ObjectTypeChecks.ToBase64(ObjectTypeChecks.HmacSha1(Encoding.UTF8, _secretKey, requestUri));
        }

        // Authorization is set in the header
        (client.Headers as NameValueCollection)[HeaderNames.Authorization] = string.Format(StringTable.GetString308(), _accessKeyId, formCanonicalString);
        
        // Keep-alive is turned off, so each signed request uses its own connection.
        client.Accept = StringTable.GetString309();
        client.KeepAlive = false;
    }

    /// <summary>
    /// Reads the sync-clock flag and retry count from the current application options on every
    /// call, so option changes apply to the next request.
    /// </summary>
    private static IClientConfig CreateDefaultConfig()
    {
        return new ClientConfig(TorbeRo.Client.Options.AppConfig.Current.CurrentOptions.GeneralOptions.SyncClock, TorbeRo.Client.Options.AppConfig.Current.CurrentOptions.GeneralOptions.SyncClockRetries);
    }

    /// <summary>
    /// Forms a query string parameter
    /// </summary>
    /// <param name="keyvalueItem"></param>
    /// <returns></returns>
    private static string FormQueryParameter(KeyValuePair<string, string> keyvalueItem)
    {
        // Only the value is URL-encoded. The key is used as given, which is why callers pass fixed
        // table names as keys.
        return keyvalueItem.Key + StringTable.GetString310()
                                + ObjectTypeChecks.UrlEncode(keyvalueItem.Value);
    }

    /// <summary>
    /// The comparison for string for List.Sort method
    /// </summary>
    /// <param name="left">string for comparison</param>
    /// <param name="right">string for comparison</param>
    /// <returns></returns>
    private static int CompareOrdinal(string left, string right)
    {
        // Ordinal comparison orders upper-case before lower-case ASCII and ignores culture, so the
        // same headers always sort the same way.
        return string.Compare(left, right, StringComparison.Ordinal);
    }

    /// <summary>
    /// Replaces the path separator with its encoded form
    /// </summary>
    /// <param name="match">string</param>
    /// <returns>string with the separator replaced</returns>
    private static string ReplaceWithUrlEncodedBackSlash(string match)
    {
        // Applied only to the path part of the resource before signing. The query part is handled
        // separately through the subresource match.
        return match.Replace(StringTable.GetString311(), StringTable.GetString312());
    }

    #region URL Manipulation

    /// <summary>
    /// Matching names are rejected at the Valid and Restricted strictness levels.
    /// </summary>
    private static readonly Regex s_bucketNamingRegEx = new Regex(StringTable.GetString313());

    /// <summary>
    /// Built from every entry in RequestKeys.SubresourceNames. FormCanonicalString reads group 1 as
    /// the matched name and compares it with VersionIdKey.
    /// </summary>
    private readonly static Regex _subresourceRegex = new Regex(string.Concat(StringTable.GetString314(), ObjectTypeChecks.Join<string>(StringTable.GetString315(), RequestKeys.SubresourceNames), StringTable.GetString316()));

    #endregion

    /// <summary>
    /// Query names used by the operations above. Static fields initialize in textual order, so
    /// SubresourceNames must stay last; if it moved above the others, the array would hold nulls.
    /// </summary>
    private static class RequestKeys
    {
        public static readonly string ContentTypeKey = StringTable.GetString290();
        public static readonly string AclKey = StringTable.GetString317();
        public static readonly string TaggingKey = StringTable.GetString318();
        public static readonly string PayloadHashKey = StringTable.GetString274();
        public static readonly string ReducedRedundancyValue = StringTable.GetString164();
        public static readonly string UploadsKey = StringTable.GetString319();
        public static readonly string LocationKey = StringTable.GetString174();
        public static readonly string VersionIdKey = StringTable.GetString320();
        public static readonly string[] SubresourceNames = new string[] { ContentTypeKey, AclKey, TaggingKey, PayloadHashKey, UploadsKey, LocationKey, VersionIdKey };
    }
}
