namespace TorbeRo.Explorer.Console.Properties {
    internal partial class Resources {
        internal static System.Drawing.Bitmap oracle_round {
            get {
                object obj = ResourceManager.GetObject("oracle_round", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ovh_add {
            get {
                object obj = ResourceManager.GetObject("ovh_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ovh_round {
            get {
                object obj = ResourceManager.GetObject("ovh_round", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ovh16 {
            get {
                object obj = ResourceManager.GetObject("ovh16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ovh32 {
            get {
                object obj = ResourceManager.GetObject("ovh32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string packingslip {
            get {
                return ResourceManager.GetString("packingslip", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap packingslip_background {
            get {
                object obj = ResourceManager.GetObject("packingslip_background", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap packingslip_print {
            get {
                object obj = ResourceManager.GetObject("packingslip_print", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap panel_amazon {
            get {
                object obj = ResourceManager.GetObject("panel_amazon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap panel_azure {
            get {
                object obj = ResourceManager.GetObject("panel_azure", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap panel_g_dock {
            get {
                object obj = ResourceManager.GetObject("panel_g_dock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap panel_google {
            get {
                object obj = ResourceManager.GetObject("panel_google", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap panel_mucoomp {
            get {
                object obj = ResourceManager.GetObject("panel_mucoomp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap panel_sharep {
            get {
                object obj = ResourceManager.GetObject("panel_sharep", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Pause {
            get {
                object obj = ResourceManager.GetObject("Pause", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap permissions {
            get {
                object obj = ResourceManager.GetObject("permissions", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap policy_16 {
            get {
                object obj = ResourceManager.GetObject("policy_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap policy_32 {
            get {
                object obj = ResourceManager.GetObject("policy_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap policy_edit {
            get {
                object obj = ResourceManager.GetObject("policy_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap policy_new {
            get {
                object obj = ResourceManager.GetObject("policy_new", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap PolicyWizardLeftImage {
            get {
                object obj = ResourceManager.GetObject("PolicyWizardLeftImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap print {
            get {
                object obj = ResourceManager.GetObject("print", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap process4 {
            get {
                object obj = ResourceManager.GetObject("process4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Icon progress {
            get {
                object obj = ResourceManager.GetObject("progress", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Bitmap promoLeft {
            get {
                object obj = ResourceManager.GetObject("promoLeft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap promoRight {
            get {
                object obj = ResourceManager.GetObject("promoRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap properties {
            get {
                object obj = ResourceManager.GetObject("properties", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap qnap_16 {
            get {
                object obj = ResourceManager.GetObject("qnap_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap qnap_add {
            get {
                object obj = ResourceManager.GetObject("qnap_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap qnap_round {
            get {
                object obj = ResourceManager.GetObject("qnap_round", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap qnap32 {
            get {
                object obj = ResourceManager.GetObject("qnap32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap rack_round {
            get {
                object obj = ResourceManager.GetObject("rack_round", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap rack16 {
            get {
                object obj = ResourceManager.GetObject("rack16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap rack32 {
            get {
                object obj = ResourceManager.GetObject("rack32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap rack32_add {
            get {
                object obj = ResourceManager.GetObject("rack32_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap refresh4 {
            get {
                object obj = ResourceManager.GetObject("refresh4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap remove_policy_16 {
            get {
                object obj = ResourceManager.GetObject("remove_policy_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap rename {
            get {
                object obj = ResourceManager.GetObject("rename", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap rename_folder {
            get {
                object obj = ResourceManager.GetObject("rename_folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Resume {
            get {
                object obj = ResourceManager.GetObject("Resume", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap righr {
            get {
                object obj = ResourceManager.GetObject("righr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap right {
            get {
                object obj = ResourceManager.GetObject("right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap right_check {
            get {
                object obj = ResourceManager.GetObject("right_check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap right_over {
            get {
                object obj = ResourceManager.GetObject("right_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap right_pressed {
            get {
                object obj = ResourceManager.GetObject("right_pressed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap rules {
            get {
                object obj = ResourceManager.GetObject("rules", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap s3compatible_add32 {
            get {
                object obj = ResourceManager.GetObject("s3compatible_add32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap s3compatible_round16 {
            get {
                object obj = ResourceManager.GetObject("s3compatible_round16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap s3compatible16 {
            get {
                object obj = ResourceManager.GetObject("s3compatible16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap s3compatible32 {
            get {
                object obj = ResourceManager.GetObject("s3compatible32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap sarep16 {
            get {
                object obj = ResourceManager.GetObject("sarep16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap save {
            get {
                object obj = ResourceManager.GetObject("save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap scal_add32 {
            get {
                object obj = ResourceManager.GetObject("scal_add32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap scal_panel {
            get {
                object obj = ResourceManager.GetObject("scal_panel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap scal16 {
            get {
                object obj = ResourceManager.GetObject("scal16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap scal32 {
            get {
                object obj = ResourceManager.GetObject("scal32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap search {
            get {
                object obj = ResourceManager.GetObject("search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap seeweb_round {
            get {
                object obj = ResourceManager.GetObject("seeweb_round", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap seeweb16 {
            get {
                object obj = ResourceManager.GetObject("seeweb16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap seeweb32 {
            get {
                object obj = ResourceManager.GetObject("seeweb32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap seeweb32_add {
            get {
                object obj = ResourceManager.GetObject("seeweb32_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap selectel__add {
            get {
                object obj = ResourceManager.GetObject("selectel__add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap selectel_round {
            get {
                object obj = ResourceManager.GetObject("selectel_round", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap selectel16 {
            get {
                object obj = ResourceManager.GetObject("selectel16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap selectel32 {
            get {
                object obj = ResourceManager.GetObject("selectel32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap set_password_32 {
            get {
                object obj = ResourceManager.GetObject("set_password_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap sftp_add32 {
            get {
                object obj = ResourceManager.GetObject("sftp_add32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap sftp_round {
            get {
                object obj = ResourceManager.GetObject("sftp_round", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap sftp16 {
            get {
                object obj = ResourceManager.GetObject("sftp16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap sftp32 {
            get {
                object obj = ResourceManager.GetObject("sftp32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap sharep32 {
            get {
                object obj = ResourceManager.GetObject("sharep32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap shiled {
            get {
                object obj = ResourceManager.GetObject("shiled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SoftLayer_round {
            get {
                object obj = ResourceManager.GetObject("SoftLayer_round", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SoftLayer16 {
            get {
                object obj = ResourceManager.GetObject("SoftLayer16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SoftLayer32 {
            get {
                object obj = ResourceManager.GetObject("SoftLayer32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SoftLayer32_add {
            get {
                object obj = ResourceManager.GetObject("SoftLayer32_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap splash {
            get {
                object obj = ResourceManager.GetObject("splash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap splash_azure {
            get {
                object obj = ResourceManager.GetObject("splash_azure", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap splash_google {
            get {
                object obj = ResourceManager.GetObject("splash_google", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap splash_google_pro {
            get {
                object obj = ResourceManager.GetObject("splash_google_pro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap splash_nirvanix {
            get {
                object obj = ResourceManager.GetObject("splash_nirvanix", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap splash_openstack {
            get {
                object obj = ResourceManager.GetObject("splash_openstack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap splash_openstack_pro {
            get {
                object obj = ResourceManager.GetObject("splash_openstack_pro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap splash_pro {
            get {
                object obj = ResourceManager.GetObject("splash_pro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap splash_pro_azure {
            get {
                object obj = ResourceManager.GetObject("splash_pro_azure", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap splash_sun {
            get {
                object obj = ResourceManager.GetObject("splash_sun", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SSL {
            get {
                object obj = ResourceManager.GetObject("SSL", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap stack_round {
            get {
                object obj = ResourceManager.GetObject("stack_round", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap stack16 {
            get {
                object obj = ResourceManager.GetObject("stack16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap stack32 {
            get {
                object obj = ResourceManager.GetObject("stack32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap stack32_add {
            get {
                object obj = ResourceManager.GetObject("stack32_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap start_failed {
            get {
                object obj = ResourceManager.GetObject("start_failed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string str0of1 {
            get {
                return ResourceManager.GetString("str0of1", resourceCulture);
            }
        }
        internal static string strAbort {
            get {
                return ResourceManager.GetString("strAbort", resourceCulture);
            }
        }
        internal static string strAbout {
            get {
                return ResourceManager.GetString("strAbout", resourceCulture);
            }
        }
        internal static string strAccountDoNotSupportCompareFolders {
            get {
                return ResourceManager.GetString("strAccountDoNotSupportCompareFolders", resourceCulture);
            }
        }
        internal static string strAccountRegistration {
            get {
                return ResourceManager.GetString("strAccountRegistration", resourceCulture);
            }
        }
        internal static string strAccounts {
            get {
                return ResourceManager.GetString("strAccounts", resourceCulture);
            }
        }
        internal static string strAclBucketPrivate {
            get {
                return ResourceManager.GetString("strAclBucketPrivate", resourceCulture);
            }
        }
        internal static string strAclBucketShare {
            get {
                return ResourceManager.GetString("strAclBucketShare", resourceCulture);
            }
        }
        internal static string strAclBucketSpecific {
            get {
                return ResourceManager.GetString("strAclBucketSpecific", resourceCulture);
            }
        }
        internal static string strACLConfirmation {
            get {
                return ResourceManager.GetString("strACLConfirmation", resourceCulture);
            }
        }
        internal static string strAclNotSupported {
            get {
                return ResourceManager.GetString("strAclNotSupported", resourceCulture);
            }
        }
        internal static string strAclObjectsSpecific {
            get {
                return ResourceManager.GetString("strAclObjectsSpecific", resourceCulture);
            }
        }
        internal static string strActivate {
            get {
                return ResourceManager.GetString("strActivate", resourceCulture);
            }
        }
        internal static string strActivating {
            get {
                return ResourceManager.GetString("strActivating", resourceCulture);
            }
        }
        internal static string strActivationFailed {
            get {
                return ResourceManager.GetString("strActivationFailed", resourceCulture);
            }
        }
        internal static string strActivationFailedActivationKeyOrEmailAreInvalid {
            get {
                return ResourceManager.GetString("strActivationFailedActivationKeyOrEmailAreInvalid", resourceCulture);
            }
        }
        internal static string strActivationFailedKeyWasAlreadyUsed {
            get {
                return ResourceManager.GetString("strActivationFailedKeyWasAlreadyUsed", resourceCulture);
            }
        }
        internal static string strActivationFailedLicenseKeyIsInvalid {
            get {
                return ResourceManager.GetString("strActivationFailedLicenseKeyIsInvalid", resourceCulture);
            }
        }
        internal static string strAdd {
            get {
                return ResourceManager.GetString("strAdd", resourceCulture);
            }
        }
        internal static string strAddBucketTag {
            get {
                return ResourceManager.GetString("strAddBucketTag", resourceCulture);
            }
        }
        internal static string strAddContentType {
            get {
                return ResourceManager.GetString("strAddContentType", resourceCulture);
            }
        }
        internal static string strAddedPolicyForGroup {
            get {
                return ResourceManager.GetString("strAddedPolicyForGroup", resourceCulture);
            }
        }
        internal static string strAddedPolicyForUser {
            get {
                return ResourceManager.GetString("strAddedPolicyForUser", resourceCulture);
            }
        }
        internal static string strAddGroupDescription {
            get {
                return ResourceManager.GetString("strAddGroupDescription", resourceCulture);
            }
        }
        internal static string strAddHeader {
            get {
                return ResourceManager.GetString("strAddHeader", resourceCulture);
            }
        }
        internal static string strAddNewAccount {
            get {
                return ResourceManager.GetString("strAddNewAccount", resourceCulture);
            }
        }
        internal static string strAddNewAccountDescription {
            get {
                return ResourceManager.GetString("strAddNewAccountDescription", resourceCulture);
            }
        }
        internal static string strAddNewAmazon {
            get {
                return ResourceManager.GetString("strAddNewAmazon", resourceCulture);
            }
        }
        internal static string strAddNewAmazonCloudDriveAccountDescription {
            get {
                return ResourceManager.GetString("strAddNewAmazonCloudDriveAccountDescription", resourceCulture);
            }
        }
        internal static string strAddNewAmazonDescription {
            get {
                return ResourceManager.GetString("strAddNewAmazonDescription", resourceCulture);
            }
        }
        internal static string strAddNewAuroDescription {
            get {
                return ResourceManager.GetString("strAddNewAuroDescription", resourceCulture);
            }
        }
        internal static string strAddNewAzureAccount {
            get {
                return ResourceManager.GetString("strAddNewAzureAccount", resourceCulture);
            }
        }
        internal static string strAddNewAzureAccountDescription {
            get {
                return ResourceManager.GetString("strAddNewAzureAccountDescription", resourceCulture);
            }
        }
        internal static string strAddNewAzureFileAccount {
            get {
                return ResourceManager.GetString("strAddNewAzureFileAccount", resourceCulture);
            }
        }
        internal static string strAddNewAzureFileAccountDescription {
            get {
                return ResourceManager.GetString("strAddNewAzureFileAccountDescription", resourceCulture);
            }
        }
        internal static string strAddNewCaringoDescription {
            get {
                return ResourceManager.GetString("strAddNewCaringoDescription", resourceCulture);
            }
        }
        internal static string strAddNewClodo {
            get {
                return ResourceManager.GetString("strAddNewClodo", resourceCulture);
            }
        }
        internal static string strAddNewClodoDescription {
            get {
                return ResourceManager.GetString("strAddNewClodoDescription", resourceCulture);
            }
        }
        internal static string strAddNewCloudADescription {
            get {
                return ResourceManager.GetString("strAddNewCloudADescription", resourceCulture);
            }
        }
        internal static string strAddNewCloudian {
            get {
                return ResourceManager.GetString("strAddNewCloudian", resourceCulture);
            }
        }
        internal static string strAddNewCloudianDescription {
            get {
                return ResourceManager.GetString("strAddNewCloudianDescription", resourceCulture);
            }
        }
        internal static string strAddNewCloudIt {
            get {
                return ResourceManager.GetString("strAddNewCloudIt", resourceCulture);
            }
        }
        internal static string strAddNewCloudItDescription {
            get {
                return ResourceManager.GetString("strAddNewCloudItDescription", resourceCulture);
            }
        }
        internal static string strAddNewCloudWattDescription {
            get {
                return ResourceManager.GetString("strAddNewCloudWattDescription", resourceCulture);
            }
        }
        internal static string strAddNewConnectria {
            get {
                return ResourceManager.GetString("strAddNewConnectria", resourceCulture);
            }
        }
        internal static string strAddNewConnectriaDescription {
            get {
                return ResourceManager.GetString("strAddNewConnectriaDescription", resourceCulture);
            }
        }
        internal static string strAddNewConstant {
            get {
                return ResourceManager.GetString("strAddNewConstant", resourceCulture);
            }
        }
        internal static string strAddNewConstantDescription {
            get {
                return ResourceManager.GetString("strAddNewConstantDescription", resourceCulture);
            }
        }
        internal static string strAddNewDDNDescription {
            get {
                return ResourceManager.GetString("strAddNewDDNDescription", resourceCulture);
            }
        }
        internal static string strAddNewDinCloudDescription {
            get {
                return ResourceManager.GetString("strAddNewDinCloudDescription", resourceCulture);
            }
        }
        internal static string strAddNewDreamObjects {
            get {
                return ResourceManager.GetString("strAddNewDreamObjects", resourceCulture);
            }
        }
        internal static string strAddNewDreamObjectsDescription {
            get {
                return ResourceManager.GetString("strAddNewDreamObjectsDescription", resourceCulture);
            }
        }
        internal static string strAddNewDunkel {
            get {
                return ResourceManager.GetString("strAddNewDunkel", resourceCulture);
            }
        }
        internal static string strAddNewDunkelDescription {
            get {
                return ResourceManager.GetString("strAddNewDunkelDescription", resourceCulture);
            }
        }
        internal static string strAddNewEasyStorage {
            get {
                return ResourceManager.GetString("strAddNewEasyStorage", resourceCulture);
            }
        }
        internal static string strAddNewEasyStorageDescription {
            get {
                return ResourceManager.GetString("strAddNewEasyStorageDescription", resourceCulture);
            }
        }
        internal static string strAddNewExoscaleDescription {
            get {
                return ResourceManager.GetString("strAddNewExoscaleDescription", resourceCulture);
            }
        }
        internal static string strAddNewGlacierChinaDescription {
            get {
                return ResourceManager.GetString("strAddNewGlacierChinaDescription", resourceCulture);
            }
        }
        internal static string strAddNewGlacierDescription {
            get {
                return ResourceManager.GetString("strAddNewGlacierDescription", resourceCulture);
            }
        }
        internal static string strAddNewGoogleAccount {
            get {
                return ResourceManager.GetString("strAddNewGoogleAccount", resourceCulture);
            }
        }
        internal static string strAddNewGoogleDriveAccount {
            get {
                return ResourceManager.GetString("strAddNewGoogleDriveAccount", resourceCulture);
            }
        }
        internal static string strAddNewGoogleDriveAccountDescription {
            get {
                return ResourceManager.GetString("strAddNewGoogleDriveAccountDescription", resourceCulture);
            }
        }
        internal static string strAddNewGoogleStorageAccount {
            get {
                return ResourceManager.GetString("strAddNewGoogleStorageAccount", resourceCulture);
            }
        }
        internal static string strAddNewGoogleStorageAccountDescription {
            get {
                return ResourceManager.GetString("strAddNewGoogleStorageAccountDescription", resourceCulture);
            }
        }
        internal static string strAddNewGreenQloud {
            get {
                return ResourceManager.GetString("strAddNewGreenQloud", resourceCulture);
            }
        }
        internal static string strAddNewGreenQloudDescription {
            get {
                return ResourceManager.GetString("strAddNewGreenQloudDescription", resourceCulture);
            }
        }
        internal static string strAddNewHaylix {
            get {
                return ResourceManager.GetString("strAddNewHaylix", resourceCulture);
            }
        }
        internal static string strAddNewHaylixDescription {
            get {
                return ResourceManager.GetString("strAddNewHaylixDescription", resourceCulture);
            }
        }
        internal static string strAddNewHitachi {
            get {
                return ResourceManager.GetString("strAddNewHitachi", resourceCulture);
            }
        }
        internal static string strAddNewHitachiDescription {
            get {
                return ResourceManager.GetString("strAddNewHitachiDescription", resourceCulture);
            }
        }
        internal static string strAddNewHostEurope {
            get {
                return ResourceManager.GetString("strAddNewHostEurope", resourceCulture);
            }
        }
        internal static string strAddNewHostEuropeDescription {
            get {
                return ResourceManager.GetString("strAddNewHostEuropeDescription", resourceCulture);
            }
        }
        internal static string strAddNewHPCloud {
            get {
                return ResourceManager.GetString("strAddNewHPCloud", resourceCulture);
            }
        }
        internal static string strAddNewHPCloudDescription {
            get {
                return ResourceManager.GetString("strAddNewHPCloudDescription", resourceCulture);
            }
        }
        internal static string strAddNewHPHelionDescription {
            get {
                return ResourceManager.GetString("strAddNewHPHelionDescription", resourceCulture);
            }
        }
        internal static string strAddNewIDCFrontierDescription {
            get {
                return ResourceManager.GetString("strAddNewIDCFrontierDescription", resourceCulture);
            }
        }
        internal static string strAddNewInstance {
            get {
                return ResourceManager.GetString("strAddNewInstance", resourceCulture);
            }
        }
        internal static string strAddNewLeoNovusDescription {
            get {
                return ResourceManager.GetString("strAddNewLeoNovusDescription", resourceCulture);
            }
        }
        internal static string strAddNewMandicDescription {
            get {
                return ResourceManager.GetString("strAddNewMandicDescription", resourceCulture);
            }
        }
        internal static string strAddNewNetAppDescription {
            get {
                return ResourceManager.GetString("strAddNewNetAppDescription", resourceCulture);
            }
        }
        internal static string strAddNewNiftyCloudDescription {
            get {
                return ResourceManager.GetString("strAddNewNiftyCloudDescription", resourceCulture);
            }
        }
        internal static string strAddNewNirvanix {
            get {
                return ResourceManager.GetString("strAddNewNirvanix", resourceCulture);
            }
        }
        internal static string strAddNewNirvanixDescription {
            get {
                return ResourceManager.GetString("strAddNewNirvanixDescription", resourceCulture);
            }
        }
        internal static string strAddNewNumergyDescription {
            get {
                return ResourceManager.GetString("strAddNewNumergyDescription", resourceCulture);
            }
        }
        internal static string strAddNewOneDriveAccountDescription {
            get {
                return ResourceManager.GetString("strAddNewOneDriveAccountDescription", resourceCulture);
            }
        }
        internal static string strAddNewOneDriveBusinessAccountDescription {
            get {
                return ResourceManager.GetString("strAddNewOneDriveBusinessAccountDescription", resourceCulture);
            }
        }
        internal static string strAddNewOpenStack {
            get {
                return ResourceManager.GetString("strAddNewOpenStack", resourceCulture);
            }
        }
        internal static string strAddNewOpenStackDescription {
            get {
                return ResourceManager.GetString("strAddNewOpenStackDescription", resourceCulture);
            }
        }
        internal static string strAddNewOracleCloudDescription {
            get {
                return ResourceManager.GetString("strAddNewOracleCloudDescription", resourceCulture);
            }
        }
        internal static string strAddNewOVHDescription {
            get {
                return ResourceManager.GetString("strAddNewOVHDescription", resourceCulture);
            }
        }
        internal static string strAddNewPolicy {
            get {
                return ResourceManager.GetString("strAddNewPolicy", resourceCulture);
            }
        }
    }
}
