namespace TorbeRo.Explorer.Console.Properties {
    using System;
    
    
    internal partial class Resources {
        
        internal static string strNoteThrottle {
            get {
                return ResourceManager.GetString("strNoteThrottle", resourceCulture);
            }
        }
        
        internal static string strNoteUseMD5 {
            get {
                return ResourceManager.GetString("strNoteUseMD5", resourceCulture);
            }
        }
        
        internal static string strNothingToShow {
            get {
                return ResourceManager.GetString("strNothingToShow", resourceCulture);
            }
        }
        
        internal static string strNothingToSync {
            get {
                return ResourceManager.GetString("strNothingToSync", resourceCulture);
            }
        }
        
        internal static string strNotSignedUpForCloudFront {
            get {
                return ResourceManager.GetString("strNotSignedUpForCloudFront", resourceCulture);
            }
        }
        
        internal static string strNotSignedUpForStreaming {
            get {
                return ResourceManager.GetString("strNotSignedUpForStreaming", resourceCulture);
            }
        }
        
        internal static string strNumberOfArchives {
            get {
                return ResourceManager.GetString("strNumberOfArchives", resourceCulture);
            }
        }
        
        internal static string strNumberOfArchivesDescription {
            get {
                return ResourceManager.GetString("strNumberOfArchivesDescription", resourceCulture);
            }
        }
        
        internal static string strObjectCannotBeEmpty {
            get {
                return ResourceManager.GetString("strObjectCannotBeEmpty", resourceCulture);
            }
        }
        
        internal static string strObjectKey {
            get {
                return ResourceManager.GetString("strObjectKey", resourceCulture);
            }
        }
        
        internal static string strObjectKeyDescription {
            get {
                return ResourceManager.GetString("strObjectKeyDescription", resourceCulture);
            }
        }
        
        internal static string strObjectKeyDescriptionAzure {
            get {
                return ResourceManager.GetString("strObjectKeyDescriptionAzure", resourceCulture);
            }
        }
        
        internal static string strOFF {
            get {
                return ResourceManager.GetString("strOFF", resourceCulture);
            }
        }
        
        internal static string strOffForWrapper {
            get {
                return ResourceManager.GetString("strOffForWrapper", resourceCulture);
            }
        }
        
        internal static string strOk {
            get {
                return ResourceManager.GetString("strOk", resourceCulture);
            }
        }
        
        internal static string strON {
            get {
                return ResourceManager.GetString("strON", resourceCulture);
            }
        }
        
        internal static string strOnDate {
            get {
                return ResourceManager.GetString("strOnDate", resourceCulture);
            }
        }
        
        internal static string strOnForWrapper {
            get {
                return ResourceManager.GetString("strOnForWrapper", resourceCulture);
            }
        }
        
        internal static string strOnlyLowerCaseForEU {
            get {
                return ResourceManager.GetString("strOnlyLowerCaseForEU", resourceCulture);
            }
        }
        
        internal static string strOnlyWhenMinimized {
            get {
                return ResourceManager.GetString("strOnlyWhenMinimized", resourceCulture);
            }
        }
        
        internal static string strOpen {
            get {
                return ResourceManager.GetString("strOpen", resourceCulture);
            }
        }
        
        internal static string strOpenWith {
            get {
                return ResourceManager.GetString("strOpenWith", resourceCulture);
            }
        }
        
        internal static string strOperationCanceledByUser {
            get {
                return ResourceManager.GetString("strOperationCanceledByUser", resourceCulture);
            }
        }
        
        internal static string strOperationCompleteWithErrors {
            get {
                return ResourceManager.GetString("strOperationCompleteWithErrors", resourceCulture);
            }
        }
        
        internal static string strOperationFailed {
            get {
                return ResourceManager.GetString("strOperationFailed", resourceCulture);
            }
        }
        
        internal static string strOperationWasCancelled {
            get {
                return ResourceManager.GetString("strOperationWasCancelled", resourceCulture);
            }
        }
        
        internal static string strOrigin {
            get {
                return ResourceManager.GetString("strOrigin", resourceCulture);
            }
        }
        
