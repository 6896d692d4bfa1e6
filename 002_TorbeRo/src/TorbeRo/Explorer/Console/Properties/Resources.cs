namespace TorbeRo.Explorer.Console.Properties {
    using System;


    /// <summary>
    ///   The resource manager over the embedded Resources.resx, and the properties callers use that
    ///   no Designer part holds.
    /// </summary>
    internal partial class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TorbeRo.Explorer.Console.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap about{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("about", resourceCulture)));}}
        internal static System.Drawing.Bitmap about_pro{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("about_pro", resourceCulture)));}}
        internal static System.Drawing.Bitmap acess{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("acess", resourceCulture)));}}
        internal static System.Drawing.Bitmap addftp32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("addftp32", resourceCulture)));}}
        internal static System.Drawing.Bitmap akaza16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("akaza16", resourceCulture)));}}
        internal static System.Drawing.Bitmap akaza32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("akaza32", resourceCulture)));}}
        internal static System.Drawing.Bitmap akaza_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("akaza_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap akaza_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("akaza_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap amazon16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("amazon16", resourceCulture)));}}
        internal static System.Drawing.Bitmap amazon32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("amazon32", resourceCulture)));}}
        internal static System.Drawing.Bitmap amazon_add32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("amazon_add32", resourceCulture)));}}
        internal static System.Drawing.Bitmap amazon_china_16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("amazon_china_16", resourceCulture)));}}
        internal static System.Drawing.Bitmap amazon_china_32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("amazon_china_32", resourceCulture)));}}
        internal static System.Drawing.Bitmap amazon_china_32_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("amazon_china_32_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap amazon_china_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("amazon_china_round", resourceCulture)));}}
        internal static string ArchivingToGlacier30DaysAfterIA{get{return ResourceManager.GetString("ArchivingToGlacier30DaysAfterIA", resourceCulture);}}
        internal static string ArchivingToGlacierAfterIA{get{return ResourceManager.GetString("ArchivingToGlacierAfterIA", resourceCulture);}}
        internal static System.Drawing.Bitmap arrow{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arrow", resourceCulture)));}}
        internal static System.Drawing.Bitmap arrowDown{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arrowDown", resourceCulture)));}}
        internal static System.Drawing.Bitmap auro16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("auro16", resourceCulture)));}}
        internal static System.Drawing.Bitmap auro32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("auro32", resourceCulture)));}}
        internal static System.Drawing.Bitmap auro32_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("auro32_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap auro_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("auro_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap azure16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("azure16", resourceCulture)));}}
        internal static System.Drawing.Bitmap azure_32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("azure_32", resourceCulture)));}}
        internal static System.Drawing.Bitmap azure_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("azure_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap azure_file_16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("azure_file_16", resourceCulture)));}}
        internal static System.Drawing.Bitmap azure_file_32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("azure_file_32", resourceCulture)));}}
        internal static System.Drawing.Bitmap azure_file_add32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("azure_file_add32", resourceCulture)));}}
        internal static System.Drawing.Bitmap azure_file_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("azure_file_round", resourceCulture)));}}
        internal static string AzureAccountTypeAzureInChina{get{return ResourceManager.GetString("AzureAccountTypeAzureInChina", resourceCulture);}}
        internal static string AzureAccountTypeAzureInGermany{get{return ResourceManager.GetString("AzureAccountTypeAzureInGermany", resourceCulture);}}
        internal static string AzureAccountTypeDefault{get{return ResourceManager.GetString("AzureAccountTypeDefault", resourceCulture);}}
        internal static string AzureAccountTypeDevelopmentStorage{get{return ResourceManager.GetString("AzureAccountTypeDevelopmentStorage", resourceCulture);}}
        internal static string AzureAccountTypeGovernment{get{return ResourceManager.GetString("AzureAccountTypeGovernment", resourceCulture);}}
        internal static System.Drawing.Bitmap B2_16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("B2_16", resourceCulture)));}}
        internal static System.Drawing.Bitmap B2_32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("B2_32", resourceCulture)));}}
        internal static System.Drawing.Bitmap B2_32Add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("B2_32Add", resourceCulture)));}}
        internal static System.Drawing.Bitmap B2_round16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("B2_round16", resourceCulture)));}}
        internal static System.Drawing.Bitmap BACK{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("BACK", resourceCulture)));}}
        internal static System.Drawing.Bitmap BACK_DIZ{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("BACK_DIZ", resourceCulture)));}}
        internal static System.Drawing.Bitmap bucket_acl{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bucket_acl", resourceCulture)));}}
        internal static System.Drawing.Bitmap bucket_acl_private{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bucket_acl_private", resourceCulture)));}}
        internal static System.Drawing.Bitmap bucket_acl_share{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bucket_acl_share", resourceCulture)));}}
        internal static System.Drawing.Bitmap cap_report{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cap_report", resourceCulture)));}}
        internal static string CapCurrent{get{return ResourceManager.GetString("CapCurrent", resourceCulture);}}
        internal static System.Drawing.Bitmap caringo32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("caringo32", resourceCulture)));}}
        internal static System.Drawing.Bitmap caringo_16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("caringo_16", resourceCulture)));}}
        internal static System.Drawing.Bitmap caringo_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("caringo_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap caringo_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("caringo_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap centurylink16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("centurylink16", resourceCulture)));}}
        internal static System.Drawing.Bitmap centurylink32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("centurylink32", resourceCulture)));}}
        internal static System.Drawing.Bitmap centurylink_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("centurylink_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap centurylink_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("centurylink_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap chart{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("chart", resourceCulture)));}}
        internal static System.Drawing.Bitmap checkingForUpdate{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("checkingForUpdate", resourceCulture)));}}
        internal static System.Drawing.Bitmap cisco16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cisco16", resourceCulture)));}}
        internal static System.Drawing.Bitmap cisco32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cisco32", resourceCulture)));}}
        internal static System.Drawing.Bitmap cisco_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cisco_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap cisco_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cisco_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap clodo16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("clodo16", resourceCulture)));}}
        internal static System.Drawing.Bitmap clodo32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("clodo32", resourceCulture)));}}
        internal static System.Drawing.Bitmap clodo_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("clodo_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap clodo_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("clodo_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap close{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("close", resourceCulture)));}}
        internal static System.Drawing.Bitmap close_over{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("close_over", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloud_a{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloud_a", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloud_a_16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloud_a_16", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloud_a_32_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloud_a_32_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloud_a_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloud_a_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloud_drive_16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloud_drive_16", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloud_drive_32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloud_drive_32", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloud_drive_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloud_drive_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloud_drive_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloud_drive_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloudian16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloudian16", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloudian32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloudian32", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloudian_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloudian_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloudian_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloudian_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap CloudIt16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloudIt16", resourceCulture)));}}
        internal static System.Drawing.Bitmap CloudIt32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloudIt32", resourceCulture)));}}
        internal static System.Drawing.Bitmap CloudIt_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloudIt_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap CloudIt_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloudIt_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloudwatt_16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloudwatt_16", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloudwatt_32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloudwatt_32", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloudwatt_add32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloudwatt_add32", resourceCulture)));}}
        internal static System.Drawing.Bitmap cloudwatt_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cloudwatt_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap compare{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("compare", resourceCulture)));}}
        internal static System.Drawing.Bitmap compare_small{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("compare_small", resourceCulture)));}}
        internal static System.Drawing.Bitmap confirm{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("confirm", resourceCulture)));}}
        internal static System.Drawing.Bitmap connectria16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("connectria16", resourceCulture)));}}
        internal static System.Drawing.Bitmap connectria32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("connectria32", resourceCulture)));}}
        internal static System.Drawing.Bitmap connectria32_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("connectria32_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap connectria_panel{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("connectria_panel", resourceCulture)));}}
        internal static System.Drawing.Bitmap CONSTANT{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CONSTANT", resourceCulture)));}}
        internal static System.Drawing.Bitmap CONSTANT16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CONSTANT16", resourceCulture)));}}
        internal static System.Drawing.Bitmap CONSTANT_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CONSTANT_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap CONSTANTround{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CONSTANTround", resourceCulture)));}}
        internal static System.Drawing.Bitmap copy{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("copy", resourceCulture)));}}
        internal static System.Drawing.Bitmap copy1{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("copy1", resourceCulture)));}}
        internal static System.Drawing.Bitmap DDN_16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("DDN_16", resourceCulture)));}}
        internal static System.Drawing.Bitmap DDN_32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("DDN_32", resourceCulture)));}}
        internal static System.Drawing.Bitmap DDN_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("DDN_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap DDN_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("DDN_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap delete{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete", resourceCulture)));}}
        internal static System.Drawing.Bitmap din16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("din16", resourceCulture)));}}
        internal static System.Drawing.Bitmap din32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("din32", resourceCulture)));}}
        internal static System.Drawing.Bitmap din32_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("din32_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap din_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("din_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap distribution{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("distribution", resourceCulture)));}}
        internal static string FontName{get{return ResourceManager.GetString("FontName", resourceCulture);}}
        internal static string forceUpgradeMessage{get{return ResourceManager.GetString("forceUpgradeMessage", resourceCulture);}}
        internal static string JobMemberCollection{get{return ResourceManager.GetString("JobMemberCollection", resourceCulture);}}
        internal static string msgInvalidBoxTTL{get{return ResourceManager.GetString("msgInvalidBoxTTL", resourceCulture);}}
        internal static string PreffixTTL{get{return ResourceManager.GetString("PreffixTTL", resourceCulture);}}
        internal static string strAccessKey{get{return ResourceManager.GetString("strAccessKey", resourceCulture);}}
        internal static string strAccountAlreadyExists{get{return ResourceManager.GetString("strAccountAlreadyExists", resourceCulture);}}
        internal static string strAccountId{get{return ResourceManager.GetString("strAccountId", resourceCulture);}}
        internal static string strAccountTypeEurope{get{return ResourceManager.GetString("strAccountTypeEurope", resourceCulture);}}
        internal static string strAccountTypeUS{get{return ResourceManager.GetString("strAccountTypeUS", resourceCulture);}}
        internal static string strACLEditor_Permission{get{return ResourceManager.GetString("strACLEditor_Permission", resourceCulture);}}
        internal static string strAddedAndRotatedPermissionsKeyToUser{get{return ResourceManager.GetString("strAddedAndRotatedPermissionsKeyToUser", resourceCulture);}}
        internal static string strAddedPermissionsKeyToUser{get{return ResourceManager.GetString("strAddedPermissionsKeyToUser", resourceCulture);}}
        internal static string strAdmin{get{return ResourceManager.GetString("strAdmin", resourceCulture);}}
        internal static string strAmazonSignUpUrl{get{return ResourceManager.GetString("strAmazonSignUpUrl", resourceCulture);}}
        internal static string strAmpersand{get{return ResourceManager.GetString("strAmpersand", resourceCulture);}}
        internal static string strApplicationKey{get{return ResourceManager.GetString("strApplicationKey", resourceCulture);}}
        internal static string strApplyPolicyForUserPolicyCreated{get{return ResourceManager.GetString("strApplyPolicyForUserPolicyCreated", resourceCulture);}}
        internal static string strArchiveRetrievalStarted{get{return ResourceManager.GetString("strArchiveRetrievalStarted", resourceCulture);}}
        internal static string strAwsShippingAdress{get{return ResourceManager.GetString("strAwsShippingAdress", resourceCulture);}}
        internal static string strBack{get{return ResourceManager.GetString("strBack", resourceCulture);}}
        internal static string strBucketPolicy{get{return ResourceManager.GetString("strBucketPolicy", resourceCulture);}}
        internal static string strCanBeChangedIndividually{get{return ResourceManager.GetString("strCanBeChangedIndividually", resourceCulture);}}
        internal static string strCannotFoundEntityToWorkWith{get{return ResourceManager.GetString("strCannotFoundEntityToWorkWith", resourceCulture);}}
        internal static string strCarrier{get{return ResourceManager.GetString("strCarrier", resourceCulture);}}
        internal static string strCBE{get{return ResourceManager.GetString("strCBE", resourceCulture);}}
        internal static string strCloudDriveNotSignedIn{get{return ResourceManager.GetString("strCloudDriveNotSignedIn", resourceCulture);}}
        internal static string strComma{get{return ResourceManager.GetString("strComma", resourceCulture);}}
        internal static string strConditions{get{return ResourceManager.GetString("strConditions", resourceCulture);}}
        internal static string strCreateAccessKeyForUser{get{return ResourceManager.GetString("strCreateAccessKeyForUser", resourceCulture);}}
        internal static string strCredentialsExistForUser{get{return ResourceManager.GetString("strCredentialsExistForUser", resourceCulture);}}
        internal static string strCurrentManifest{get{return ResourceManager.GetString("strCurrentManifest", resourceCulture);}}
        internal static string strCurrentUser{get{return ResourceManager.GetString("strCurrentUser", resourceCulture);}}
        internal static string strErrorChkList{get{return ResourceManager.GetString("strErrorChkList", resourceCulture);}}
        internal static string strExportPolicyDescription{get{return ResourceManager.GetString("strExportPolicyDescription", resourceCulture);}}
        internal static string strHost{get{return ResourceManager.GetString("strHost", resourceCulture);}}
        internal static string strJobCreationDate{get{return ResourceManager.GetString("strJobCreationDate", resourceCulture);}}
        internal static string strJobID{get{return ResourceManager.GetString("strJobID", resourceCulture);}}
        internal static string strJobType{get{return ResourceManager.GetString("strJobType", resourceCulture);}}
        internal static string strLocationCode{get{return ResourceManager.GetString("strLocationCode", resourceCulture);}}
        internal static string strLocationMessage{get{return ResourceManager.GetString("strLocationMessage", resourceCulture);}}
        internal static string strLogBucket{get{return ResourceManager.GetString("strLogBucket", resourceCulture);}}
        internal static string strLogKey{get{return ResourceManager.GetString("strLogKey", resourceCulture);}}
        internal static string strNewBucketPolicy{get{return ResourceManager.GetString("strNewBucketPolicy", resourceCulture);}}
        internal static string strObjectPermissions{get{return ResourceManager.GetString("strObjectPermissions", resourceCulture);}}
        internal static string strObjectsOnResourcePath{get{return ResourceManager.GetString("strObjectsOnResourcePath", resourceCulture);}}
        internal static string strOpenBrowserToAmazonForExportPolicy{get{return ResourceManager.GetString("strOpenBrowserToAmazonForExportPolicy", resourceCulture);}}
        internal static string strOptions{get{return ResourceManager.GetString("strOptions", resourceCulture);}}
        internal static string strOr{get{return ResourceManager.GetString("strOr", resourceCulture);}}
        internal static string strPermission{get{return ResourceManager.GetString("strPermission", resourceCulture);}}
        internal static string strPermissions{get{return ResourceManager.GetString("strPermissions", resourceCulture);}}
        internal static string strPermissionType{get{return ResourceManager.GetString("strPermissionType", resourceCulture);}}
        internal static string strPleaseCreateAfollowingExportPlanInAWSConsole{get{return ResourceManager.GetString("strPleaseCreateAfollowingExportPlanInAWSConsole", resourceCulture);}}
        internal static string strPort{get{return ResourceManager.GetString("strPort", resourceCulture);}}
        internal static string strPrivateKeyFile{get{return ResourceManager.GetString("strPrivateKeyFile", resourceCulture);}}
        internal static string strRegion{get{return ResourceManager.GetString("strRegion", resourceCulture);}}
        internal static string strResourceFormat{get{return ResourceManager.GetString("strResourceFormat", resourceCulture);}}
        internal static string strRotateAccessKeyForUser{get{return ResourceManager.GetString("strRotateAccessKeyForUser", resourceCulture);}}
        internal static string strSaveAsNewAccount{get{return ResourceManager.GetString("strSaveAsNewAccount", resourceCulture);}}
        internal static string strSaveManifestFileTitle{get{return ResourceManager.GetString("strSaveManifestFileTitle", resourceCulture);}}
        internal static string strSaveSignatureFileTitle{get{return ResourceManager.GetString("strSaveSignatureFileTitle", resourceCulture);}}
        internal static string strSecretKey{get{return ResourceManager.GetString("strSecretKey", resourceCulture);}}
        internal static string strSecurityAccessment{get{return ResourceManager.GetString("strSecurityAccessment", resourceCulture);}}
        internal static string strSelectAction{get{return ResourceManager.GetString("strSelectAction", resourceCulture);}}
        internal static string strSelectBucketsDescription{get{return ResourceManager.GetString("strSelectBucketsDescription", resourceCulture);}}
        internal static string strSelectBucketsText{get{return ResourceManager.GetString("strSelectBucketsText", resourceCulture);}}
        internal static string strSelectContainers{get{return ResourceManager.GetString("strSelectContainers", resourceCulture);}}
        internal static string strSelectContainersDescription{get{return ResourceManager.GetString("strSelectContainersDescription", resourceCulture);}}
        internal static string strSelectPrincipal{get{return ResourceManager.GetString("strSelectPrincipal", resourceCulture);}}
        internal static string strSelectResource{get{return ResourceManager.GetString("strSelectResource", resourceCulture);}}
        internal static string strSelectShares{get{return ResourceManager.GetString("strSelectShares", resourceCulture);}}
        internal static string strSelectSharesDescription{get{return ResourceManager.GetString("strSelectSharesDescription", resourceCulture);}}
        internal static string strSelectVaultDescription{get{return ResourceManager.GetString("strSelectVaultDescription", resourceCulture);}}
        internal static string strSelectVaultText{get{return ResourceManager.GetString("strSelectVaultText", resourceCulture);}}
        internal static string strSignature{get{return ResourceManager.GetString("strSignature", resourceCulture);}}
        internal static string strSignatureFileContents{get{return ResourceManager.GetString("strSignatureFileContents", resourceCulture);}}
        internal static string strSignatureFileFilter{get{return ResourceManager.GetString("strSignatureFileFilter", resourceCulture);}}
        internal static string strSignatureFileName{get{return ResourceManager.GetString("strSignatureFileName", resourceCulture);}}
        internal static string strSignatureFilenameWarning{get{return ResourceManager.GetString("strSignatureFilenameWarning", resourceCulture);}}
        internal static string strSnsNote{get{return ResourceManager.GetString("strSnsNote", resourceCulture);}}
        internal static string strSomeOperationsCompletedWithErrors{get{return ResourceManager.GetString("strSomeOperationsCompletedWithErrors", resourceCulture);}}
        internal static string strSpecialListObjectsActionJson{get{return ResourceManager.GetString("strSpecialListObjectsActionJson", resourceCulture);}}
        internal static string strSpecificBucketText{get{return ResourceManager.GetString("strSpecificBucketText", resourceCulture);}}
        internal static string strSpecifyPolicyName{get{return ResourceManager.GetString("strSpecifyPolicyName", resourceCulture);}}
        internal static string strSpecifySpeedCounter{get{return ResourceManager.GetString("strSpecifySpeedCounter", resourceCulture);}}
        internal static string strSpecifyUserOrGroupForPolicy{get{return ResourceManager.GetString("strSpecifyUserOrGroupForPolicy", resourceCulture);}}
        internal static string strStartingAmpersand{get{return ResourceManager.GetString("strStartingAmpersand", resourceCulture);}}
        internal static string strStartTrial{get{return ResourceManager.GetString("strStartTrial", resourceCulture);}}
        internal static string strStatusCode{get{return ResourceManager.GetString("strStatusCode", resourceCulture);}}
        internal static string strStatusMessage{get{return ResourceManager.GetString("strStatusMessage", resourceCulture);}}
        internal static string strStop{get{return ResourceManager.GetString("strStop", resourceCulture);}}
        internal static string strStorageAccounts{get{return ResourceManager.GetString("strStorageAccounts", resourceCulture);}}
        internal static string strStorageRequestsLog{get{return ResourceManager.GetString("strStorageRequestsLog", resourceCulture);}}
        internal static string strStreamingAccessLog{get{return ResourceManager.GetString("strStreamingAccessLog", resourceCulture);}}
        internal static string strStreamingAccessLogStatus{get{return ResourceManager.GetString("strStreamingAccessLogStatus", resourceCulture);}}
        internal static string strSyncFolders{get{return ResourceManager.GetString("strSyncFolders", resourceCulture);}}
        internal static string strSyncFoldersDescription{get{return ResourceManager.GetString("strSyncFoldersDescription", resourceCulture);}}
        internal static string strSystem{get{return ResourceManager.GetString("strSystem", resourceCulture);}}
        internal static string strTabCompressionEncryption{get{return ResourceManager.GetString("strTabCompressionEncryption", resourceCulture);}}
        internal static string strTabGlacierMultipartUpload{get{return ResourceManager.GetString("strTabGlacierMultipartUpload", resourceCulture);}}
        internal static string strTabS3MultipartUpload{get{return ResourceManager.GetString("strTabS3MultipartUpload", resourceCulture);}}
        internal static string strTempUrlKey{get{return ResourceManager.GetString("strTempUrlKey", resourceCulture);}}
        internal static string strTestConnection{get{return ResourceManager.GetString("strTestConnection", resourceCulture);}}
        internal static string strThankYouForRegistration{get{return ResourceManager.GetString("strThankYouForRegistration", resourceCulture);}}
        internal static string strTimesNewRomanConst{get{return ResourceManager.GetString("strTimesNewRomanConst", resourceCulture);}}
        internal static string strTo{get{return ResourceManager.GetString("strTo", resourceCulture);}}
        internal static string strTrackingNumber{get{return ResourceManager.GetString("strTrackingNumber", resourceCulture);}}
        internal static string strTransitionDateIsInPast{get{return ResourceManager.GetString("strTransitionDateIsInPast", resourceCulture);}}
        internal static string strTrialPeriodHasExpired{get{return ResourceManager.GetString("strTrialPeriodHasExpired", resourceCulture);}}
        internal static string strTrialRequestFailed{get{return ResourceManager.GetString("strTrialRequestFailed", resourceCulture);}}
        internal static string strUnableReadVersioningOptions{get{return ResourceManager.GetString("strUnableReadVersioningOptions", resourceCulture);}}
        internal static string strUnableSaveBucketDefaults{get{return ResourceManager.GetString("strUnableSaveBucketDefaults", resourceCulture);}}
        internal static string strUnableSaveVersioningOptions{get{return ResourceManager.GetString("strUnableSaveVersioningOptions", resourceCulture);}}
        internal static string strUnableToOpenBrowserToConfigureExportPlan{get{return ResourceManager.GetString("strUnableToOpenBrowserToConfigureExportPlan", resourceCulture);}}
        internal static string strUnableToSaveRequesterPay{get{return ResourceManager.GetString("strUnableToSaveRequesterPay", resourceCulture);}}
        internal static string strUnknown{get{return ResourceManager.GetString("strUnknown", resourceCulture);}}
        internal static string strUpdateExportJobWizardName{get{return ResourceManager.GetString("strUpdateExportJobWizardName", resourceCulture);}}
        internal static string strUpdateImportJobWizardName{get{return ResourceManager.GetString("strUpdateImportJobWizardName", resourceCulture);}}
        internal static string strUpdateJobRequestFailed{get{return ResourceManager.GetString("strUpdateJobRequestFailed", resourceCulture);}}
        internal static string strUploadToANYContainer{get{return ResourceManager.GetString("strUploadToANYContainer", resourceCulture);}}
        internal static string strUploadToANYVault{get{return ResourceManager.GetString("strUploadToANYVault", resourceCulture);}}
        internal static string strUploadToContainersEXCEPTThese{get{return ResourceManager.GetString("strUploadToContainersEXCEPTThese", resourceCulture);}}
        internal static string strUploadToTheseContainers{get{return ResourceManager.GetString("strUploadToTheseContainers", resourceCulture);}}
        internal static string strUploadToTheseVaults{get{return ResourceManager.GetString("strUploadToTheseVaults", resourceCulture);}}
        internal static string strUploadToVaultsEXCEPTThese{get{return ResourceManager.GetString("strUploadToVaultsEXCEPTThese", resourceCulture);}}
        internal static string strUsePathStyle{get{return ResourceManager.GetString("strUsePathStyle", resourceCulture);}}
        internal static string strUserDefined{get{return ResourceManager.GetString("strUserDefined", resourceCulture);}}
        internal static string strUserName{get{return ResourceManager.GetString("strUserName", resourceCulture);}}
        internal static string strUseSsl{get{return ResourceManager.GetString("strUseSsl", resourceCulture);}}
        internal static string strVault{get{return ResourceManager.GetString("strVault", resourceCulture);}}
        internal static string strVaultProperties{get{return ResourceManager.GetString("strVaultProperties", resourceCulture);}}
        internal static string strVersionCurrent{get{return ResourceManager.GetString("strVersionCurrent", resourceCulture);}}
        internal static string strVersionDeleted{get{return ResourceManager.GetString("strVersionDeleted", resourceCulture);}}
        internal static string strVersioning{get{return ResourceManager.GetString("strVersioning", resourceCulture);}}
        internal static string strWarningAclForVirtualFolder{get{return ResourceManager.GetString("strWarningAclForVirtualFolder", resourceCulture);}}
        internal static string strWarningMessage{get{return ResourceManager.GetString("strWarningMessage", resourceCulture);}}
        internal static string strWouldYouLikeToOverwrite{get{return ResourceManager.GetString("strWouldYouLikeToOverwrite", resourceCulture);}}
        internal static string strWrite{get{return ResourceManager.GetString("strWrite", resourceCulture);}}
        internal static string strWriteACP{get{return ResourceManager.GetString("strWriteACP", resourceCulture);}}
        internal static string strYes{get{return ResourceManager.GetString("strYes", resourceCulture);}}
        internal static string strYouAreNotAuthorizedToManageChildAccounts{get{return ResourceManager.GetString("strYouAreNotAuthorizedToManageChildAccounts", resourceCulture);}}
        internal static string strYouCannnotDeleteDefaultContentType{get{return ResourceManager.GetString("strYouCannnotDeleteDefaultContentType", resourceCulture);}}
        internal static string strYouCannotAddMoreThan1000LifecycleRules{get{return ResourceManager.GetString("strYouCannotAddMoreThan1000LifecycleRules", resourceCulture);}}
        internal static string strYouCanSpecify1000Rules{get{return ResourceManager.GetString("strYouCanSpecify1000Rules", resourceCulture);}}
        internal static System.Drawing.Bitmap swiftstack16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("swiftstack16", resourceCulture)));}}
        internal static System.Drawing.Bitmap swiftstack32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("swiftstack32", resourceCulture)));}}
        internal static System.Drawing.Bitmap swiftstack_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("swiftstack_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap swiftstack_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("swiftstack_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap think_on16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("think_on16", resourceCulture)));}}
        internal static System.Drawing.Bitmap think_on32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("think_on32", resourceCulture)));}}
        internal static System.Drawing.Bitmap thinkon_add32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("thinkon_add32", resourceCulture)));}}
        internal static System.Drawing.Bitmap thinkon_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("thinkon_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap Tiscali_16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Tiscali_16", resourceCulture)));}}
        internal static System.Drawing.Bitmap Tiscali_32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Tiscali_32", resourceCulture)));}}
        internal static System.Drawing.Bitmap Tiscali_32_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Tiscali_32_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap Tiscali_panel{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Tiscali_panel", resourceCulture)));}}
        internal static System.Drawing.Icon tordafen_icon32{get{return ((System.Drawing.Icon)(ResourceManager.GetObject("tordafen_icon32", resourceCulture)));}}
        internal static string TransitionToIA30Days{get{return ResourceManager.GetString("TransitionToIA30Days", resourceCulture);}}
        internal static System.Drawing.Bitmap user16x16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("user16x16", resourceCulture)));}}
        internal static System.Drawing.Bitmap user_group16x16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("user_group16x16", resourceCulture)));}}
        internal static System.Drawing.Bitmap verizon16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("verizon16", resourceCulture)));}}
        internal static System.Drawing.Bitmap verizon32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("verizon32", resourceCulture)));}}
        internal static System.Drawing.Bitmap verizon_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("verizon_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap verizon_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("verizon_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap vmWare16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vmWare16", resourceCulture)));}}
        internal static System.Drawing.Bitmap vmWare32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vmWare32", resourceCulture)));}}
        internal static System.Drawing.Bitmap vmWare_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vmWare_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap vmWare_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vmWare_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap warning32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("warning32", resourceCulture)));}}
        internal static System.Drawing.Bitmap Warning_32x32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Warning_32x32", resourceCulture)));}}
        internal static System.Drawing.Bitmap zetta16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zetta16", resourceCulture)));}}
        internal static System.Drawing.Bitmap zetta32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zetta32", resourceCulture)));}}
        internal static System.Drawing.Bitmap zetta_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zetta_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap zetta_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zetta_round", resourceCulture)));}}
        internal static System.Drawing.Bitmap zettagrid16{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zettagrid16", resourceCulture)));}}
        internal static System.Drawing.Bitmap zettagrid32{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zettagrid32", resourceCulture)));}}
        internal static System.Drawing.Bitmap zettagrid_add{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zettagrid_add", resourceCulture)));}}
        internal static System.Drawing.Bitmap zettagrid_round{get{return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zettagrid_round", resourceCulture)));}}
        internal static string strCommands{get{return ResourceManager.GetString("strCommands", resourceCulture);}}
        internal static string strTools{get{return ResourceManager.GetString("strTools", resourceCulture);}}
        internal static string strHelp{get{return ResourceManager.GetString("strHelp", resourceCulture);}}
        internal static string strCheckForUpdates{get{return ResourceManager.GetString("strCheckForUpdates", resourceCulture);}}
    }
}
