/*
 * Builds the UI data the console shows for every provider kind and caches it: strings, four icons
 * and edit-form types, keyed by CloudType. It also turns those icons into two WinForms image lists
 * whose keys are the enum member names. The static constructor runs once, before any other use of
 * the class. It copies every provider's AccountName into CloudTypeRegistry, hands the registry the
 * 32-pixel list and subscribes a resolver that maps a CloudType to its index in that list. Because
 * registration goes through GetProviderEntries and GetLargeImageList, the dictionary and the large
 * list already exist when outside code first calls in. The 16-pixel list is built on its first
 * request.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using System.Drawing;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Dialogs.EditForm;
using TorbeRo.Base;
using TextData;

/// <summary>
/// Exposes only static members. The three fields start null and are filled on first demand, and
/// nothing here rebuilds them. Strings from Resources and StringTable are captured once, and later
/// changes to what those return are not picked up.
/// </summary>
public class CloudImageCatalog
{
    /// <summary>
    /// Lookup from provider kind to its display strings, icons and form types. Dictionary.Add
    /// rejects a repeated key, so listing a CloudType twice below throws ArgumentException and
    /// stops the build.
    /// </summary>
    private static Dictionary<CloudType, UiResources2> providerEntries;
    /// <summary>
    /// A 16x16 list holding one image per dictionary entry, stored under the CloudType name. It is
    /// filled lazily by GetSmallImageList.
    /// </summary>
    private static ImageList smallImageList;
    /// <summary>
    /// A 32x32 list holding two images per dictionary entry: LargeIcon under the plain CloudType
    /// name and WideIcon under a suffixed name. CloudTypeRegistry is handed this same instance, so
    /// both sides draw from one list.
    /// </summary>
    private static ImageList largeImageList;

    /// <summary>
    /// Builds the dictionary on its first call and afterwards returns the same instance. Callers
    /// get the live, mutable object, so an Add or Remove made by one caller is seen by later
    /// callers and by any image list built afterwards.
    /// </summary>
    public static Dictionary<CloudType, UiResources2> GetProviderEntries()
    {
        // The first call comes from the static constructor. A throw anywhere in this build, such
        // as a malformed format template or a missing resource, therefore fails type
        // initialization, and every later use of CloudImageCatalog throws
        // TypeInitializationException.
        if (CloudImageCatalog.providerEntries == null)
        {
            // Entries are added in source order. Image positions in both lists follow Dictionary
            // enumeration order, which is not a documented guarantee, so code should find images
            // by key rather than by index.
            CloudImageCatalog.providerEntries = new Dictionary<CloudType, UiResources2>();
            // The file system entry sets only its name and four icons. All titles, bucket texts,
            // SettingsTabType and LastTabType are left unset, so code reading a form type for
            // CloudType.FileSystem gets whatever UiResources2 defaults to.
            CloudImageCatalog.providerEntries.Add(CloudType.FileSystem, new UiResources2()
            {
                AccountName = StringTable.FileSystemName(),
                AccountIcon = Resources.panel_mucoomp,
                SmallIcon = Resources.my_comp,
                LargeIcon = Resources.amazon32,
                WideIcon = Resources.amazon_add32
            });
            // Full title set: RegisteredAccountsTitle, NewAccountTitle, AddAccountTitle,
            // EditAccountTitle and AccountsTitle are each a shared Resources template passed
            // through string.Format with AmazonName(), called once per title. This is one of two
            // entries that set SettingsTabType, here S3SettingsTab, next to the S3EditForm edit
            // form.
            CloudImageCatalog.providerEntries.Add(CloudType.Amazon, new UiResources2()
            {
                AccountName = StringTable.AmazonName(),
                RegisteredAccountsTitle = string.Format(Resources.strRegisteredAccounts, StringTable.AmazonName()),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.AmazonName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.AmazonName()),
                AccountHint = Resources.strAddNewAmazonDescription,
                EditAccountTitle = string.Format(Resources.strEditAccount, StringTable.AmazonName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.AmazonName()),
                AccountIcon = Resources.panel_amazon,
                SmallIcon = Resources.amazon16,
                LargeIcon = Resources.amazon32,
                WideIcon = Resources.amazon_add32,
                SettingsTabType = typeof(S3SettingsTab),
                LastTabType = typeof(S3EditForm)
            });
            // Mirrors the CloudType.Amazon entry with its own name, hint and icons. It is the
            // other entry with a SettingsTabType (S3ChineseSettingsTab), and its edit form is
            // named by its full TorbeRo.Explorer.Console.Dialogs namespace.
            CloudImageCatalog.providerEntries.Add(CloudType.AmazonChina, new UiResources2()
            {
                AccountName = StringTable.AmazonChinaName(),
                RegisteredAccountsTitle = string.Format(Resources.strRegisteredAccounts, StringTable.AmazonChinaName()),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.AmazonChinaName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.AmazonChinaName()),
                AccountHint = Resources.strAddNewS3ChineseDescription,
                EditAccountTitle = string.Format(Resources.strEditAccount, StringTable.AmazonChinaName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.AmazonChinaName()),
                AccountIcon = Resources.amazon_china_round,
                SmallIcon = Resources.amazon_china_16,
                LargeIcon = Resources.amazon_china_32,
                WideIcon = Resources.amazon_china_32_add,
                SettingsTabType = typeof(S3ChineseSettingsTab),
                LastTabType = typeof(TorbeRo.Explorer.Console.Dialogs.S3ChineseEditForm)
            });
            // Besides the five formatted titles, this entry fills the nine bucket-related texts,
            // NewBucketText through RuleExcludeBucketText, from the Resources entries named for
            // vaults. Screens that read those properties for CloudType.Glacier show those strings.
            // No SettingsTabType is set.
            CloudImageCatalog.providerEntries.Add(CloudType.Glacier, new UiResources2()
            {
                AccountName = StringTable.GlacierName(),
                RegisteredAccountsTitle = string.Format(Resources.strRegisteredAccounts, StringTable.GlacierName()),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.GlacierName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.GlacierName()),
                AccountHint = Resources.strAddNewGlacierDescription,
                EditAccountTitle = string.Format(Resources.strEditAccount, StringTable.GlacierName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.GlacierName()),
                NewBucketText = Resources.strNewVault,
                SelectBucketsText = Resources.strSelectVaultText,
                SelectBucketsDescription = Resources.strSelectVaultDescription,
                AnyBucketText = Resources.strUploadToANYVault,
                SpecificBucketText = Resources.strUploadToTheseVaults,
                ExceptBucketText = Resources.strUploadToVaultsEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyVault,
                RuleIncludeBucketText = Resources.strRuleIncludeVaults,
                RuleExcludeBucketText = Resources.strRuleExcludeVaults,
                AccountIcon = Resources.ice_round,
                SmallIcon = Resources.ice_16,
                LargeIcon = Resources.ice_32,
                WideIcon = Resources.ice32_add,
                LastTabType = typeof(GlacierEditForm)
            });
            // Takes its name from StringTable.LeoNovusVaultName() and reuses the vault texts set
            // for Glacier. Its four icons are also used by the separate CloudType.Leonovus key
            // further down, which has a different name source and edit form.
            CloudImageCatalog.providerEntries.Add(CloudType.LeoNovus, new UiResources2()
            {
                AccountName = StringTable.LeoNovusVaultName(),
                RegisteredAccountsTitle = string.Format(Resources.strRegisteredAccounts, StringTable.LeoNovusVaultName()),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.LeoNovusVaultName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.LeoNovusVaultName()),
                AccountHint = Resources.strAddNewLeoNovusDescription,
                EditAccountTitle = string.Format(Resources.strEditAccount, StringTable.LeoNovusVaultName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.LeoNovusVaultName()),
                NewBucketText = Resources.strNewVault,
                SelectBucketsText = Resources.strSelectVaultText,
                SelectBucketsDescription = Resources.strSelectVaultDescription,
                AnyBucketText = Resources.strUploadToANYVault,
                SpecificBucketText = Resources.strUploadToTheseVaults,
                ExceptBucketText = Resources.strUploadToVaultsEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyVault,
                RuleIncludeBucketText = Resources.strRuleIncludeVaults,
                RuleExcludeBucketText = Resources.strRuleExcludeVaults,
                AccountIcon = Resources.leonovus_round,
                SmallIcon = Resources.leonovus16,
                LargeIcon = Resources.leonovus32,
                WideIcon = Resources.leonovu_adds32,
                LastTabType = typeof(LeoNovusEditForm)
            });
            // Same titles and vault texts as the Glacier entry, but formatted with
            // GlacierChinaName(), with its own hint and icons, and edited through
            // GlacierChineseEditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.GlacierChina, new UiResources2()
            {
                AccountName = StringTable.GlacierChinaName(),
                RegisteredAccountsTitle = string.Format(Resources.strRegisteredAccounts, StringTable.GlacierChinaName()),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.GlacierChinaName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.GlacierChinaName()),
                AccountHint = Resources.strAddNewGlacierChinaDescription,
                EditAccountTitle = string.Format(Resources.strEditAccount, StringTable.GlacierChinaName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.GlacierChinaName()),
                NewBucketText = Resources.strNewVault,
                SelectBucketsText = Resources.strSelectVaultText,
                SelectBucketsDescription = Resources.strSelectVaultDescription,
                AnyBucketText = Resources.strUploadToANYVault,
                SpecificBucketText = Resources.strUploadToTheseVaults,
                ExceptBucketText = Resources.strUploadToVaultsEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyVault,
                RuleIncludeBucketText = Resources.strRuleIncludeVaults,
                RuleExcludeBucketText = Resources.strRuleExcludeVaults,
                AccountIcon = Resources.glacier_china_round,
                SmallIcon = Resources.glacier_china_16,
                LargeIcon = Resources.glacier_china_32,
                WideIcon = Resources.glacier_china_add,
                LastTabType = typeof(GlacierChineseEditForm)
            });
            // Formatted titles plus a dedicated EditAccountDescription, which only six entries
            // set: Ftp, Sftp, OneDrive, GDrive, GDocs and OneDriveBusiness. No bucket texts are
            // filled here.
            CloudImageCatalog.providerEntries.Add(CloudType.Ftp, new UiResources2()
            {
                AccountName = StringTable.FtpName(),
                RegisteredAccountsTitle = string.Format(Resources.strRegisteredAccounts, StringTable.FtpName()),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.FtpName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.FtpName()),
                AccountHint = Resources.strNewFtpAccountDescription,
                EditAccountTitle = string.Format(Resources.strEditAccount, StringTable.FtpName()),
                EditAccountDescription = Resources.strEditFtpAccountDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.FtpName()),
                AccountIcon = Resources.ftp,
                SmallIcon = Resources.ftp2,
                LargeIcon = Resources.ftp32,
                WideIcon = Resources.addftp32,
                LastTabType = typeof(FtpEditForm)
            });
            // Parallel to the Ftp entry, with its own hint, edit description, icons and
            // SFTPEditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.Sftp, new UiResources2()
            {
                AccountName = StringTable.SftpName(),
                RegisteredAccountsTitle = string.Format(Resources.strRegisteredAccounts, StringTable.SftpName()),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.SftpName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.SftpName()),
                AccountHint = Resources.strNewSFTPAccountDescription,
                EditAccountTitle = string.Format(Resources.strEditAccount, StringTable.SftpName()),
                EditAccountDescription = Resources.strEditSFTPAccountDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.SftpName()),
                AccountIcon = Resources.sftp_round,
                SmallIcon = Resources.sftp16,
                LargeIcon = Resources.sftp32,
                WideIcon = Resources.sftp_add32,
                LastTabType = typeof(SFTPEditForm)
            });
            // Has no formatted titles: only AccountName and AccountHint describe the account,
            // while the nine bucket texts come from the container resources. AzureEditForm is
            // shared with the AzureFile entry.
            CloudImageCatalog.providerEntries.Add(CloudType.Azure, new UiResources2()
            {
                AccountName = StringTable.AzureName(),
                AccountHint = Resources.strAddNewAzureAccountDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.panel_azure,
                SmallIcon = Resources.azure16,
                LargeIcon = Resources.azure_32,
                WideIcon = Resources.azure_add,
                LastTabType = typeof(AzureEditForm)
            });
            // Reuses the Azure hint and AzureEditForm. NewBucketText and both select texts come
            // from the share resources, while the upload and rule texts reuse the container ones.
            CloudImageCatalog.providerEntries.Add(CloudType.AzureFile, new UiResources2()
            {
                AccountName = StringTable.AzureFileName(),
                AccountHint = Resources.strAddNewAzureAccountDescription,
                NewBucketText = Resources.strNewShare,
                SelectBucketsText = Resources.strSelectShares,
                SelectBucketsDescription = Resources.strSelectSharesDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.azure_file_round,
                SmallIcon = Resources.azure_file_16,
                LargeIcon = Resources.azure_file_32,
                WideIcon = Resources.azure_file_add32,
                LastTabType = typeof(AzureEditForm)
            });
            // Uses fixed resources for EditAccountTitle and EditAccountDescription instead of
            // formatting a template, plus the container texts. Its four icons are used again by
            // OneDriveBusiness.
            CloudImageCatalog.providerEntries.Add(CloudType.OneDrive, new UiResources2()
            {
                AccountName = StringTable.OneDriveName(),
                AccountHint = Resources.strAddNewOneDriveAccountDescription,
                EditAccountTitle = Resources.strEditOneDriveAccount,
                EditAccountDescription = Resources.strEditOneDriveAccountDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.one_drive16_round,
                SmallIcon = Resources.one_drive16,
                LargeIcon = Resources.one_drive32,
                WideIcon = Resources.one_drive32_add,
                LastTabType = typeof(OneDriveEditForm)
            });
            // Minimal entry: name, hint, icons and NirvanixEditForm, with no titles, edit texts or
            // bucket texts.
            CloudImageCatalog.providerEntries.Add(CloudType.Nirvanix, new UiResources2()
            {
                AccountName = StringTable.NirvanixName(),
                AccountHint = Resources.strAddNewNirvanixDescription,
                AccountIcon = Resources.nirvanix_panel,
                SmallIcon = Resources.nirvanix,
                LargeIcon = Resources.nirvanix32,
                WideIcon = Resources.nirvanix32_add,
                LastTabType = typeof(NirvanixEditForm)
            });
            // Has the same five formatted titles as the Amazon entry but no settings tab.
            // LastTabType is WalrusEditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.Walrus, new UiResources2()
            {
                AccountName = StringTable.WalrusName(),
                RegisteredAccountsTitle = string.Format(Resources.strRegisteredAccounts, StringTable.WalrusName()),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.WalrusName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.WalrusName()),
                AccountHint = Resources.strAddNewWalrusDescription,
                EditAccountTitle = string.Format(Resources.strEditAccount, StringTable.WalrusName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.WalrusName()),
                AccountIcon = Resources.euq_round,
                SmallIcon = Resources.euq_folder,
                LargeIcon = Resources.euq_new,
                WideIcon = Resources.euq_add,
                LastTabType = typeof(WalrusEditForm)
            });
            // First of the run through CloudType.Constant that formats only NewAccountTitle,
            // AddAccountTitle and AccountsTitle, leaving RegisteredAccountsTitle and
            // EditAccountTitle unset, and edits through the shared StorageAccountForm. For
            // example, NewAccountTitle is string.Format(strNewAccount, GreenQloudName()), so the
            // name lands at the template's {0}, or nowhere if the template has none.
            CloudImageCatalog.providerEntries.Add(CloudType.GreenQloud, new UiResources2()
            {
                AccountName = StringTable.GreenQloudName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.GreenQloudName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.GreenQloudName()),
                AccountHint = Resources.strAddNewGreenQloudDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.GreenQloudName()),
                AccountIcon = Resources.green_round,
                SmallIcon = Resources.green16,
                LargeIcon = Resources.green32,
                WideIcon = Resources.green_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern as GreenQloud, formatted with DreamObjectsName().
            CloudImageCatalog.providerEntries.Add(CloudType.DreamObjects, new UiResources2()
            {
                AccountName = StringTable.DreamObjectsName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.DreamObjectsName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.DreamObjectsName()),
                AccountHint = Resources.strAddNewDreamObjectsDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.DreamObjectsName()),
                AccountIcon = Resources.dreamhost_round,
                SmallIcon = Resources.dreamhost16,
                LargeIcon = Resources.dreamhost32,
                WideIcon = Resources.dreamhost_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern, formatted with EasyStorageName().
            CloudImageCatalog.providerEntries.Add(CloudType.EasyStorage, new UiResources2()
            {
                AccountName = StringTable.EasyStorageName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.EasyStorageName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.EasyStorageName()),
                AccountHint = Resources.strAddNewEasyStorageDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.EasyStorageName()),
                AccountIcon = Resources.easyStorage_round,
                SmallIcon = Resources.easyStorage16,
                LargeIcon = Resources.easyStorage32,
                WideIcon = Resources.easyStorage_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern, formatted with CloudItName().
            CloudImageCatalog.providerEntries.Add(CloudType.CloudIt, new UiResources2()
            {
                AccountName = StringTable.CloudItName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.CloudItName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.CloudItName()),
                AccountHint = Resources.strAddNewCloudItDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.CloudItName()),
                AccountIcon = Resources.CloudIt_round,
                SmallIcon = Resources.CloudIt16,
                LargeIcon = Resources.CloudIt32,
                WideIcon = Resources.CloudIt_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern, formatted with ThinkOnName().
            CloudImageCatalog.providerEntries.Add(CloudType.ThinkOn, new UiResources2()
            {
                AccountName = StringTable.ThinkOnName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.ThinkOnName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.ThinkOnName()),
                AccountHint = Resources.strAddNewThinkOnDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.ThinkOnName()),
                AccountIcon = Resources.thinkon_round,
                SmallIcon = Resources.think_on16,
                LargeIcon = Resources.think_on32,
                WideIcon = Resources.thinkon_add32,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern. The name comes from IdcFrontierName(), while the key is
            // CloudType.IDCFrontier, whose ToString() gives the image-list key.
            CloudImageCatalog.providerEntries.Add(CloudType.IDCFrontier, new UiResources2()
            {
                AccountName = StringTable.IdcFrontierName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.IdcFrontierName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.IdcFrontierName()),
                AccountHint = Resources.strAddNewIDCFrontierDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.IdcFrontierName()),
                AccountIcon = Resources.idc_frontier_round,
                SmallIcon = Resources.idc_frontier_16,
                LargeIcon = Resources.idc_fontier_32,
                WideIcon = Resources.idc_frontier_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern, formatted with QnapName().
            CloudImageCatalog.providerEntries.Add(CloudType.Qnap, new UiResources2()
            {
                AccountName = StringTable.QnapName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.QnapName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.QnapName()),
                AccountHint = Resources.strAddNewQNAPDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.QnapName()),
                AccountIcon = Resources.qnap_round,
                SmallIcon = Resources.qnap_16,
                LargeIcon = Resources.qnap32,
                WideIcon = Resources.qnap_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // The key CloudType.ddn is lower-case, so its image-list keys are "ddn" and "ddn" plus
            // the suffix. Because ImageList key lookups ignore case, "DDN" would find them too.
            CloudImageCatalog.providerEntries.Add(CloudType.ddn, new UiResources2()
            {
                AccountName = StringTable.DdnName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.DdnName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.DdnName()),
                AccountHint = Resources.strAddNewDDNDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.DdnName()),
                AccountIcon = Resources.DDN_round,
                SmallIcon = Resources.DDN_16,
                LargeIcon = Resources.DDN_32,
                WideIcon = Resources.DDN_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern, formatted with CaringoName().
            CloudImageCatalog.providerEntries.Add(CloudType.Caringo, new UiResources2()
            {
                AccountName = StringTable.CaringoName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.CaringoName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.CaringoName()),
                AccountHint = Resources.strAddNewCaringoDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.CaringoName()),
                AccountIcon = Resources.caringo_round,
                SmallIcon = Resources.caringo_16,
                LargeIcon = Resources.caringo32,
                WideIcon = Resources.caringo_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern, formatted with DinCloudName().
            CloudImageCatalog.providerEntries.Add(CloudType.DinCloud, new UiResources2()
            {
                AccountName = StringTable.DinCloudName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.DinCloudName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.DinCloudName()),
                AccountHint = Resources.strAddNewDinCloudDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.DinCloudName()),
                AccountIcon = Resources.din_round,
                SmallIcon = Resources.din16,
                LargeIcon = Resources.din32,
                WideIcon = Resources.din32_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern, formatted with ExoscaleName().
            CloudImageCatalog.providerEntries.Add(CloudType.Exoscale, new UiResources2()
            {
                AccountName = StringTable.ExoscaleName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.ExoscaleName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.ExoscaleName()),
                AccountHint = Resources.strAddNewExoscaleDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.ExoscaleName()),
                AccountIcon = Resources.exoscale_round,
                SmallIcon = Resources.exoscale_16,
                LargeIcon = Resources.exoscale_32,
                WideIcon = Resources.exoscale_32_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern, formatted with NiftyCloudName().
            CloudImageCatalog.providerEntries.Add(CloudType.NiftyCloud, new UiResources2()
            {
                AccountName = StringTable.NiftyCloudName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.NiftyCloudName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.NiftyCloudName()),
                AccountHint = Resources.strAddNewNiftyCloudDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.NiftyCloudName()),
                AccountIcon = Resources.nifty_round,
                SmallIcon = Resources.nifty16,
                LargeIcon = Resources.nifty32,
                WideIcon = Resources.nifty32_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern, formatted with MandicName().
            CloudImageCatalog.providerEntries.Add(CloudType.Mandic, new UiResources2()
            {
                AccountName = StringTable.MandicName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.MandicName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.MandicName()),
                AccountHint = Resources.strAddNewMandicDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.MandicName()),
                AccountIcon = Resources.mandic_round,
                SmallIcon = Resources.mandic16,
                LargeIcon = Resources.mandic32,
                WideIcon = Resources.mandic_add32,
                LastTabType = typeof(StorageAccountForm)
            });
            // Same three-title pattern, formatted with CloudianName().
            CloudImageCatalog.providerEntries.Add(CloudType.Cloudian, new UiResources2()
            {
                AccountName = StringTable.CloudianName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.CloudianName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.CloudianName()),
                AccountHint = Resources.strAddNewCloudianDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.CloudianName()),
                AccountIcon = Resources.cloudian_round,
                SmallIcon = Resources.cloudian16,
                LargeIcon = Resources.cloudian32,
                WideIcon = Resources.cloudian_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // The key is CloudType.HitachiCloud, but the name comes from HitachiName(). The
            // registry entry is keyed by the former and shows the latter.
            CloudImageCatalog.providerEntries.Add(CloudType.HitachiCloud, new UiResources2()
            {
                AccountName = StringTable.HitachiName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.HitachiName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.HitachiName()),
                AccountHint = Resources.strAddNewHitachiDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.HitachiName()),
                AccountIcon = Resources.hitachi_round,
                SmallIcon = Resources.hitachi16,
                LargeIcon = Resources.hitachi32,
                WideIcon = Resources.hitachi_add32,
                LastTabType = typeof(StorageAccountForm)
            });
            // Last of the three-title run. Its LargeIcon is the CONSTANT resource, which has no
            // size suffix; the large list rescales it to 32x32 like any other image.
            CloudImageCatalog.providerEntries.Add(CloudType.Constant, new UiResources2()
            {
                AccountName = StringTable.ConstantName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.ConstantName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.ConstantName()),
                AccountHint = Resources.strAddNewConstantDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.ConstantName()),
                AccountIcon = Resources.CONSTANTround,
                SmallIcon = Resources.CONSTANT16,
                LargeIcon = Resources.CONSTANT,
                WideIcon = Resources.CONSTANT_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Mixes sources: NewAccountTitle and AccountsTitle are formatted with
            // GoogleStorageName(), while AddAccountTitle, EditAccountTitle, EditAccountDescription
            // and RegisteredAccountsTitle are fixed Google-storage resources. It is edited through
            // GoogleEditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.GDrive, new UiResources2()
            {
                AccountName = StringTable.GoogleStorageName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.GoogleStorageName()),
                AddAccountTitle = Resources.strAddNewGoogleStorageAccount,
                AccountHint = Resources.strAddNewGoogleStorageAccountDescription,
                EditAccountTitle = Resources.strEditGoogleStorageAccount,
                EditAccountDescription = Resources.strEditGoogleStorageAccountDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.GoogleStorageName()),
                RegisteredAccountsTitle = Resources.strRegisteredGoogleStorage,
                AccountIcon = Resources.google,
                SmallIcon = Resources.google_16,
                LargeIcon = Resources.google_32,
                WideIcon = Resources.google_add,
                LastTabType = typeof(GoogleEditForm)
            });
            // Formats NewAccountTitle and AccountsTitle but takes AddAccountTitle from a fixed
            // resource. Its vmWare icons are shared with the CloudType.vCloudAir entry, which uses
            // StorageAccountForm instead of VMwareVCloudAirEditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.vCloudAirgoogle, new UiResources2()
            {
                AccountName = StringTable.VCloudAirGoogleName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.VCloudAirGoogleName()),
                AddAccountTitle = Resources.strAddNewVCloudAirGoogleStorageAccount,
                AccountHint = Resources.strAddNewVCloudAirGoogleAccountDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.VCloudAirGoogleName()),
                AccountIcon = Resources.vmWare_round,
                SmallIcon = Resources.vmWare16,
                LargeIcon = Resources.vmWare32,
                WideIcon = Resources.vmWare_add,
                LastTabType = typeof(VMwareVCloudAirEditForm)
            });
            // Same mix as the GDrive entry but with the Google Drive resources and GDocsEditForm.
            // Note that CloudType.GDocs carries GoogleDriveName() while CloudType.GDrive carries
            // GoogleStorageName().
            CloudImageCatalog.providerEntries.Add(CloudType.GDocs, new UiResources2()
            {
                AccountName = StringTable.GoogleDriveName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.GoogleDriveName()),
                AddAccountTitle = Resources.strAddNewGoogleDriveAccount,
                AccountHint = Resources.strAddNewGoogleDriveAccountDescription,
                EditAccountTitle = Resources.strEditGoogleDriveAccount,
                EditAccountDescription = Resources.strEditGoogleDriveAccountDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.GoogleDriveName()),
                RegisteredAccountsTitle = Resources.strRegisteredGDocsStorage,
                AccountIcon = Resources.panel_g_dock,
                SmallIcon = Resources.g_dock16,
                LargeIcon = Resources.g_dock32,
                WideIcon = Resources.g_dock_add,
                LastTabType = typeof(GDocsEditForm)
            });
            // Starts a run through CloudType.Connectria of minimal entries: name, hint, icons and
            // StorageAccountForm, with no titles or bucket texts.
            CloudImageCatalog.providerEntries.Add(CloudType.Dunkel, new UiResources2()
            {
                AccountName = StringTable.DunkelName(),
                AccountHint = Resources.strAddNewDunkelDescription,
                AccountIcon = Resources.dunkel_panel,
                SmallIcon = Resources.dunkel16,
                LargeIcon = Resources.dunkel32,
                WideIcon = Resources.dunkel_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Minimal entry like Dunkel, formatted with nothing; name from ScalityName().
            CloudImageCatalog.providerEntries.Add(CloudType.Scality, new UiResources2()
            {
                AccountName = StringTable.ScalityName(),
                AccountHint = Resources.strAddNewScalityDescription,
                AccountIcon = Resources.scal_panel,
                SmallIcon = Resources.scal16,
                LargeIcon = Resources.scal32,
                WideIcon = Resources.scal_add32,
                LastTabType = typeof(StorageAccountForm)
            });
            // Minimal entry, name from TiscaliName().
            CloudImageCatalog.providerEntries.Add(CloudType.Tiscali, new UiResources2()
            {
                AccountName = StringTable.TiscaliName(),
                AccountHint = Resources.strAddNewTiscaliDescription,
                AccountIcon = Resources.Tiscali_panel,
                SmallIcon = Resources.Tiscali_16,
                LargeIcon = Resources.Tiscali_32,
                WideIcon = Resources.Tiscali_32_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Minimal entry, name from HostEuropeName().
            CloudImageCatalog.providerEntries.Add(CloudType.HostEurope, new UiResources2()
            {
                AccountName = StringTable.HostEuropeName(),
                AccountHint = Resources.strAddNewHostEuropeDescription,
                AccountIcon = Resources.hostEurope_panel,
                SmallIcon = Resources.hostEurope_16,
                LargeIcon = Resources.hostEurope_32,
                WideIcon = Resources.hostEurope_add_32,
                LastTabType = typeof(StorageAccountForm)
            });
            // Minimal entry, name from SeewebName().
            CloudImageCatalog.providerEntries.Add(CloudType.Seeweb, new UiResources2()
            {
                AccountName = StringTable.SeewebName(),
                AccountHint = Resources.strAddNewSeewebDescription,
                AccountIcon = Resources.seeweb_round,
                SmallIcon = Resources.seeweb16,
                LargeIcon = Resources.seeweb32,
                WideIcon = Resources.seeweb32_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Last of the minimal run, name from ConnectriaName().
            CloudImageCatalog.providerEntries.Add(CloudType.Connectria, new UiResources2()
            {
                AccountName = StringTable.ConnectriaName(),
                AccountHint = Resources.strAddNewConnectriaDescription,
                AccountIcon = Resources.connectria_panel,
                SmallIcon = Resources.connectria16,
                LargeIcon = Resources.connectria32,
                WideIcon = Resources.connectria32_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Container texts and OpenStackEditForm, the form also used by the Clodo, Auro, Zetta,
            // SwiftStack, Selectel, OVH, CloudAStorage and Haylix entries. Those entries differ
            // from this one only in name, hint and icons.
            CloudImageCatalog.providerEntries.Add(CloudType.OpenStack, new UiResources2()
            {
                AccountName = StringTable.OpenStackName(),
                AccountHint = Resources.strAddNewOpenStackDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.stack_round,
                SmallIcon = Resources.stack16,
                LargeIcon = Resources.stack32,
                WideIcon = Resources.stack32_add,
                LastTabType = typeof(OpenStackEditForm)
            });
            // Container texts like OpenStack, but with its own RackspaceEditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.Rackspace, new UiResources2()
            {
                AccountName = StringTable.RackspaceName(),
                AccountHint = Resources.strAddNewRackspaceDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.rack_round,
                SmallIcon = Resources.rack16,
                LargeIcon = Resources.rack32,
                WideIcon = Resources.rack32_add,
                LastTabType = typeof(RackspaceEditForm)
            });
            // Uses OpenStackEditForm, so editing a CloudType.Clodo account opens the same form as
            // OpenStack.
            CloudImageCatalog.providerEntries.Add(CloudType.Clodo, new UiResources2()
            {
                AccountName = StringTable.ClodoName(),
                AccountHint = Resources.strAddNewClodoDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.clodo_round,
                SmallIcon = Resources.clodo16,
                LargeIcon = Resources.clodo32,
                WideIcon = Resources.clodo_add,
                LastTabType = typeof(OpenStackEditForm)
            });
            // Shares HpCloudEditForm and all four icons with HPHelion. Both are stored in the
            // image lists under their own enum names, so the same bitmaps occupy separate slots.
            CloudImageCatalog.providerEntries.Add(CloudType.HPCloud, new UiResources2()
            {
                AccountName = StringTable.HpCloudName(),
                AccountHint = Resources.strAddNewHPCloudDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.hpcloud_round,
                SmallIcon = Resources.hp16,
                LargeIcon = Resources.hpcloud32,
                WideIcon = Resources.hpcloud32_add,
                LastTabType = typeof(HpCloudEditForm)
            });
            // Identical to the HPCloud entry apart from the name source HpHelionName() and the
            // hint.
            CloudImageCatalog.providerEntries.Add(CloudType.HPHelion, new UiResources2()
            {
                AccountName = StringTable.HpHelionName(),
                AccountHint = Resources.strAddNewHPHelionDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.hpcloud_round,
                SmallIcon = Resources.hp16,
                LargeIcon = Resources.hpcloud32,
                WideIcon = Resources.hpcloud32_add,
                LastTabType = typeof(HpCloudEditForm)
            });
            // Container texts with a dedicated SoftLayerEditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.SoftLayer, new UiResources2()
            {
                AccountName = StringTable.SoftLayerName(),
                AccountHint = Resources.strAddNewSoftLayerDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.SoftLayer_round,
                SmallIcon = Resources.SoftLayer16,
                LargeIcon = Resources.SoftLayer32,
                WideIcon = Resources.SoftLayer32_add,
                LastTabType = typeof(SoftLayerEditForm)
            });
            // Container texts with a dedicated CloudWattEditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.CloudWatt, new UiResources2()
            {
                AccountName = StringTable.CloudWattName(),
                AccountHint = Resources.strAddNewCloudWattDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.cloudwatt_round,
                SmallIcon = Resources.cloudwatt_16,
                LargeIcon = Resources.cloudwatt_32,
                WideIcon = Resources.cloudwatt_add32,
                LastTabType = typeof(CloudWattEditForm)
            });
            // Container texts and OpenStackEditForm; name from AuroName().
            CloudImageCatalog.providerEntries.Add(CloudType.Auro, new UiResources2()
            {
                AccountName = StringTable.AuroName(),
                AccountHint = Resources.strAddNewAuroDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.auro_round,
                SmallIcon = Resources.auro16,
                LargeIcon = Resources.auro32,
                WideIcon = Resources.auro32_add,
                LastTabType = typeof(OpenStackEditForm)
            });
            // Container texts and OpenStackEditForm; name from ZettaName(). This is a separate key
            // from CloudType.ZettaGrid below.
            CloudImageCatalog.providerEntries.Add(CloudType.Zetta, new UiResources2()
            {
                AccountName = StringTable.ZettaName(),
                AccountHint = Resources.strAddNewZettaDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.zetta_round,
                SmallIcon = Resources.zetta16,
                LargeIcon = Resources.zetta32,
                WideIcon = Resources.zetta_add,
                LastTabType = typeof(OpenStackEditForm)
            });
            // Container texts and OpenStackEditForm. Its icons are reused by SwiftStackKeyStone,
            // which edits through StorageAccountForm instead.
            CloudImageCatalog.providerEntries.Add(CloudType.SwiftStack, new UiResources2()
            {
                AccountName = StringTable.SwiftStackName(),
                AccountHint = Resources.strAddNewSwiftStackDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.swiftstack_round,
                SmallIcon = Resources.swiftstack16,
                LargeIcon = Resources.swiftstack32,
                WideIcon = Resources.swiftstack_add,
                LastTabType = typeof(OpenStackEditForm)
            });
            // Container texts and OpenStackEditForm; name from SelectelName().
            CloudImageCatalog.providerEntries.Add(CloudType.Selectel, new UiResources2()
            {
                AccountName = StringTable.SelectelName(),
                AccountHint = Resources.strAddNewSelectelDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.selectel_round,
                SmallIcon = Resources.selectel16,
                LargeIcon = Resources.selectel32,
                WideIcon = Resources.selectel__add,
                LastTabType = typeof(OpenStackEditForm)
            });
            // Container texts and OpenStackEditForm; name from OvhName().
            CloudImageCatalog.providerEntries.Add(CloudType.OVH, new UiResources2()
            {
                AccountName = StringTable.OvhName(),
                AccountHint = Resources.strAddNewOVHDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.ovh_round,
                SmallIcon = Resources.ovh16,
                LargeIcon = Resources.ovh32,
                WideIcon = Resources.ovh_add,
                LastTabType = typeof(OpenStackEditForm)
            });
            // The key is CloudType.CloudAStorage, while the name comes from CloudAName().
            // Container texts and OpenStackEditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.CloudAStorage, new UiResources2()
            {
                AccountName = StringTable.CloudAName(),
                AccountHint = Resources.strAddNewCloudADescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.cloud_a_round,
                SmallIcon = Resources.cloud_a_16,
                LargeIcon = Resources.cloud_a,
                WideIcon = Resources.cloud_a_32_add,
                LastTabType = typeof(OpenStackEditForm)
            });
            // Has the container texts but, unlike the other container entries, edits through the
            // shared StorageAccountForm.
            CloudImageCatalog.providerEntries.Add(CloudType.Numergy, new UiResources2()
            {
                AccountName = StringTable.NumergyName(),
                AccountHint = Resources.strAddNewNumergyDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.numergy_round,
                SmallIcon = Resources.numergy16,
                LargeIcon = Resources.numergy32,
                WideIcon = Resources.numergy32_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Returns to the three-title pattern with StorageAccountForm; name from NetAppName().
            CloudImageCatalog.providerEntries.Add(CloudType.NetApp, new UiResources2()
            {
                AccountName = StringTable.NetAppName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.NetAppName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.NetAppName()),
                AccountHint = Resources.strAddNewNetAppDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.NetAppName()),
                AccountIcon = Resources.netapp_round,
                SmallIcon = Resources.netapp16,
                LargeIcon = Resources.netapp32,
                WideIcon = Resources.netapp_add32,
                LastTabType = typeof(StorageAccountForm)
            });
            // Three-title pattern with StorageAccountForm; name from VerizonName().
            CloudImageCatalog.providerEntries.Add(CloudType.Verizon, new UiResources2()
            {
                AccountName = StringTable.VerizonName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.VerizonName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.VerizonName()),
                AccountHint = Resources.strAddNewVerizonDescription,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.VerizonName()),
                AccountIcon = Resources.verizon_round,
                SmallIcon = Resources.verizon16,
                LargeIcon = Resources.verizon32,
                WideIcon = Resources.verizon_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // From here through ZettaGrid, AccountHint is also formatted, from the shared
            // strAddNewAccountDescription template, instead of coming from a provider-specific
            // resource. For example, AccountHint becomes
            // string.Format(strAddNewAccountDescription, AkazaName()).
            CloudImageCatalog.providerEntries.Add(CloudType.Akaza, new UiResources2()
            {
                AccountName = StringTable.AkazaName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.AkazaName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.AkazaName()),
                AccountHint = string.Format(Resources.strAddNewAccountDescription, StringTable.AkazaName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.AkazaName()),
                AccountIcon = Resources.akaza_round,
                SmallIcon = Resources.akaza16,
                LargeIcon = Resources.akaza32,
                WideIcon = Resources.akaza_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Formatted hint and three titles with StorageAccountForm; name from
            // CenturyLinkName().
            CloudImageCatalog.providerEntries.Add(CloudType.CenturyLink, new UiResources2()
            {
                AccountName = StringTable.CenturyLinkName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.CenturyLinkName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.CenturyLinkName()),
                AccountHint = string.Format(Resources.strAddNewAccountDescription, StringTable.CenturyLinkName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.CenturyLinkName()),
                AccountIcon = Resources.centurylink_round,
                SmallIcon = Resources.centurylink16,
                LargeIcon = Resources.centurylink32,
                WideIcon = Resources.centurylink_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Formatted hint and three titles with StorageAccountForm; name from CiscoName().
            CloudImageCatalog.providerEntries.Add(CloudType.Cisco, new UiResources2()
            {
                AccountName = StringTable.CiscoName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.CiscoName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.CiscoName()),
                AccountHint = string.Format(Resources.strAddNewAccountDescription, StringTable.CiscoName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.CiscoName()),
                AccountIcon = Resources.cisco_round,
                SmallIcon = Resources.cisco16,
                LargeIcon = Resources.cisco32,
                WideIcon = Resources.cisco_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // CloudType.Leonovus differs from CloudType.LeoNovus only in case. The dictionary
            // treats them as distinct keys, but ImageList key lookups ignore case, so
            // GetLargeImageIndex returns the first matching slot for either one. Both entries
            // point at the same leonovus32 image.
            CloudImageCatalog.providerEntries.Add(CloudType.Leonovus, new UiResources2()
            {
                AccountName = StringTable.LeoNovusName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.LeoNovusName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.LeoNovusName()),
                AccountHint = string.Format(Resources.strAddNewAccountDescription, StringTable.LeoNovusName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.LeoNovusName()),
                AccountIcon = Resources.leonovus_round,
                SmallIcon = Resources.leonovus16,
                LargeIcon = Resources.leonovus32,
                WideIcon = Resources.leonovu_adds32,
                LastTabType = typeof(StorageAccountForm)
            });
            // Reuses the SwiftStack icons under its own key and formats its hint from the shared
            // template. Name from SwiftStackKeyStoneName().
            CloudImageCatalog.providerEntries.Add(CloudType.SwiftStackKeyStone, new UiResources2()
            {
                AccountName = StringTable.SwiftStackKeyStoneName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.SwiftStackKeyStoneName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.SwiftStackKeyStoneName()),
                AccountHint = string.Format(Resources.strAddNewAccountDescription, StringTable.SwiftStackKeyStoneName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.SwiftStackKeyStoneName()),
                AccountIcon = Resources.swiftstack_round,
                SmallIcon = Resources.swiftstack16,
                LargeIcon = Resources.swiftstack32,
                WideIcon = Resources.swiftstack_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Last entry in the formatted-hint run with StorageAccountForm.
            CloudImageCatalog.providerEntries.Add(CloudType.ZettaGrid, new UiResources2()
            {
                AccountName = StringTable.ZettaGridName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.ZettaGridName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.ZettaGridName()),
                AccountHint = string.Format(Resources.strAddNewAccountDescription, StringTable.ZettaGridName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.ZettaGridName()),
                AccountIcon = Resources.zettagrid_round,
                SmallIcon = Resources.zettagrid16,
                LargeIcon = Resources.zettagrid32,
                WideIcon = Resources.zettagrid_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Formatted hint and three titles, but edited through HGSTEditForm instead of
            // StorageAccountForm.
            CloudImageCatalog.providerEntries.Add(CloudType.HGST, new UiResources2()
            {
                AccountName = StringTable.HgstName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.HgstName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.HgstName()),
                AccountHint = string.Format(Resources.strAddNewAccountDescription, StringTable.HgstName()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.HgstName()),
                AccountIcon = Resources.HGST_16_round,
                SmallIcon = Resources.HGST_16,
                LargeIcon = Resources.HGST_32,
                WideIcon = Resources.HGST_32_add,
                LastTabType = typeof(HGSTEditForm)
            });
            // Formatted hint and three titles, edited through B2EditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.B2, new UiResources2()
            {
                AccountName = StringTable.B2Name(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.B2Name()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.B2Name()),
                AccountHint = string.Format(Resources.strAddNewAccountDescription, StringTable.B2Name()),
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.B2Name()),
                AccountIcon = Resources.B2_round16,
                SmallIcon = Resources.B2_16,
                LargeIcon = Resources.B2_32,
                WideIcon = Resources.B2_32Add,
                LastTabType = typeof(B2EditForm)
            });
            // Shares the vmWare icons with vCloudAirgoogle. Its hint is a fixed resource and its
            // edit form is StorageAccountForm.
            CloudImageCatalog.providerEntries.Add(CloudType.vCloudAir, new UiResources2()
            {
                AccountName = StringTable.VCloudAirName(),
                NewAccountTitle = string.Format(Resources.strNewAccount, StringTable.VCloudAirName()),
                AddAccountTitle = string.Format(Resources.strAddNewAccount, StringTable.VCloudAirName()),
                AccountHint = Resources.strAddNewVCloudAirStorageAccount,
                AccountsTitle = string.Format(Resources.strAccounts, StringTable.VCloudAirName()),
                AccountIcon = Resources.vmWare_round,
                SmallIcon = Resources.vmWare16,
                LargeIcon = Resources.vmWare32,
                WideIcon = Resources.vmWare_add,
                LastTabType = typeof(StorageAccountForm)
            });
            // Container texts and OpenStackEditForm; name from HaylixName().
            CloudImageCatalog.providerEntries.Add(CloudType.Haylix, new UiResources2()
            {
                AccountName = StringTable.HaylixName(),
                AccountHint = Resources.strAddNewHaylixDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.haylix_round,
                SmallIcon = Resources.haylix16,
                LargeIcon = Resources.haylix32,
                WideIcon = Resources.haylix32_add,
                LastTabType = typeof(OpenStackEditForm)
            });
            // Minimal entry like Dunkel: name, hint, icons and StorageAccountForm.
            CloudImageCatalog.providerEntries.Add(CloudType.S3Compatible, new UiResources2()
            {
                AccountName = StringTable.S3CompatibleName(),
                AccountHint = Resources.strAddNewS3CompatibleDescription,
                AccountIcon = Resources.s3compatible_round16,
                SmallIcon = Resources.s3compatible16,
                LargeIcon = Resources.s3compatible32,
                WideIcon = Resources.s3compatible_add32,
                LastTabType = typeof(StorageAccountForm)
            });
            // Container texts with a dedicated OracleCloudEditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.OracleCloud, new UiResources2()
            {
                AccountName = StringTable.OracleCloudName(),
                AccountHint = Resources.strAddNewOracleCloudDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.oracle_round,
                SmallIcon = Resources.oracle_16,
                LargeIcon = Resources.oracle_32,
                WideIcon = Resources.oracle_32_add,
                LastTabType = typeof(OracleCloudEditForm)
            });
            // Container texts with AmazonCloudDriveEditForm. This is a separate key from
            // CloudType.Amazon and shares none of its strings.
            CloudImageCatalog.providerEntries.Add(CloudType.AmazonCloudDrive, new UiResources2()
            {
                AccountName = StringTable.AmazonCloudDriveName(),
                AccountHint = Resources.strAddNewAmazonCloudDriveAccountDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.cloud_drive_round,
                SmallIcon = Resources.cloud_drive_16,
                LargeIcon = Resources.cloud_drive_32,
                WideIcon = Resources.cloud_drive_add,
                LastTabType = typeof(AmazonCloudDriveEditForm)
            });
            // Last entry: the OneDrive icons with fixed business edit title and description,
            // container texts and OneDriveBusinessEditForm.
            CloudImageCatalog.providerEntries.Add(CloudType.OneDriveBusiness, new UiResources2()
            {
                AccountName = StringTable.OneDriveBusinessName(),
                AccountHint = Resources.strAddNewOneDriveBusinessAccountDescription,
                EditAccountTitle = Resources.strEditOneDriveBusinessAccount,
                EditAccountDescription = Resources.strEditOneDriveBusinessAccountDescription,
                NewBucketText = Resources.strNewContainer,
                SelectBucketsText = Resources.strSelectContainers,
                SelectBucketsDescription = Resources.strSelectContainersDescription,
                AnyBucketText = Resources.strUploadToANYContainer,
                SpecificBucketText = Resources.strUploadToTheseContainers,
                ExceptBucketText = Resources.strUploadToContainersEXCEPTThese,
                RuleAnyBucketText = Resources.strRuleAnyContainer,
                RuleIncludeBucketText = Resources.strRuleIncludeContainer,
                RuleExcludeBucketText = Resources.strRuleExcludeContainer,
                AccountIcon = Resources.one_drive16_round,
                SmallIcon = Resources.one_drive16,
                LargeIcon = Resources.one_drive32,
                WideIcon = Resources.one_drive32_add,
                LastTabType = typeof(OneDriveBusinessEditForm)
            });
        }
        // Returns the shared cached dictionary, not a copy.
        return CloudImageCatalog.providerEntries;
    }

    /// <summary>
    /// Builds the 16-pixel list on first request. Unlike the large list, it is not touched during
    /// type initialization, so its first caller pays for the build.
    /// </summary>
    public static ImageList GetSmallImageList()
    {
        if (CloudImageCatalog.smallImageList == null)
        {
            // The 16x16 size and 32-bit colour depth are set in the initializer, before the loop
            // adds any image.
            CloudImageCatalog.smallImageList = new ImageList()
            {
                ImageSize = new Size(16, 16),
                ColorDepth = ColorDepth.Depth32Bit
            };
            // By now the static constructor has built the dictionary, so this call just returns
            // the cached instance.
            foreach (KeyValuePair<CloudType, UiResources2> current in CloudImageCatalog.GetProviderEntries())
            {
                // Stored under the enum member name, so CloudType.Ftp goes in as "Ftp" and a
                // control can use cloudType.ToString() as its image key without knowing the index.
                CloudImageCatalog.smallImageList.Images.Add(current.Key.ToString(), current.Value.SmallIcon);
            }
        }
        return CloudImageCatalog.smallImageList;
    }

    /// <summary>
    /// Builds the 32-pixel list. The first call comes from RegisterProviders during type
    /// initialization, so the list exists before any outside caller asks for it.
    /// </summary>
    public static ImageList GetLargeImageList()
    {
        if (CloudImageCatalog.largeImageList == null)
        {
            CloudImageCatalog.largeImageList = new ImageList()
            {
                ImageSize = new Size(32, 32),
                ColorDepth = ColorDepth.Depth32Bit
            };
            // Two images are added per provider in enumeration order. The i-th enumerated entry
            // takes indexes 2*i and 2*i+1; for example, the third one (i = 2) takes indexes 4 and
            // 5.
            foreach (KeyValuePair<CloudType, UiResources2> current in CloudImageCatalog.GetProviderEntries())
            {
                // The plain name key holds LargeIcon, and GetLargeImageIndex finds only this
                // image.
                CloudImageCatalog.largeImageList.Images.Add(current.Key.ToString(), current.Value.LargeIcon);
                // WideIcon goes under the name followed by StringTable.CachedString269(). It can
                // be reached only by building that same composite key, because IndexOfKey matches
                // whole keys, not prefixes.
                CloudImageCatalog.largeImageList.Images.Add(current.Key.ToString() + StringTable.CachedString269(), current.Value.WideIcon);
            }
        }
        return CloudImageCatalog.largeImageList;
    }

    /// <summary>
    /// Runs once from the static constructor. It first copies names into the registry, then hands
    /// over the large list, then subscribes the resolver. Names and icons reach the registry
    /// separately and are joined only through the CloudType key.
    /// </summary>
    private static void RegisterProviders()
    {
        foreach (KeyValuePair<CloudType, UiResources2> current in CloudImageCatalog.GetProviderEntries())
        {
            // A new ExplorerItem per provider carries only AccountName, which is the string
            // evaluated when the dictionary was built.
            CloudTypeRegistry.GetInfoByType().Add(current.Key, new ExplorerItem() { Name = current.Value.AccountName });
        }
        // Passes the instance cached in largeImageList, so the registry and this class share one
        // list, and images added to it later are visible to both.
        CloudTypeRegistry.SetIcons(CloudImageCatalog.GetLargeImageList());
        // Attaches GetLargeImageIndex to the registry's resolver delegate. The static constructor
        // runs once per application domain, so the handler is attached once.
        CloudTypeRegistry.resolver += new CloudTypeRegistry.IndexResolver(CloudImageCatalog.GetLargeImageIndex);
    }

    /// <summary>
    /// Finds an index by key rather than by position, so the result does not depend on dictionary
    /// order. IndexOfKey returns -1 for a CloudType with no entry here, so callers must handle -1
    /// rather than expect a valid index.
    /// </summary>
    private static int GetLargeImageIndex(CloudType c)
    {
        return CloudImageCatalog.GetLargeImageList().Images.IndexOfKey(c.ToString());
    }

    /// <summary>
    /// Runs automatically before the first access to any static member. Registration therefore
    /// happens the first time any code touches CloudImageCatalog, and the registry lacks these
    /// names and icons until then.
    /// </summary>
    static CloudImageCatalog()
    {
        CloudImageCatalog.RegisterProviders();
    }
}