        internal static string strOriginalDateModified {
            get {
                return ResourceManager.GetString("strOriginalDateModified", resourceCulture);
            }
        }
        
        internal static string strOriginalDateModifiedDescription {
            get {
                return ResourceManager.GetString("strOriginalDateModifiedDescription", resourceCulture);
            }
        }
        
        internal static string strOriginalFileName {
            get {
                return ResourceManager.GetString("strOriginalFileName", resourceCulture);
            }
        }
        
        internal static string strOriginalFileNameDescription {
            get {
                return ResourceManager.GetString("strOriginalFileNameDescription", resourceCulture);
            }
        }
        
        internal static string strOriginalSize {
            get {
                return ResourceManager.GetString("strOriginalSize", resourceCulture);
            }
        }
        
        internal static string strOriginalSizeDescription {
            get {
                return ResourceManager.GetString("strOriginalSizeDescription", resourceCulture);
            }
        }
        
        internal static string strOriginBucket {
            get {
                return ResourceManager.GetString("strOriginBucket", resourceCulture);
            }
        }
        
        internal static string strOriginDescription {
            get {
                return ResourceManager.GetString("strOriginDescription", resourceCulture);
            }
        }
        
        internal static string strOriginDNSWarning {
            get {
                return ResourceManager.GetString("strOriginDNSWarning", resourceCulture);
            }
        }
        
        internal static string strOriginHttpsWarning {
            get {
                return ResourceManager.GetString("strOriginHttpsWarning", resourceCulture);
            }
        }
        
        internal static string strOriginHttpWarning {
            get {
                return ResourceManager.GetString("strOriginHttpWarning", resourceCulture);
            }
        }
        
        internal static string strOriginNonS3 {
            get {
                return ResourceManager.GetString("strOriginNonS3", resourceCulture);
            }
        }
        
        internal static string strOriginPolicyProtocolNote {
            get {
                return ResourceManager.GetString("strOriginPolicyProtocolNote", resourceCulture);
            }
        }
        
        internal static string strOriginSummary {
            get {
                return ResourceManager.GetString("strOriginSummary", resourceCulture);
            }
        }
        
        internal static string strOriginSummaryBucket {
            get {
                return ResourceManager.GetString("strOriginSummaryBucket", resourceCulture);
            }
        }
        
        internal static string strOriginTemplate {
            get {
                return ResourceManager.GetString("strOriginTemplate", resourceCulture);
            }
        }
        
        internal static string strOverwriteExistingFiles {
            get {
                return ResourceManager.GetString("strOverwriteExistingFiles", resourceCulture);
            }
        }
        
        internal static string strOwner {
            get {
                return ResourceManager.GetString("strOwner", resourceCulture);
            }
        }
        
        internal static string strOwnerID {
            get {
                return ResourceManager.GetString("strOwnerID", resourceCulture);
            }
        }
        
        internal static string strOwnerIDDescription {
            get {
                return ResourceManager.GetString("strOwnerIDDescription", resourceCulture);
            }
        }
        
        internal static string strOwnerIDDescriptionAzure {
            get {
                return ResourceManager.GetString("strOwnerIDDescriptionAzure", resourceCulture);
            }
        }
        
        internal static string strOwnerName {
            get {
                return ResourceManager.GetString("strOwnerName", resourceCulture);
            }
        }
        
        internal static string strOwnerNameDescription {
            get {
                return ResourceManager.GetString("strOwnerNameDescription", resourceCulture);
            }
        }
        
        internal static string strOwnerNameDescriptionAzure {
            get {
                return ResourceManager.GetString("strOwnerNameDescriptionAzure", resourceCulture);
            }
        }
        
        internal static string strPartial {
            get {
                return ResourceManager.GetString("strPartial", resourceCulture);
            }
        }
        
        internal static string strPassword {
            get {
                return ResourceManager.GetString("strPassword", resourceCulture);
            }
        }
        
        internal static string strPasswordAndConfirtmAreNotIdentical {
            get {
                return ResourceManager.GetString("strPasswordAndConfirtmAreNotIdentical", resourceCulture);
            }
        }
        
