/*
 * Groups shared string constants for actions, ACL principals, setting keys, service defaults and
 * HTTP header names. Static field initializers fill them from StringTable or Resources, and the
 * list fields gather the single values declared above them.
 */
using System.Collections.Generic;
using TorbeRo.Base.Data;
using TorbeRo.WalrusClient.Properties;
using Resources2;

public static class StorageConstants
{
    public static class ActionNames
    {
        public static readonly string ReadAction = StringTable.GetString119();
        public static readonly string WriteAction = StringTable.GetString120();
        public static readonly string ReadAclAction = StringTable.GetString121();
        public static readonly string WriteAclAction = StringTable.GetString122();
        public static readonly string FullControlAction = StringTable.GetString123();

        /// <summary>
        /// Static initializers run in textual order, so this array must stay below the five fields
        /// it lists; placed above them, it would hold nulls. Its order is read, write, read ACL,
        /// write ACL, full control.
        /// </summary>
        public static readonly IEnumerable<string> AllActions = new[]
        {
            ReadAction,
            WriteAction,
            ReadAclAction,
            WriteAclAction,
            FullControlAction
        };
    }

    public static class AclPrincipals
    {
        /// <summary>
        /// The three group principals pass true with a localized name and description, while
        /// OwnerPrincipal uses the shorter constructor with false and a string-table name.
        /// </summary>
        public static readonly ACLPrincipal AllUsers = new ACLPrincipal(StringTable.GetString114(), Resources.strAllUsers, true, Resources.strAllUsersDescription, PrincipalType.Anonymous);
        public static readonly ACLPrincipal AuthenticatedUsers = new ACLPrincipal(StringTable.GetString115(), Resources.strAuthenticatedUsers, true, Resources.strAuthenticatedUsersDescription, PrincipalType.Authenticated);
        public static readonly ACLPrincipal LogDelivery = new ACLPrincipal(StringTable.GetString116(), Resources.strLogDelivery, true, Resources.strLogDeliveryDescription, PrincipalType.ServerLog);
        public static readonly ACLPrincipal OwnerPrincipal = new ACLPrincipal(StringTable.GetString117(), StringTable.GetString118(), false);
        /// <summary>
        /// The same ordering rule as AllActions applies: this line must follow the four principals
        /// it lists.
        /// </summary>
        public static readonly IEnumerable<ACLPrincipal> AllPrincipals = new[] { AllUsers, AuthenticatedUsers, LogDelivery, OwnerPrincipal };
    }

    public static class SettingKeys
    {
        public static readonly string VersioningKey = StringTable.GetString4();
        public static readonly string LoggingKey = StringTable.GetString5();
        public static readonly string LifecycleKey = StringTable.GetString124();
        public static readonly string CorsKey = StringTable.GetString125();
        public static readonly string PolicyKey = StringTable.GetString126();
    }

    /// <summary>
    /// The only field here without readonly, so any code can replace the default region, and every
    /// later reader sees the new value.
    /// </summary>
    public static string DefaultRegion = StringTable.GetString111();
    public static readonly string ServiceHost = StringTable.GetString112();
    public static readonly string DefaultServiceUrl = StringTable.GetString113();

    public static class HeaderNames
    {
        public static readonly string ContentTypeHeader = StringTable.GetString127();
        public static readonly string ContentLengthHeader = StringTable.GetString128();
        public static readonly string ContentMd5Header = StringTable.GetString129();
        public static readonly string ETagHeader = StringTable.GetString130();
        public static readonly string DateHeader = StringTable.GetString131();
        public static readonly string AmzDateHeader = StringTable.GetString132();
        public static readonly string AuthorizationHeader = StringTable.GetString133();
        public static readonly string HostHeader = StringTable.GetString134();
        public static readonly string RangeHeader = StringTable.GetString135();
        public static readonly string CacheControlHeader = StringTable.GetString136();
        public static readonly string ExpiresHeader = StringTable.GetString137();
        public static readonly string ContentEncodingHeader = StringTable.GetString138();

        public static readonly string ContentDispositionHeader = StringTable.GetString139();
        public static readonly string MetaPrefixHeader = StringTable.GetString140();
        /// <summary>
        /// Both names append a suffix to AmzDateHeader, which is why they come after it; declared
        /// earlier, they would hold only the suffix.
        /// </summary>
        public static readonly string AmzDateTokenHeader = AmzDateHeader + StringTable.GetString142();
        public static readonly string AmzDateAuthHeader = AmzDateHeader + StringTable.GetString141();
    }
}
