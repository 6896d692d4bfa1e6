namespace TorbeRo.Explorer.Console.Properties {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {

        /// <summary>
        ///   Looks up a localized string similar to failed to open url {0}.
        /// </summary>
        internal static string strFailedToOpenUrl0 {
            get {
                return ResourceManager.GetString("strFailedToOpenUrl0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to read settings file..
        /// </summary>
        internal static string strFailedToReadSettingsFile {
            get {
                return ResourceManager.GetString("strFailedToReadSettingsFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to failed to remove external bucket.
        /// </summary>
        internal static string strFailedToRemoveExternalBucket {
            get {
                return ResourceManager.GetString("strFailedToRemoveExternalBucket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to execute an explorer process to show file {0}.
        /// </summary>
        internal static string strFailedToShowInFolder {
            get {
                return ResourceManager.GetString("strFailedToShowInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to False.
        /// </summary>
        internal static string strFalse {
            get {
                return ResourceManager.GetString("strFalse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This feature is available only in PRO.
        /// </summary>
        internal static string strFeatureAvailableOnlyInPro {
            get {
                return ResourceManager.GetString("strFeatureAvailableOnlyInPro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        internal static string strFile {
            get {
                return ResourceManager.GetString("strFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} is not valid name. A file name cannot contain following characters: \/:*?&quot;&lt;&gt;|.
        /// </summary>
        internal static string strFileNameCantContain {
            get {
                return ResourceManager.GetString("strFileNameCantContain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0:#,##0} ({1} bytes).
        /// </summary>
        internal static string strFileSizeDetailed {
            get {
                return ResourceManager.GetString("strFileSizeDetailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        internal static string strFinish {
            get {
                return ResourceManager.GetString("strFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instance DNS(IP).
        /// </summary>
        internal static string strFmsInstanceDns {
            get {
                return ResourceManager.GetString("strFmsInstanceDns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder.
        /// </summary>
        internal static string strFolder {
            get {
                return ResourceManager.GetString("strFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder {0} already exist. Please enter another name..
        /// </summary>
        internal static string strFolderAlreadyExists {
            get {
                return ResourceManager.GetString("strFolderAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder properties.
        /// </summary>
        internal static string strFolderProperties {
            get {
                return ResourceManager.GetString("strFolderProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Found {0} logs files.
        /// </summary>
        internal static string strFoundNLogFiles {
            get {
                return ResourceManager.GetString("strFoundNLogFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click OK to start with Freeware edition. It will expire in {0} days. Click CANCEL to exit..
        /// </summary>
        internal static string strFreewareExpire {
            get {
                return ResourceManager.GetString("strFreewareExpire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to full control.
        /// </summary>
        internal static string strFullControl {
            get {
                return ResourceManager.GetString("strFullControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generating ACL.
        /// </summary>
        internal static string strGenarateACL {
            get {
                return ResourceManager.GetString("strGenarateACL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        internal static string strGeneral {
            get {
                return ResourceManager.GetString("strGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting policy.
        /// </summary>
        internal static string strGettingPolicy {
            get {
                return ResourceManager.GetString("strGettingPolicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get inventory File available for job &quot;{0}&quot; in region {1}..
        /// </summary>
        internal static string strGlacierGetInventory {
            get {
                return ResourceManager.GetString("strGlacierGetInventory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing Inventory.
        /// </summary>
        internal static string strGlacierPreparingInventory {
            get {
                return ResourceManager.GetString("strGlacierPreparingInventory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore vault &quot;{0}&quot; archive &quot;{1}&quot; in region {2}.
        /// </summary>
        internal static string strGlacierRangeRestore {
            get {
                return ResourceManager.GetString("strGlacierRangeRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Google Storage.
        /// </summary>
        internal static string strGoogleStor {
            get {
                return ResourceManager.GetString("strGoogleStor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Header with such name already exists in the list of headers.
        /// </summary>
        internal static string strHeaderAlreadyExist {
            get {
                return ResourceManager.GetString("strHeaderAlreadyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Headers....
        /// </summary>
        internal static string strHeadersButtonText {
            get {
                return ResourceManager.GetString("strHeadersButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meta Data....
        /// </summary>
        internal static string strHeadersButtonTextSun {
            get {
                return ResourceManager.GetString("strHeadersButtonTextSun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide Advanced Options.
        /// </summary>
        internal static string strHideAdvancedOptions {
            get {
                return ResourceManager.GetString("strHideAdvancedOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide Queue.
        /// </summary>
        internal static string strHideQueue {
            get {
                return ResourceManager.GetString("strHideQueue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High Level.
        /// </summary>
        internal static string strHighLevel {
            get {
                return ResourceManager.GetString("strHighLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        internal static string strHome {
            get {
                return ResourceManager.GetString("strHome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;html&gt;
        ///&lt;body&gt;
        ///&lt;strong&gt;drag and drop files or folders here&lt;/strong&gt;
        ///&lt;br /&gt;&lt;br /&gt;Hint: you can also copy remote path of a file or folder by clicking context menu copy remote path&lt;/body&gt;
        ///&lt;/html&gt;.
        /// </summary>
        internal static string strHtmlStreamingTemplate {
            get {
                return ResourceManager.GetString("strHtmlStreamingTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading IAM policy.
        /// </summary>
        internal static string strIAMPolicy {
            get {
                return ResourceManager.GetString("strIAMPolicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activate.
        /// </summary>
        internal static string strIamUserAccessKeyManager_ActivateButtonText {
            get {
                return ResourceManager.GetString("strIamUserAccessKeyManager_ActivateButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to activate access key &quot;{0}&quot; of &quot;{1}&quot; IAM user.
        /// </summary>
        internal static string strIamUserAccessKeyManager_ActivateKeyConfirmation {
            get {
                return ResourceManager.GetString("strIamUserAccessKeyManager_ActivateKeyConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deactivate.
        /// </summary>
        internal static string strIamUserAccessKeyManager_DeactivateButtonText {
            get {
                return ResourceManager.GetString("strIamUserAccessKeyManager_DeactivateButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to deactivate access key &quot;{0}&quot; of &quot;{1}&quot; IAM user.
        /// </summary>
        internal static string strIamUserAccessKeyManager_DeactivateKeyConfirmation {
            get {
                return ResourceManager.GetString("strIamUserAccessKeyManager_DeactivateKeyConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete access key &quot;{0}&quot; of &quot;{1}&quot; IAM user.
        /// </summary>
        internal static string strIamUserAccessKeyManager_DeleteKeyConfirmation {
            get {
                return ResourceManager.GetString("strIamUserAccessKeyManager_DeleteKeyConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore.
        /// </summary>
        internal static string strIgnore {
            get {
                return ResourceManager.GetString("strIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Manifest.
        /// </summary>
        internal static string strImportExportWizard_SaveButtonText_SaveManifest {
            get {
                return ResourceManager.GetString("strImportExportWizard_SaveButtonText_SaveManifest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Authentication Code.
        /// </summary>
        internal static string strImportExportWizard_SaveButtonText_SaveSignature {
            get {
                return ResourceManager.GetString("strImportExportWizard_SaveButtonText_SaveSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new export job with new manifest and signature files. This wizard will create manifest and signature files for export import job..
        /// </summary>
        internal static string strImportExportWizard_Welcome_CreateExportDescription {
            get {
                return ResourceManager.GetString("strImportExportWizard_Welcome_CreateExportDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new export job.
        /// </summary>
        internal static string strImportExportWizard_Welcome_CreateExportTitle {
            get {
                return ResourceManager.GetString("strImportExportWizard_Welcome_CreateExportTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new import job with new manifest and signature files. This wizard will create manifest and signature files for amazon s3 export job and start new import job with created files..
        /// </summary>
        internal static string strImportExportWizard_Welcome_CreateImportDescription {
            get {
                return ResourceManager.GetString("strImportExportWizard_Welcome_CreateImportDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new import job.
        /// </summary>
        internal static string strImportExportWizard_Welcome_CreateImportTitle {
            get {
                return ResourceManager.GetString("strImportExportWizard_Welcome_CreateImportTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;Create new export Job&apos; wizard is the best option if you want to create completely new export job. This wizard creates new manifest file, new authentication code for manifest, and create export job to Amazon using new manifest and new authentication code..
        /// </summary>
        internal static string strImportExportWizard_Welcome_Export_CreateJobStepDescription {
            get {
                return ResourceManager.GetString("strImportExportWizard_Welcome_Export_CreateJobStepDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new import job with new manifest and signature files. This wizard will create manifest and signature files for amazon s3 export job and start new import job with created files..
        /// </summary>
        internal static string strImportExportWizard_Welcome_Import_CreateJobStepDescription {
            get {
                return ResourceManager.GetString("strImportExportWizard_Welcome_Import_CreateJobStepDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This wizard allow you to update existing Manifest files to use new closest AWS S3 source region. Select manifest files, specify new AWS S3 source region and press Finish to save selected updated manifest files. All manifest and containing data must be uploaded to Aws S3 bucket located in selected AWS region..
        /// </summary>
        internal static string strImportExportWizard_Welcome_UpdateDescription {
            get {
                return ResourceManager.GetString("strImportExportWizard_Welcome_UpdateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update existing export manifest files to use new AWS S3 source region.
        /// </summary>
        internal static string strImportExportWizard_Welcome_UpdateExportTitle {
            get {
                return ResourceManager.GetString("strImportExportWizard_Welcome_UpdateExportTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update existing import manifest files to use new AWS S3 source region.
        /// </summary>
        internal static string strImportExportWizard_Welcome_UpdateImportTitle {
            get {
                return ResourceManager.GetString("strImportExportWizard_Welcome_UpdateImportTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new job on Amazon.
        /// </summary>
        internal static string strImportJobHasBeenCreated {
            get {
                return ResourceManager.GetString("strImportJobHasBeenCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create amazon import job was canceled by user.
        /// </summary>
        internal static string strImportWasCanceledByUser {
            get {
                return ResourceManager.GetString("strImportWasCanceledByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        internal static string strImportWizardName {
            get {
                return ResourceManager.GetString("strImportWizardName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IN.
        /// </summary>
        internal static string strIn {
            get {
                return ResourceManager.GetString("strIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to in {0} days.
        /// </summary>
        internal static string strInDays {
            get {
                return ResourceManager.GetString("strInDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inherit a CloudFront Distribution.
        /// </summary>
        internal static string strInheritCloudFront {
            get {
                return ResourceManager.GetString("strInheritCloudFront", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to inherit.
        /// </summary>
        internal static string strInheritPermissions {
            get {
                return ResourceManager.GetString("strInheritPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In progress.
        /// </summary>
        internal static string strInProgress {
            get {
                return ResourceManager.GetString("strInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to second.
        /// </summary>
        internal static string strInSecond {
            get {
                return ResourceManager.GetString("strInSecond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage settings.
        /// </summary>
        internal static string strInstancePanelStorageSettings {
            get {
                return ResourceManager.GetString("strInstancePanelStorageSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interrupted by user.
        /// </summary>
        internal static string strInterruptedByUser {
            get {
                return ResourceManager.GetString("strInterruptedByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalidation.
        /// </summary>
        internal static string strInvalidation {
            get {
                return ResourceManager.GetString("strInvalidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to create invalidation for following files: &quot;{0}&quot;.
        /// </summary>
        internal static string strInvalidationConfirmation {
            get {
                return ResourceManager.GetString("strInvalidationConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really want to create invalidation for CloudFront distribution &quot;{0}&quot;?.
        /// </summary>
        internal static string strInvalidationDistributionConfirmation {
            get {
                return ResourceManager.GetString("strInvalidationDistributionConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select file or folder to create an invalidation request for this element..
        /// </summary>
        internal static string strInvalidationListDescription {
            get {
                return ResourceManager.GetString("strInvalidationListDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-mail address wrong.
        /// </summary>
        internal static string strInvalidEMailAddress {
            get {
                return ResourceManager.GetString("strInvalidEMailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It is not possible to see internal structure of multipart archive file.
        /// </summary>
        internal static string strIsMultiArchive {
            get {
                return ResourceManager.GetString("strIsMultiArchive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program is not licensed to operate.
        /// </summary>
        internal static string strIsNotLicensed {
            get {
                return ResourceManager.GetString("strIsNotLicensed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product is not registered. Please complete registration in order to use the product..
        /// </summary>
        internal static string strIsNotRegistered {
            get {
                return ResourceManager.GetString("strIsNotRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item.
        /// </summary>
        internal static string strItem {
            get {
                return ResourceManager.GetString("strItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items.
        /// </summary>
        internal static string strItems {
            get {
                return ResourceManager.GetString("strItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job &quot;{2}&quot; on Amazon for {0} bucket location has been successfully updated with new manifest and signature. Save new manifest and signature files before creating new amazon job. New manifest and signature must be uploaded to new AWS region &quot;{3}&quot; named &quot;{1}&quot;. Otherwise job will not be created..
        /// </summary>
        internal static string strJobSuccessfullyUpdated {
            get {
                return ResourceManager.GetString("strJobSuccessfullyUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key.
        /// </summary>
        internal static string strKey {
            get {
                return ResourceManager.GetString("strKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please specify your Azure Storage Account name and your assigned primary or secondary access key..
        /// </summary>
        internal static string strKeyIDNotSpecified {
            get {
                return ResourceManager.GetString("strKeyIDNotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note: Your Trial Version will expire on.
        /// </summary>
        internal static string strLabelTrialExpiresOn {
            get {
                return ResourceManager.GetString("strLabelTrialExpiresOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last.
        /// </summary>
        internal static string strLast {
            get {
                return ResourceManager.GetString("strLast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Inventory Date.
        /// </summary>
        internal static string strLastInventoryDate {
            get {
                return ResourceManager.GetString("strLastInventoryDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last date of Amazon S3 bucket inventory..
        /// </summary>
        internal static string strLastInventoryDateDescription {
            get {
                return ResourceManager.GetString("strLastInventoryDateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Modified.
        /// </summary>
        internal static string strLastModified {
            get {
                return ResourceManager.GetString("strLastModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last modified date of object..
        /// </summary>
        internal static string strLastModifiedDescription {
            get {
                return ResourceManager.GetString("strLastModifiedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licensed to.
        /// </summary>
        internal static string strLicensedTo {
            get {
                return ResourceManager.GetString("strLicensedTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License was successfully released from this machine..
        /// </summary>
        internal static string strLicenseReleasedSuccessfully {
            get {
                return ResourceManager.GetString("strLicenseReleasedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lifecycle configuration is not supported for versioned bucket..
        /// </summary>
        internal static string strLifecycleConfigurationIsNotSupportedVersionedBucket {
            get {
                return ResourceManager.GetString("strLifecycleConfigurationIsNotSupportedVersionedBucket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not you?.
        /// </summary>
        internal static string strLinkNotYou {
            get {
                return ResourceManager.GetString("strLinkNotYou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can use github acount to authorize on&lt;a href=&quot;https://github.com/&quot;&gt;http://s3stat.com&lt;/a&gt;.
        /// </summary>
        internal static string strLinkSignUpS3Stat {
            get {
                return ResourceManager.GetString("strLinkSignUpS3Stat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to http://s3stat.com/?bucket={0}&amp;distribution={1}.
        /// </summary>
        internal static string strLinkSignUpS3StatCloudFront {
            get {
                return ResourceManager.GetString("strLinkSignUpS3StatCloudFront", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Listing buckets.
        /// </summary>
        internal static string strListBuckets {
            get {
                return ResourceManager.GetString("strListBuckets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Listing files.
        /// </summary>
        internal static string strListingFiles {
            get {
                return ResourceManager.GetString("strListingFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  &apos;{1}&apos; multipart uploaded for bucket &apos;{0}&apos;.
        /// </summary>
        internal static string strListMultipartUploadForBucketProgressStringFormat {
            get {
                return ResourceManager.GetString("strListMultipartUploadForBucketProgressStringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  &apos;{1}&apos; multipart uploaded for vault &apos;{0}&apos;.
        /// </summary>
        internal static string strListMultipartUploadForVaultProgressStringFormat {
            get {
                return ResourceManager.GetString("strListMultipartUploadForVaultProgressStringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Listing vaults.
        /// </summary>
        internal static string strListVaults {
            get {
                return ResourceManager.GetString("strListVaults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load.
        /// </summary>
        internal static string strLoad {
            get {
                return ResourceManager.GetString("strLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download Full Log.
        /// </summary>
        internal static string strLoadAllRecords {
            get {
                return ResourceManager.GetString("strLoadAllRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading from database......
        /// </summary>
        internal static string strLoadingFromDatabase {
            get {
                return ResourceManager.GetString("strLoadingFromDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading from database {0} from {1}....
        /// </summary>
        internal static string strLoadingFromDatabaseCount {
            get {
                return ResourceManager.GetString("strLoadingFromDatabaseCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        internal static string strLocation {
            get {
                return ResourceManager.GetString("strLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application started.
        /// </summary>
        internal static string strLogApplicationStarted {
            get {
                return ResourceManager.GetString("strLogApplicationStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ApplyAcl failed for object {0}.
        /// </summary>
        internal static string strLogApplyAclFail {
            get {
                return ResourceManager.GetString("strLogApplyAclFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced options are applied.
        /// </summary>
        internal static string strLogApplyAdvancedOptions {
            get {
                return ResourceManager.GetString("strLogApplyAdvancedOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy/move settings are applied.
        /// </summary>
        internal static string strLogApplyCopyMoveSettings {
            get {
                return ResourceManager.GetString("strLogApplyCopyMoveSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General settings are applied.
        /// </summary>
        internal static string strLogApplyGeneralSettings {
            get {
                return ResourceManager.GetString("strLogApplyGeneralSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging settings are applied.
        /// </summary>
        internal static string strLogApplyLoggingSettings {
            get {
                return ResourceManager.GetString("strLogApplyLoggingSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxy is applied: address {0}, user {1}, password {2}.
        /// </summary>
        internal static string strLogApplyProxy {
            get {
                return ResourceManager.GetString("strLogApplyProxy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application started with params {0}.
        /// </summary>
        internal static string strLogAppStartWithParams {
            get {
                return ResourceManager.GetString("strLogAppStartWithParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attempt to close application.
        /// </summary>
        internal static string strLogAttemptToCloseApplication {
            get {
                return ResourceManager.GetString("strLogAttemptToCloseApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attempt to remove external bucket.
        /// </summary>
        internal static string strLogAttemptToRemoveExternalBucket {
            get {
                return ResourceManager.GetString("strLogAttemptToRemoveExternalBucket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse folder clicked.
        /// </summary>
        internal static string strLogBrowseFolder {
            get {
                return ResourceManager.GetString("strLogBrowseFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t navigate to path {0} with history index {1}.
        /// </summary>
        internal static string strLogCantNavigatePath {
            get {
                return ResourceManager.GetString("strLogCantNavigatePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Splash form hide called.
        /// </summary>
        internal static string strLogCloseSplashForm {
            get {
                return ResourceManager.GetString("strLogCloseSplashForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating connection.
        /// </summary>
        internal static string strLogCreateS3Connection {
            get {
                return ResourceManager.GetString("strLogCreateS3Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passed elements is null.
        /// </summary>
        internal static string strLogElementsIsNull {
            get {
                return ResourceManager.GetString("strLogElementsIsNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred.
        /// </summary>
        internal static string strLogErrorIsOccurred {
            get {
                return ResourceManager.GetString("strLogErrorIsOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event about settings changed occurred.
        /// </summary>
        internal static string strLogEventThatSettingsChanged {
            get {
                return ResourceManager.GetString("strLogEventThatSettingsChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expire version {0} for object {1} in bucket {2}.
        /// </summary>
        internal static string strLogExpireVersion {
            get {
                return ResourceManager.GetString("strLogExpireVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get ACL for bucket &quot;{0}&quot;.
        /// </summary>
        internal static string strLogGetAclForBucket {
            get {
                return ResourceManager.GetString("strLogGetAclForBucket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging.
        /// </summary>
        internal static string strLogging {
            get {
                return ResourceManager.GetString("strLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note: you can override log settings for each operation &apos;on the fly&apos; with options.ini file, please for more info refer to Command Line Manual and Configuration File.
        /// </summary>
        internal static string strLoggingNote {
            get {
                return ResourceManager.GetString("strLoggingNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application saves log file &quot;{0}.txt&quot; into directory &quot;{1}&quot;.
        /// </summary>
        internal static string strLoggingSummary {
            get {
                return ResourceManager.GetString("strLoggingSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application log events to file &quot;{0}\\{1}.txt&quot;.
        /// </summary>
        internal static string strLoggingSummaryLogTo {
            get {
                return ResourceManager.GetString("strLoggingSummaryLogTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application does not save any logs..
        /// </summary>
        internal static string strLoggingSummaryNoLog {
            get {
                return ResourceManager.GetString("strLoggingSummaryNoLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application saves log files with &quot;{0}&quot; prefix in file name..
        /// </summary>
        internal static string strLoggingSummaryPrefix {
            get {
                return ResourceManager.GetString("strLoggingSummaryPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Username can&apos;t be null or empty.
        /// </summary>
        internal static string strLoginCantBeEmpty {
            get {
                return ResourceManager.GetString("strLoginCantBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect ListViewItem: {0}.
        /// </summary>
        internal static string strLogIncorrectListViewItem {
            get {
                return ResourceManager.GetString("strLogIncorrectListViewItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login profile {0} has been deleted succesfully.
        /// </summary>
        internal static string strLoginProfileDeletedSuccessfully {
            get {
                return ResourceManager.GetString("strLoginProfileDeletedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login profile {0} doesn&apos;t exists.
        /// </summary>
        internal static string strLoginProfileDoesntExists {
            get {
                return ResourceManager.GetString("strLoginProfileDoesntExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid parameters count.
        /// </summary>
        internal static string strLogInvalidParameters {
            get {
                return ResourceManager.GetString("strLogInvalidParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid parameters count: {0}.
        /// </summary>
        internal static string strLogInvalidParametersCount {
            get {
                return ResourceManager.GetString("strLogInvalidParametersCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting listing bucket &quot;{0}&quot;.
        /// </summary>
        internal static string strLogListingBucket {
            get {
                return ResourceManager.GetString("strLogListingBucket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List size from application config set to {0}.
        /// </summary>
        internal static string strLogListSizeSetTo {
            get {
                return ResourceManager.GetString("strLogListSizeSetTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load application settings from {0}.
        /// </summary>
        internal static string strLogLoadAppSettings {
            get {
                return ResourceManager.GetString("strLogLoadAppSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mapi Logon fails.
        /// </summary>
        internal static string strLogMapiLogonFails {
            get {
                return ResourceManager.GetString("strLogMapiLogonFails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mapi send mail fails.
        /// </summary>
        internal static string strLogMapiSendMailFails {
            get {
                return ResourceManager.GetString("strLogMapiSendMailFails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mapi try to logon again.
        /// </summary>
        internal static string strLogMapiTryToLogonAgain {
            get {
                return ResourceManager.GetString("strLogMapiTryToLogonAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Navigate to path {0} with history index {1}.
        /// </summary>
        internal static string strLogNavigatePath {
            get {
                return ResourceManager.GetString("strLogNavigatePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OnCopy event.
        /// </summary>
        internal static string strLogOnCopy {
            get {
                return ResourceManager.GetString("strLogOnCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OnDelete event. Count selected rows {0}.
        /// </summary>
        internal static string strLogOnDelete {
            get {
                return ResourceManager.GetString("strLogOnDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OnEnterPress event.
        /// </summary>
        internal static string strLogOnEnterPress {
            get {
                return ResourceManager.GetString("strLogOnEnterPress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OnMove event.
        /// </summary>
        internal static string strLogOnMove {
            get {
                return ResourceManager.GetString("strLogOnMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OnRename event.
        /// </summary>
        internal static string strLogOnRename {
            get {
                return ResourceManager.GetString("strLogOnRename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Palette is part of .Net Framework 4.0..
        /// </summary>
        internal static string strLogPageReadyWarning {
            get {
                return ResourceManager.GetString("strLogPageReadyWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Received {0} elements from {1}.
        /// </summary>
        internal static string strLogReceivedElements {
            get {
                return ResourceManager.GetString("strLogReceivedElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to received elements {0}.
        /// </summary>
        internal static string strLogReceivedElments {
            get {
                return ResourceManager.GetString("strLogReceivedElments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to return retrieved data.
        /// </summary>
        internal static string strLogReturnRetrievedData {
            get {
                return ResourceManager.GetString("strLogReturnRetrievedData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logs are downloaded.
        /// </summary>
        internal static string strLogsAreDownloaded {
            get {
                return ResourceManager.GetString("strLogsAreDownloaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save application settings to {0}.
        /// </summary>
        internal static string strLogSaveAppSettings {
            get {
                return ResourceManager.GetString("strLogSaveAppSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select FTP service for {0}.
        /// </summary>
        internal static string strLogSelectNewFtp {
            get {
                return ResourceManager.GetString("strLogSelectNewFtp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select SUN service for {0}.
        /// </summary>
        internal static string strLogSelectNewSun {
            get {
                return ResourceManager.GetString("strLogSelectNewSun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show retrieving data: {0}.
        /// </summary>
        internal static string strLogShowRetrievingData {
            get {
                return ResourceManager.GetString("strLogShowRetrievingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort elements.
        /// </summary>
        internal static string strLogSortElements {
            get {
                return ResourceManager.GetString("strLogSortElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unhandled exception occurred.
        /// </summary>
        internal static string strLogUnhandledException {
            get {
                return ResourceManager.GetString("strLogUnhandledException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View distribution log.
        /// </summary>
        internal static string strLogViewDistributionLog {
            get {
                return ResourceManager.GetString("strLogViewDistributionLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to viewing log.
        /// </summary>
        internal static string strLogViewLog {
            get {
                return ResourceManager.GetString("strLogViewLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start waiting page ready event.
        /// </summary>
        internal static string strLogWaitingPageReadyEvent {
            get {
                return ResourceManager.GetString("strLogWaitingPageReadyEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low Level.
        /// </summary>
        internal static string strLowLevel {
            get {
                return ResourceManager.GetString("strLowLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amazon manifest file (*.manifest)|*.manifest.
        /// </summary>
        internal static string strManifestFileFilter {
            get {
                return ResourceManager.GetString("strManifestFileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to manifest_{0}.manifest.
        /// </summary>
        internal static string strManifestFileName {
            get {
                return ResourceManager.GetString("strManifestFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter Mask Cannot Be Empty.
        /// </summary>
        internal static string strMaskCannotBeEmpty {
            get {
                return ResourceManager.GetString("strMaskCannotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mask &quot;{0}&quot; is already exist in filter list.
        /// </summary>
        internal static string strMaskIsAlreadyExist {
            get {
                return ResourceManager.GetString("strMaskIsAlreadyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid max speed format.
        /// </summary>
        internal static string strMaxSpeedInvalidFormat {
            get {
                return ResourceManager.GetString("strMaxSpeedInvalidFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max speed not specified.
        /// </summary>
        internal static string strMaxSpeedNotSpecified {
            get {
                return ResourceManager.GetString("strMaxSpeedNotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value of the Max Upload Speed should be larger than 0..
        /// </summary>
        internal static string strMaxSpeedPositiveValue {
            get {
                return ResourceManager.GetString("strMaxSpeedPositiveValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multi Factor Authentication.
        /// </summary>
        internal static string strMFA {
            get {
                return ResourceManager.GetString("strMFA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comment.
        /// </summary>
        internal static string strMiscSummaryComment {
            get {
                return ResourceManager.GetString("strMiscSummaryComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default Root Object.
        /// </summary>
        internal static string strMiscSummaryDefaultRoot {
            get {
                return ResourceManager.GetString("strMiscSummaryDefaultRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Distribution.
        /// </summary>
        internal static string strMiscSummaryEnableDistribution {
            get {
                return ResourceManager.GetString("strMiscSummaryEnableDistribution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HTTPS Support.
        /// </summary>
        internal static string strMiscSummaryHttps {
            get {
                return ResourceManager.GetString("strMiscSummaryHttps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move.
        /// </summary>
        internal static string strMove {
            get {
                return ResourceManager.GetString("strMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Moving {0} items with total size {1}.
        /// </summary>
        internal static string strMoveWithSizes {
            get {
                return ResourceManager.GetString("strMoveWithSizes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Moving.
        /// </summary>
        internal static string strMoving {
            get {
                return ResourceManager.GetString("strMoving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to My Computer.
        /// </summary>
        internal static string strMyComputer {
            get {
                return ResourceManager.GetString("strMyComputer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string strName {
            get {
                return ResourceManager.GetString("strName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to name.
        /// </summary>
        internal static string strName2 {
            get {
                return ResourceManager.GetString("strName2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NAME.
        /// </summary>
        internal static string strName3 {
            get {
                return ResourceManager.GetString("strName3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name cannot contain following characters: \/:*?&quot;&lt;&gt;|.
        /// </summary>
        internal static string strNameDescription {
            get {
                return ResourceManager.GetString("strNameDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N/A.
        /// </summary>
        internal static string strNaSmall {
            get {
                return ResourceManager.GetString("strNaSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nearline.
        /// </summary>
        internal static string strNearline {
            get {
                return ResourceManager.GetString("strNearline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Never.
        /// </summary>
        internal static string strNever {
            get {
                return ResourceManager.GetString("strNever", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New {0} Account.
        /// </summary>
        internal static string strNewAccount {
            get {
                return ResourceManager.GetString("strNewAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Bucket.
        /// </summary>
        internal static string strNewBucket {
            get {
                return ResourceManager.GetString("strNewBucket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Container.
        /// </summary>
        internal static string strNewContainer {
            get {
                return ResourceManager.GetString("strNewContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Folder.
        /// </summary>
        internal static string strNewFolder {
            get {
                return ResourceManager.GetString("strNewFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Account.
        /// </summary>
        internal static string strNewFtpAccount {
            get {
                return ResourceManager.GetString("strNewFtpAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account info is left in Clipboard.
        ///You can press ctrl+V to edit the host, username and password for the new account.
        ///Leave the directory field blank..
        /// </summary>
        internal static string strNewFtpAccountDescription {
            get {
                return ResourceManager.GetString("strNewFtpAccountDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Instance.
        /// </summary>
        internal static string strNewInstance {
            get {
                return ResourceManager.GetString("strNewInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New policy..
        /// </summary>
        internal static string strNewPolicy {
            get {
                return ResourceManager.GetString("strNewPolicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Account.
        /// </summary>
        internal static string strNewSFTPAccount {
            get {
                return ResourceManager.GetString("strNewSFTPAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account info is left in Clipboard.
        ///You can press ctrl+V to edit the host, username and password for the new account.
        ///Leave the directory field blank..
        /// </summary>
        internal static string strNewSFTPAccountDescription {
            get {
                return ResourceManager.GetString("strNewSFTPAccountDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Share.
        /// </summary>
        internal static string strNewShare {
            get {
                return ResourceManager.GetString("strNewShare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New {0} Account.
        /// </summary>
        internal static string strNewStorageAccount {
            get {
                return ResourceManager.GetString("strNewStorageAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Account.
        /// </summary>
        internal static string strNewStorageAccountInstancePanel {
            get {
                return ResourceManager.GetString("strNewStorageAccountInstancePanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New sync folder.
        /// </summary>
        internal static string strNewSyncFolder {
            get {
                return ResourceManager.GetString("strNewSyncFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Tab.
        /// </summary>
        internal static string strNewTab {
            get {
                return ResourceManager.GetString("strNewTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Vault.
        /// </summary>
        internal static string strNewVault {
            get {
                return ResourceManager.GetString("strNewVault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New version. Click here to download and update application or select Download new version from menu&apos;s help..
        /// </summary>
        internal static string strNewVersionDownload {
            get {
                return ResourceManager.GetString("strNewVersionDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to there is a new release version of&lt;p&gt;&lt;strong&gt;{0}&lt;/strong&gt;..
        /// </summary>
        internal static string strNewVersionIsAvailable {
            get {
                return ResourceManager.GetString("strNewVersionIsAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is a new release version of &quot;{0}&quot;.
        /// </summary>
        internal static string strNewVersionToolTip {
            get {
                return ResourceManager.GetString("strNewVersionToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to next.
        /// </summary>
        internal static string strNext {
            get {
                return ResourceManager.GetString("strNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nirvanix Storage.
        /// </summary>
        internal static string strNirvanixStorage {
            get {
                return ResourceManager.GetString("strNirvanixStorage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loaded {0} of {1} log files.
        /// </summary>
        internal static string strNLogFilesLoaded {
            get {
                return ResourceManager.GetString("strNLogFilesLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        internal static string strNo {
            get {
                return ResourceManager.GetString("strNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No .
        /// </summary>
        internal static string strNo2 {
            get {
                return ResourceManager.GetString("strNo2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to no accounts registered.
        /// </summary>
        internal static string strNoAccountsRegistered {
            get {
                return ResourceManager.GetString("strNoAccountsRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The amount are hardly limited. Current version shows only first {0} objects.
        /// </summary>
        internal static string strNoForWrapper {
            get {
                return ResourceManager.GetString("strNoForWrapper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No log.
        /// </summary>
        internal static string strNoLog {
            get {
                return ResourceManager.GetString("strNoLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No more items match your criteria found..
        /// </summary>
        internal static string strNoMoreItems {
            get {
                return ResourceManager.GetString("strNoMoreItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string strNone {
            get {
                return ResourceManager.GetString("strNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No new versions available..
        /// </summary>
        internal static string strNoNewVersions {
            get {
                return ResourceManager.GetString("strNoNewVersions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No security concerns have been detected for this site..
        /// </summary>
        internal static string strNoSecurityConcernsHaveBeenDetected {
            get {
                return ResourceManager.GetString("strNoSecurityConcernsHaveBeenDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This certificate is not issued by a trusted certificate authority..
        /// </summary>
        internal static string strNotATrustedCertificateAuthority {
            get {
                return ResourceManager.GetString("strNotATrustedCertificateAuthority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use a CNAME for your distribution? Supply a value (maximum 64 characters) for each CNAME alias that you want to use, one alias per line (you can separate lines by pressing Ctrl+Enter)..
        /// </summary>
        internal static string strNoteCnames {
            get {
                return ResourceManager.GetString("strNoteCnames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right click on file or folder and Select Copy or Move then open desired bucket or folder and select Paste..
        /// </summary>
        internal static string strNoteCopyMoveS3 {
            get {
                return ResourceManager.GetString("strNoteCopyMoveS3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note: External Bucket is just a titlebar link for your convenience. If you remove it, the bucket will not be deleted..
        /// </summary>
        internal static string strNoteExternalBucket {
            get {
                return ResourceManager.GetString("strNoteExternalBucket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note: Changes will take effect only after you apply AWS CDN to the source..
        /// </summary>
        internal static string strNoteInvalidateAfterSync {
            get {
                return ResourceManager.GetString("strNoteInvalidateAfterSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note! If Inherit is selected, permission for this object(s) will be inherited from its parent and will be lost..
        /// </summary>
        internal static string strNotePermInheritance {
            get {
                return ResourceManager.GetString("strNotePermInheritance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When inherit is checked, destination&apos;s permission will be inherited from the source.
        ///NOTE: if this checkbox is nonchecked, the destination will lose its permissions..
        /// </summary>
        internal static string strNotePermissionInheritance {
            get {
                return ResourceManager.GetString("strNotePermissionInheritance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product is not registered. Please register the product via &quot;License&quot; button..
        /// </summary>
        internal static string strNoteRegistationKey {
            get {
                return ResourceManager.GetString("strNoteRegistationKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If checked, source&apos;s ACL will be copied to destination. Check Inherit checkbox to inherit source permission instead..
        /// </summary>
        internal static string strNoteS3Share {
            get {
                return ResourceManager.GetString("strNoteS3Share", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note: you can extend S3 with our free S3 Share Add-on from our Web site..
        /// </summary>
        internal static string strNoteS3ShareAfterApply {
            get {
                return ResourceManager.GetString("strNoteS3ShareAfterApply", resourceCulture);
            }
        }
    }
}