        internal static string strPasswordCannotBeBlank {
            get {
                return ResourceManager.GetString("strPasswordCannotBeBlank", resourceCulture);
            }
        }
        
        internal static string strPasswordCantBeEmpty {
            get {
                return ResourceManager.GetString("strPasswordCantBeEmpty", resourceCulture);
            }
        }
        
        internal static string strPasswordIsInvalid {
            get {
                return ResourceManager.GetString("strPasswordIsInvalid", resourceCulture);
            }
        }
        
        internal static string strPasswordsDoNotMatch {
            get {
                return ResourceManager.GetString("strPasswordsDoNotMatch", resourceCulture);
            }
        }
        
        internal static string strPasswordsNotEquals {
            get {
                return ResourceManager.GetString("strPasswordsNotEquals", resourceCulture);
            }
        }
        
        internal static string strPath {
            get {
                return ResourceManager.GetString("strPath", resourceCulture);
            }
        }
        
        internal static string strPause {
            get {
                return ResourceManager.GetString("strPause", resourceCulture);
            }
        }
        
        internal static string strPauseQueue {
            get {
                return ResourceManager.GetString("strPauseQueue", resourceCulture);
            }
        }
        
        internal static string strPercentCompleted {
            get {
                return ResourceManager.GetString("strPercentCompleted", resourceCulture);
            }
        }
        
        internal static string strPercents {
            get {
                return ResourceManager.GetString("strPercents", resourceCulture);
            }
        }
        
        internal static string strPleaseEnterDescriptionHere {
            get {
                return ResourceManager.GetString("strPleaseEnterDescriptionHere", resourceCulture);
            }
        }
        
        internal static string strPoints {
            get {
                return ResourceManager.GetString("strPoints", resourceCulture);
            }
        }
        
        internal static string strPolicies {
            get {
                return ResourceManager.GetString("strPolicies", resourceCulture);
            }
        }
        
        internal static string strPoliciesDescription {
            get {
                return ResourceManager.GetString("strPoliciesDescription", resourceCulture);
            }
        }
        
        internal static string strPolicyFullControlOnBucket {
            get {
                return ResourceManager.GetString("strPolicyFullControlOnBucket", resourceCulture);
            }
        }
        
        internal static string strPolicyFullControlOnS3 {
            get {
                return ResourceManager.GetString("strPolicyFullControlOnS3", resourceCulture);
            }
        }
        
        internal static string strPolicyReadOnlyAccess {
            get {
                return ResourceManager.GetString("strPolicyReadOnlyAccess", resourceCulture);
            }
        }
        
        internal static string strPolicyReadWriteAccess {
            get {
                return ResourceManager.GetString("strPolicyReadWriteAccess", resourceCulture);
            }
        }
        
        internal static string strPolicyUserMBS {
            get {
                return ResourceManager.GetString("strPolicyUserMBS", resourceCulture);
            }
        }
        
        internal static string strPolicyWasModified {
            get {
                return ResourceManager.GetString("strPolicyWasModified", resourceCulture);
            }
        }
        
        internal static string strPolicyWizard {
            get {
                return ResourceManager.GetString("strPolicyWizard", resourceCulture);
            }
        }
        
        internal static string strPolicyWizardProgressTitle {
            get {
                return ResourceManager.GetString("strPolicyWizardProgressTitle", resourceCulture);
            }
        }
        
        internal static string strPolicyWizardSummaryTitle {
            get {
                return ResourceManager.GetString("strPolicyWizardSummaryTitle", resourceCulture);
            }
        }
        
        internal static string strPolicyWizardWelcomeDescription {
            get {
                return ResourceManager.GetString("strPolicyWizardWelcomeDescription", resourceCulture);
            }
        }
        
        internal static string strPolicyWizardWelcomeTitle {
            get {
                return ResourceManager.GetString("strPolicyWizardWelcomeTitle", resourceCulture);
            }
        }
        
        internal static string strPortIncorrect {
            get {
                return ResourceManager.GetString("strPortIncorrect", resourceCulture);
            }
        }
        
        internal static string strPreparing {
            get {
                return ResourceManager.GetString("strPreparing", resourceCulture);
            }
        }
        
        internal static string strPreparingToListingFiles {
            get {
                return ResourceManager.GetString("strPreparingToListingFiles", resourceCulture);
            }
        }
        
        internal static string strPrincipal {
            get {
                return ResourceManager.GetString("strPrincipal", resourceCulture);
            }
        }
        
        internal static string strPrivateContentSummary {
            get {
                return ResourceManager.GetString("strPrivateContentSummary", resourceCulture);
            }
        }
        
        internal static string strPrivateContentSummaryDisabled {
            get {
                return ResourceManager.GetString("strPrivateContentSummaryDisabled", resourceCulture);
            }
        }
        
        internal static string strPrivateContentSummaryEnabled {
            get {
                return ResourceManager.GetString("strPrivateContentSummaryEnabled", resourceCulture);
            }
        }
        
        internal static string strPrivateContentSummaryMeAsSigner {
            get {
                return ResourceManager.GetString("strPrivateContentSummaryMeAsSigner", resourceCulture);
            }
        }
        
        internal static string strPrivateContentSummaryOriginId {
            get {
                return ResourceManager.GetString("strPrivateContentSummaryOriginId", resourceCulture);
            }
        }
        
        internal static string strPrivateContentSummarySigners {
            get {
                return ResourceManager.GetString("strPrivateContentSummarySigners", resourceCulture);
            }
        }
        
        internal static string strPrivateKeyFilesFilter {
            get {
                return ResourceManager.GetString("strPrivateKeyFilesFilter", resourceCulture);
            }
        }
        
        internal static string strPrivateKeyNotSpecified {
            get {
                return ResourceManager.GetString("strPrivateKeyNotSpecified", resourceCulture);
            }
        }
        
        internal static string strPrivateKeySpecified {
            get {
                return ResourceManager.GetString("strPrivateKeySpecified", resourceCulture);
            }
        }
        
        internal static string strProductIsNotActivated {
            get {
                return ResourceManager.GetString("strProductIsNotActivated", resourceCulture);
            }
        }
        
        internal static string strProductIsNotRegistered {
            get {
                return ResourceManager.GetString("strProductIsNotRegistered", resourceCulture);
            }
        }
        
        internal static string strProductName {
            get {
                return ResourceManager.GetString("strProductName", resourceCulture);
            }
        }
        
        internal static string strProductNameAzure {
            get {
                return ResourceManager.GetString("strProductNameAzure", resourceCulture);
            }
        }
        
        internal static string strProductNameAzurePro {
            get {
                return ResourceManager.GetString("strProductNameAzurePro", resourceCulture);
            }
        }
        
        internal static string strProductNameDefault {
            get {
                return ResourceManager.GetString("strProductNameDefault", resourceCulture);
            }
        }
        
        internal static string strProductNameGoogle {
            get {
                return ResourceManager.GetString("strProductNameGoogle", resourceCulture);
            }
        }
        
        internal static string strProductNameGooglePRO {
            get {
                return ResourceManager.GetString("strProductNameGooglePRO", resourceCulture);
            }
        }
        
        internal static string strProductNameNirvanix {
            get {
                return ResourceManager.GetString("strProductNameNirvanix", resourceCulture);
            }
        }
        
        internal static string strProductNameOpenStack {
            get {
                return ResourceManager.GetString("strProductNameOpenStack", resourceCulture);
            }
        }
        
        internal static string strProductNameOpenStackPro {
            get {
                return ResourceManager.GetString("strProductNameOpenStackPro", resourceCulture);
            }
        }
        
        internal static string strProductNamePro {
            get {
                return ResourceManager.GetString("strProductNamePro", resourceCulture);
            }
        }
        
        internal static string strProductNameSun {
            get {
                return ResourceManager.GetString("strProductNameSun", resourceCulture);
            }
        }
        
        internal static string strProductNameSunPro {
            get {
                return ResourceManager.GetString("strProductNameSunPro", resourceCulture);
            }
        }
        
        internal static string strProductRegisteredSuccessfully {
            get {
                return ResourceManager.GetString("strProductRegisteredSuccessfully", resourceCulture);
            }
        }
        
        internal static string strPurchaseProduct {
            get {
                return ResourceManager.GetString("strPurchaseProduct", resourceCulture);
            }
        }
        
        internal static string strQuestion {
            get {
                return ResourceManager.GetString("strQuestion", resourceCulture);
            }
        }
        
        internal static string strQuestionCopy {
            get {
                return ResourceManager.GetString("strQuestionCopy", resourceCulture);
            }
        }
        
        internal static string strQuestionCreateFolder {
            get {
                return ResourceManager.GetString("strQuestionCreateFolder", resourceCulture);
            }
        }
        
        internal static string strQuestionDelete {
            get {
                return ResourceManager.GetString("strQuestionDelete", resourceCulture);
            }
        }
        
        internal static string strQuestionExecute {
            get {
                return ResourceManager.GetString("strQuestionExecute", resourceCulture);
            }
        }
        
        internal static string strQuestionMove {
            get {
                return ResourceManager.GetString("strQuestionMove", resourceCulture);
            }
        }
        
        internal static string strQuestionMultiCopy {
            get {
                return ResourceManager.GetString("strQuestionMultiCopy", resourceCulture);
            }
        }
        
        internal static string strQuestionMultiDelete {
            get {
                return ResourceManager.GetString("strQuestionMultiDelete", resourceCulture);
            }
        }
        
        internal static string strQuestionMultiMove {
            get {
                return ResourceManager.GetString("strQuestionMultiMove", resourceCulture);
            }
        }
        
        internal static string strQuestionMultiOperations {
            get {
                return ResourceManager.GetString("strQuestionMultiOperations", resourceCulture);
            }
        }
        
        internal static string strQuestionMultiRename {
            get {
                return ResourceManager.GetString("strQuestionMultiRename", resourceCulture);
            }
        }
        
        internal static string strQuestionRename {
            get {
                return ResourceManager.GetString("strQuestionRename", resourceCulture);
            }
        }
        
        internal static string strQuestionRestoreVersion {
            get {
                return ResourceManager.GetString("strQuestionRestoreVersion", resourceCulture);
            }
        }
        
        internal static string strQuestionSetHttpHeaders {
            get {
                return ResourceManager.GetString("strQuestionSetHttpHeaders", resourceCulture);
            }
        }
        
        internal static string strQueueMode {
            get {
                return ResourceManager.GetString("strQueueMode", resourceCulture);
            }
        }
        
        internal static string strRC2 {
            get {
                return ResourceManager.GetString("strRC2", resourceCulture);
            }
        }
        
        internal static string strRead {
            get {
                return ResourceManager.GetString("strRead", resourceCulture);
            }
        }
        
        internal static string strReadACP {
            get {
                return ResourceManager.GetString("strReadACP", resourceCulture);
            }
        }
        
        internal static string strReady {
            get {
                return ResourceManager.GetString("strReady", resourceCulture);
            }
        }
        
        internal static string strRedistributablePackagex64 {
            get {
                return ResourceManager.GetString("strRedistributablePackagex64", resourceCulture);
            }
        }
        
        internal static string strRedistributablePackagex64Link {
            get {
                return ResourceManager.GetString("strRedistributablePackagex64Link", resourceCulture);
            }
        }
        
        internal static string strRedistributablePackagex86 {
            get {
                return ResourceManager.GetString("strRedistributablePackagex86", resourceCulture);
            }
        }
        
        internal static string strRedistributablePackagex86Link {
            get {
                return ResourceManager.GetString("strRedistributablePackagex86Link", resourceCulture);
            }
        }
        
        internal static string strReducedRedundancyStorage {
            get {
                return ResourceManager.GetString("strReducedRedundancyStorage", resourceCulture);
            }
        }
        
        internal static string strRefresh {
            get {
                return ResourceManager.GetString("strRefresh", resourceCulture);
            }
        }
        
        internal static string strRegister {
            get {
                return ResourceManager.GetString("strRegister", resourceCulture);
            }
        }
        
        internal static string strRegisteredAccounts {
            get {
                return ResourceManager.GetString("strRegisteredAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredAzureAccounts {
            get {
                return ResourceManager.GetString("strRegisteredAzureAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredClodoAccounts {
            get {
                return ResourceManager.GetString("strRegisteredClodoAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredCloudianAccounts {
            get {
                return ResourceManager.GetString("strRegisteredCloudianAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredConnectriaAccounts {
            get {
                return ResourceManager.GetString("strRegisteredConnectriaAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredConstantAccounts {
            get {
                return ResourceManager.GetString("strRegisteredConstantAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredDreamObjectsAccounts {
            get {
                return ResourceManager.GetString("strRegisteredDreamObjectsAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredDunkelAccounts {
            get {
                return ResourceManager.GetString("strRegisteredDunkelAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredEasyStorageAccounts {
            get {
                return ResourceManager.GetString("strRegisteredEasyStorageAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredFtpAccounts {
            get {
                return ResourceManager.GetString("strRegisteredFtpAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredGDocsStorage {
            get {
                return ResourceManager.GetString("strRegisteredGDocsStorage", resourceCulture);
            }
        }
        
        internal static string strRegisteredGoogleStorage {
            get {
                return ResourceManager.GetString("strRegisteredGoogleStorage", resourceCulture);
            }
        }
        
        internal static string strRegisteredGreenQloudAccounts {
            get {
                return ResourceManager.GetString("strRegisteredGreenQloudAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredHaylixAccounts {
            get {
                return ResourceManager.GetString("strRegisteredHaylixAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredHostEuropeAccounts {
            get {
                return ResourceManager.GetString("strRegisteredHostEuropeAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredHPCloudAccounts {
            get {
                return ResourceManager.GetString("strRegisteredHPCloudAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredKeyIsNotValid {
            get {
                return ResourceManager.GetString("strRegisteredKeyIsNotValid", resourceCulture);
            }
        }
        
        internal static string strRegisteredNirvanixAccounts {
            get {
                return ResourceManager.GetString("strRegisteredNirvanixAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredOpenStackAccounts {
            get {
                return ResourceManager.GetString("strRegisteredOpenStackAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredRackspaceAccounts {
            get {
                return ResourceManager.GetString("strRegisteredRackspaceAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredS3Accounts {
            get {
                return ResourceManager.GetString("strRegisteredS3Accounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredScalityAccounts {
            get {
                return ResourceManager.GetString("strRegisteredScalityAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredSeewebAccounts {
            get {
                return ResourceManager.GetString("strRegisteredSeewebAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredStorageAccounts {
            get {
                return ResourceManager.GetString("strRegisteredStorageAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredTiscaliAccounts {
            get {
                return ResourceManager.GetString("strRegisteredTiscaliAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisteredTo {
            get {
                return ResourceManager.GetString("strRegisteredTo", resourceCulture);
            }
        }
        
        internal static string strRegisteredWalrusAccounts {
            get {
                return ResourceManager.GetString("strRegisteredWalrusAccounts", resourceCulture);
            }
        }
        
        internal static string strRegisterProductCancel {
            get {
                return ResourceManager.GetString("strRegisterProductCancel", resourceCulture);
            }
        }
        
        internal static string strRegisterProductRegisterLater {
            get {
                return ResourceManager.GetString("strRegisterProductRegisterLater", resourceCulture);
            }
        }
        
        internal static string strRegisterWithTorbeRo {
            get {
                return ResourceManager.GetString("strRegisterWithTorbeRo", resourceCulture);
            }
        }
        
        internal static string strReleaseLicenseMessage {
            get {
                return ResourceManager.GetString("strReleaseLicenseMessage", resourceCulture);
            }
        }
        
        internal static string strReleaseLicenseMessage2 {
            get {
                return ResourceManager.GetString("strReleaseLicenseMessage2", resourceCulture);
            }
        }
        
        internal static string strReleasingLicenseCaption {
            get {
                return ResourceManager.GetString("strReleasingLicenseCaption", resourceCulture);
            }
        }
        
        internal static string strReleasingLicenseError {
            get {
                return ResourceManager.GetString("strReleasingLicenseError", resourceCulture);
            }
        }
        
        internal static string strRemove {
            get {
                return ResourceManager.GetString("strRemove", resourceCulture);
            }
        }
        
        internal static string strRemoveUser {
            get {
                return ResourceManager.GetString("strRemoveUser", resourceCulture);
            }
        }
        
        internal static string strRename {
            get {
                return ResourceManager.GetString("strRename", resourceCulture);
            }
        }
        
        internal static string strRenameFileWarning {
            get {
                return ResourceManager.GetString("strRenameFileWarning", resourceCulture);
            }
        }
        
        internal static string strRenameFolderWarning {
            get {
                return ResourceManager.GetString("strRenameFolderWarning", resourceCulture);
            }
        }
        
        internal static string strRequestingTrial {
            get {
                return ResourceManager.GetString("strRequestingTrial", resourceCulture);
            }
        }
        
        internal static string strRequestorPay {
            get {
                return ResourceManager.GetString("strRequestorPay", resourceCulture);
            }
        }
        
        internal static string strRequestorPayDescription {
            get {
                return ResourceManager.GetString("strRequestorPayDescription", resourceCulture);
            }
        }
        
        internal static string strRequestPayAccessDenied {
            get {
                return ResourceManager.GetString("strRequestPayAccessDenied", resourceCulture);
            }
        }
        
        internal static string strRequestPayCopy {
            get {
                return ResourceManager.GetString("strRequestPayCopy", resourceCulture);
            }
        }
        
        internal static string strRequestsLog {
            get {
                return ResourceManager.GetString("strRequestsLog", resourceCulture);
            }
        }
        
        internal static string strResetConfirmation {
            get {
                return ResourceManager.GetString("strResetConfirmation", resourceCulture);
            }
        }
        
        internal static string strResource {
            get {
                return ResourceManager.GetString("strResource", resourceCulture);
            }
        }
        
        internal static string strRestoreFromGlacierStorageClass {
            get {
                return ResourceManager.GetString("strRestoreFromGlacierStorageClass", resourceCulture);
            }
        }
        
        internal static string strRestoreFromGlacierStorageClassDelayed {
            get {
                return ResourceManager.GetString("strRestoreFromGlacierStorageClassDelayed", resourceCulture);
            }
        }
        
        internal static string strResumableOneDriveUploadOptions {
            get {
                return ResourceManager.GetString("strResumableOneDriveUploadOptions", resourceCulture);
            }
        }
        
        internal static string strResumableUpload {
            get {
                return ResourceManager.GetString("strResumableUpload", resourceCulture);
            }
        }
        
        internal static string strResumableUploadOptions {
            get {
                return ResourceManager.GetString("strResumableUploadOptions", resourceCulture);
            }
        }
        
        internal static string strResumableUploadOptionsOnlyForPro {
            get {
                return ResourceManager.GetString("strResumableUploadOptionsOnlyForPro", resourceCulture);
            }
        }
        
        internal static string strResume {
            get {
                return ResourceManager.GetString("strResume", resourceCulture);
            }
        }
        
        internal static string strResumeQueue {
            get {
                return ResourceManager.GetString("strResumeQueue", resourceCulture);
            }
        }
        
        internal static string strRetrievalStatus {
            get {
                return ResourceManager.GetString("strRetrievalStatus", resourceCulture);
            }
        }
        
        internal static string strRetrievalStatusDescription {
            get {
                return ResourceManager.GetString("strRetrievalStatusDescription", resourceCulture);
            }
        }
        
        internal static string strRetrievingData {
            get {
                return ResourceManager.GetString("strRetrievingData", resourceCulture);
            }
        }
        
        internal static string strRetrievingDataCancel {
            get {
                return ResourceManager.GetString("strRetrievingDataCancel", resourceCulture);
            }
        }
        
        internal static string strRetrievingDataCompared {
            get {
                return ResourceManager.GetString("strRetrievingDataCompared", resourceCulture);
            }
        }
        
        internal static string strRetrievingDataLoaded {
            get {
                return ResourceManager.GetString("strRetrievingDataLoaded", resourceCulture);
            }
        }
        
        internal static string strRetrievingDataLoadedCancel {
            get {
                return ResourceManager.GetString("strRetrievingDataLoadedCancel", resourceCulture);
            }
        }
        
        internal static string strRetry {
            get {
                return ResourceManager.GetString("strRetry", resourceCulture);
            }
        }
        
        internal static string strRetryFailedTasks {
            get {
                return ResourceManager.GetString("strRetryFailedTasks", resourceCulture);
            }
        }
        
        internal static string strRevision {
            get {
                return ResourceManager.GetString("strRevision", resourceCulture);
            }
        }
        
        internal static string strRRS {
            get {
                return ResourceManager.GetString("strRRS", resourceCulture);
            }
        }
        
        internal static string strRuleAllFiles {
            get {
                return ResourceManager.GetString("strRuleAllFiles", resourceCulture);
            }
        }
        
        internal static string strRuleAnyBucket {
            get {
                return ResourceManager.GetString("strRuleAnyBucket", resourceCulture);
            }
        }
        
        internal static string strRuleAnyCloudFront {
            get {
                return ResourceManager.GetString("strRuleAnyCloudFront", resourceCulture);
            }
        }
        
        internal static string strRuleAnyContainer {
            get {
                return ResourceManager.GetString("strRuleAnyContainer", resourceCulture);
            }
        }
        
        internal static string strRuleAnyVault {
            get {
                return ResourceManager.GetString("strRuleAnyVault", resourceCulture);
            }
        }
        
        internal static string strRuleCompress {
            get {
                return ResourceManager.GetString("strRuleCompress", resourceCulture);
            }
        }
        
        internal static string strRuleEncrypt {
            get {
                return ResourceManager.GetString("strRuleEncrypt", resourceCulture);
            }
        }
        
        internal static string strRuleExceptCloudFront {
            get {
                return ResourceManager.GetString("strRuleExceptCloudFront", resourceCulture);
            }
        }
        
        internal static string strRuleExcludeBucket {
            get {
                return ResourceManager.GetString("strRuleExcludeBucket", resourceCulture);
            }
        }
        
        internal static string strRuleExcludeContainer {
            get {
                return ResourceManager.GetString("strRuleExcludeContainer", resourceCulture);
            }
        }
        
        internal static string strRuleExcludeVaults {
            get {
                return ResourceManager.GetString("strRuleExcludeVaults", resourceCulture);
            }
        }
        
        internal static string strRuleFilesExceptTypes {
            get {
                return ResourceManager.GetString("strRuleFilesExceptTypes", resourceCulture);
            }
        }
        
        internal static string strRuleFilesOfTypes {
            get {
                return ResourceManager.GetString("strRuleFilesOfTypes", resourceCulture);
            }
        }
        
        internal static string strRuleHttpHeaders {
            get {
                return ResourceManager.GetString("strRuleHttpHeaders", resourceCulture);
            }
        }
        
        internal static string strRuleIncludeBucket {
            get {
                return ResourceManager.GetString("strRuleIncludeBucket", resourceCulture);
            }
        }
        
        internal static string strRuleIncludeContainer {
            get {
                return ResourceManager.GetString("strRuleIncludeContainer", resourceCulture);
            }
        }
        
        internal static string strRuleIncludeVaults {
            get {
                return ResourceManager.GetString("strRuleIncludeVaults", resourceCulture);
            }
        }
        
        internal static string strS3 {
            get {
                return ResourceManager.GetString("strS3", resourceCulture);
            }
        }
        
        internal static string strS3AccelerateDescription {
            get {
                return ResourceManager.GetString("strS3AccelerateDescription", resourceCulture);
            }
        }
        
        internal static string strS3StatUrl {
            get {
                return ResourceManager.GetString("strS3StatUrl", resourceCulture);
            }
        }
        
        internal static string strSaveACL {
            get {
                return ResourceManager.GetString("strSaveACL", resourceCulture);
            }
        }
    }
}
