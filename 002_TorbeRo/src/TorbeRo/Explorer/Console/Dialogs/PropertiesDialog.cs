/*
 * Provides a tabbed properties dialog for storage items and a registration-key dialog that only
 * loads its resources. In S3Properties, LoadItems passes the whole selection to the ACL page and
 * the first selected item to every other options control. For Glacier storage it also sets the
 * window title. UpdateTabVisibility removes tab pages in layers, based on selection count, item
 * type, cloud type and the storage settings type. RemoveTab lets those overlapping rules remove
 * the same page more than once. SelectOptionsTab maps a TransferOption value to a fixed page.
 */
using TorbeRo.Client;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.Shared.Dialogs;
using TorbeRo.Client.IO;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared;
using TorbeRo.Base;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace TorbeRo.Explorer.Console.Dialogs
{
  #region S3Properties
  /// <summary>
  /// Summary description for S3Properties.
  /// </summary>
  public class S3Properties : BaseS3Properties
  {
    public S3Properties()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Hands the bucket to the logging control as the log source. This is separate from LoadItems,
    /// which sets the log target from the selected item.
    /// </summary>
    public override void ApplyLoggingOptions(Bucket bucket)
    {
      loggingOptions.SetLogSource(bucket);
    }

    /// <summary>
    /// Indexes s3Objects[0] without a check, so the list must hold at least one item.
    /// </summary>
    protected override void LoadItems(List<StorageItem> s3Objects)
    {
      // get Glacier configuration property
      if (s3Objects[0].GetStorage() is GlacierSettings)
      {
        // For Glacier settings, the BucketItem test runs first, so an object matching both
        // BucketItem and Bucket gets the vault title. Other storage types keep the title from
        // resources.
        if (s3Objects[0] is BucketItem)
        {
          Text = Resources.strVaultProperties;
        }
        else if (s3Objects[0] is Bucket)
        {
          Text = Resources.strFolderProperties;
        }
        else
        {
          Text = Resources.strArchiveProperties;
        }
      }

      // Only the ACL control sees every selected item. The single-item controls read the first
      // item only, and UpdateTabVisibility removes their pages when more than one item is
      // selected.
      aclOptions.SetItems(s3Objects);
      generalTab.SetSelectedItem(s3Objects[0]);
      loggingOptions.SetLogTarget(s3Objects[0]);
      requesterPaysOptions.LoadLegacySettings(s3Objects[0]);
      accelerateOptions.SetItem(s3Objects[0]);
      versioningOptions.SetVersioningService(s3Objects[0]);
      bucketDefaultsOptions.SetBucket(s3Objects[0]);
      websiteOptions.LoadLegacySettings(s3Objects[0]);
      cloudFrontOptions.LoadLegacySettings(s3Objects[0]);
      taggingOptions.SetTagStore(s3Objects[0]);

    }

    /// <summary>
    /// Reads SingleObjectProperties[0], so it needs at least one item. The checks below are
    /// independent ifs, not else-ifs, so their removals add up. Once a page is removed, no later
    /// step puts it back.
    /// </summary>
    protected override void UpdateTabVisibility()
    {
      // With a multi-selection, only the ACL and tagging pages can survive. Later rules may remove
      // those as well.
      if (SingleObjectProperties.Count > 1)
      {
        //remove unnecessary tabs
        RemoveTab(generalTabPage);
        RemoveTab(loggingTab);
        RemoveTab(requesterPaysTab);
        RemoveTab(accelerateTab);
        RemoveTab(versioningTab);
        RemoveTab(bucketDefaultsTab);
        RemoveTab(websiteTab);
        RemoveTab(cloudFrontTab);
      }
      else
      {
        // A single non-bucket item loses every bucket-level page, including tagging, and keeps
        // general, ACL and CloudFront for the checks that follow.
        if (this.SingleObjectProperties[0].ItemType != ObjectType.Bucket)
        {
          RemoveTab(loggingTab);
          RemoveTab(requesterPaysTab);
          RemoveTab(accelerateTab);
          RemoveTab(versioningTab);
          RemoveTab(bucketDefaultsTab);
          RemoveTab(websiteTab);
          RemoveTab(taggingTab);
        }
      }

      // Tagging stays only when the first item's storage reports CloudType.Cloud.
      if (this.SingleObjectProperties[0].GetStorage().CloudType != CloudType.Cloud)
      {
        RemoveTab(taggingTab);
      }


      //remove tabs if not available for single object properties
      if (SingleObjectProperties.Count == 1)
      {
        // Worked case: one Folder item on cloud storage. The step above removes logging through
        // tagging, and this check keeps CloudFront. That leaves general, ACL and CloudFront, with
        // ACL still subject to the test further down.
        if (!SingleObjectProperties[0].ItemType.In(ObjectType.Bucket, ObjectType.Folder))
        {
          RemoveTab(cloudFrontTab);
        }
      }


      // Settings come from the first item only, even for a multi-selection.
      var settings = SingleObjectProperties[0].GetStorage();
      //Remove for Glacier/FTP/SFTP

      if (settings is GlacierSettings || settings is FtpSettings || settings is SFTPSettings || settings is B2Settings)
      {
        // This group and the Mezeo group below also drop the ACL page, on top of the bucket-level
        // pages removed by the other provider groups.
        RemoveTab(aclTab);
        RemoveTab(loggingTab);
        RemoveTab(requesterPaysTab);
        RemoveTab(accelerateTab);
        RemoveTab(versioningTab);
        RemoveTab(bucketDefaultsTab);
        RemoveTab(websiteTab);
        RemoveTab(cloudFrontTab);
      }

      if (settings is MezeoSettings)
      {
        RemoveTab(aclTab);
        RemoveTab(loggingTab);
        RemoveTab(requesterPaysTab);
        RemoveTab(accelerateTab);
        RemoveTab(versioningTab);
        RemoveTab(bucketDefaultsTab);
        RemoveTab(websiteTab);
        RemoveTab(cloudFrontTab);
      }
      //Remove for Cloudian
      if (settings is CloudianSettings)
      {
        RemoveTab(loggingTab);
        RemoveTab(requesterPaysTab);
        RemoveTab(accelerateTab);
        RemoveTab(versioningTab);
        RemoveTab(bucketDefaultsTab);
        RemoveTab(websiteTab);
        RemoveTab(cloudFrontTab);
      }


      // && binds tighter than ||. ACL is removed when the item is a CountedItem with a non-empty
      // PublicUrl, when the settings are not S3SettingsBase, or when IsAclSupported is false. The
      // cast in the last term only runs after the type test has passed.
      if (SingleObjectProperties[0] is CountedItem && !string.IsNullOrEmpty(((CountedItem)SingleObjectProperties[0]).PublicUrl) ||
          !(SingleObjectProperties[0].GetStorage() is S3SettingsBase) || !((S3SettingsBase)SingleObjectProperties[0].GetStorage()).IsAclSupported)
      {
        RemoveTab(aclTab);
      }

      if (settings is DunkelSettings)
      {
        RemoveTab(loggingTab);
        RemoveTab(requesterPaysTab);
        RemoveTab(accelerateTab);
        RemoveTab(versioningTab);
        RemoveTab(bucketDefaultsTab);
        RemoveTab(websiteTab);
        RemoveTab(cloudFrontTab);
      }

      if (settings is ScalitySettings || settings is IDCFrontierSettings || settings is QNAPSettings || settings is DDNSettings ||
          settings is CaringoSettings || settings is DinCloudSettings || settings is ExoscaleSettings || settings is NiftyCloudSettings)
      {
        RemoveTab(loggingTab);
        RemoveTab(requesterPaysTab);
        RemoveTab(accelerateTab);
        RemoveTab(versioningTab);
        RemoveTab(bucketDefaultsTab);
        RemoveTab(websiteTab);
        RemoveTab(cloudFrontTab);
      }

      //Remove for Walrus, Hitachi
      if (settings is WalrusSettings || settings is HitachiSettings)
      {
        // Unlike the neighbouring provider groups, Walrus and Hitachi keep the versioning page.
        RemoveTab(loggingTab);
        RemoveTab(requesterPaysTab);
        RemoveTab(accelerateTab);
        RemoveTab(bucketDefaultsTab);
        RemoveTab(websiteTab);
        RemoveTab(cloudFrontTab);
      }

        //Remove for Generic S3
      if (settings is S3CompatibleSettings)
      {
        RemoveTab(loggingTab);
        RemoveTab(requesterPaysTab);
        RemoveTab(accelerateTab);
        RemoveTab(versioningTab);
        RemoveTab(bucketDefaultsTab);
        RemoveTab(websiteTab);
        RemoveTab(cloudFrontTab);
      }
    }

    /// <summary>
    /// The Contains guard turns repeated removals from overlapping rules into no-ops.
    /// </summary>
    private void RemoveTab(TabPage tabPage)
    {
      if (pages.TabPages.Contains(tabPage))
      {
        pages.TabPages.Remove(tabPage);
      }
    }

    /// <summary>
    /// Maps each TransferOption to a page. For example, Overwrite opens ACL, Default opens general
    /// and Cancel opens tagging. A value without a case leaves the selection unchanged.
    /// </summary>
    public override void SelectOptionsTab(TransferOption t)
    {
      switch(t)
      {
          case TransferOption.Overwrite:
              pages.SelectTab(aclTab);
              break;
          case TransferOption.Default:
              pages.SelectTab(generalTabPage);
              break;
          case TransferOption.Skip:
              pages.SelectTab(loggingTab);
              break;
          case TransferOption.Replace:
              pages.SelectTab(requesterPaysTab);
              break;
          case TransferOption.Retry:
              pages.SelectTab(accelerateTab);
              break;
          case TransferOption.KeepNewer:
              pages.SelectTab(versioningTab);
              break;
          case TransferOption.Verify:
              pages.SelectTab(bucketDefaultsTab);
              break;
          case TransferOption.Resume:
              pages.SelectTab(websiteTab);
              break;
          case TransferOption.Restart:
              pages.SelectTab(cloudFrontTab);
              break;
          case TransferOption.Cancel:
              pages.SelectTab(taggingTab);
              break;

      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Disposes designer components only on an explicit dispose, then always defers to the base
      // class.
      if( disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    /// 
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(S3Properties));
      this.aclTab = new System.Windows.Forms.TabPage();
      this.aclOptions = new TorbeRo.Explorer.Console.Controls.Options.ACLOptions();
      this.generalTab = new TorbeRo.Explorer.Console.Controls.Options.S3GeneralOptions();
      this.loggingTab = new System.Windows.Forms.TabPage();
      this.loggingOptions = new TorbeRo.Explorer.Console.Controls.Options.LoggingOptions();
      this.requesterPaysTab = new System.Windows.Forms.TabPage();
      this.requesterPaysOptions = new TorbeRo.Explorer.Console.Controls.Options.RequesterPayOptions();
      this.accelerateTab = new System.Windows.Forms.TabPage();
      this.accelerateOptions = new TorbeRo.Explorer.Console.Controls.Options.S3AccelerateOptions();
      this.versioningTab = new System.Windows.Forms.TabPage();
      this.versioningOptions = new TorbeRo.Explorer.Console.Controls.Options.BucketVersioningOptions();
      this.bucketDefaultsTab = new System.Windows.Forms.TabPage();
      this.bucketDefaultsOptions = new TorbeRo.Explorer.Console.Controls.Options.BucketDefaults();
      this.websiteTab = new System.Windows.Forms.TabPage();
      this.websiteOptions = new TorbeRo.Explorer.Console.Controls.Options.WebSiteOptions();
      this.cloudFrontTab = new System.Windows.Forms.TabPage();
      this.cloudFrontOptions = new TorbeRo.Explorer.Console.Controls.Options.CloudFrontDownloadsOptions();
      this.taggingTab = new System.Windows.Forms.TabPage();
      this.taggingOptions = new TorbeRo.Explorer.Console.Controls.Options.TaggingOptions();
      this.pages.SuspendLayout();
      this.generalTabPage.SuspendLayout();
      this.ButtonsPanel.SuspendLayout();
      this.aclTab.SuspendLayout();
      this.loggingTab.SuspendLayout();
      this.requesterPaysTab.SuspendLayout();
      this.accelerateTab.SuspendLayout();
      this.versioningTab.SuspendLayout();
      this.bucketDefaultsTab.SuspendLayout();
      this.websiteTab.SuspendLayout();
      this.cloudFrontTab.SuspendLayout();
      this.taggingTab.SuspendLayout();
      this.SuspendLayout();
      // 
      // pages
      // 
      this.pages.Controls.Add(this.aclTab);
      this.pages.Controls.Add(this.loggingTab);
      this.pages.Controls.Add(this.requesterPaysTab);
      this.pages.Controls.Add(this.accelerateTab);
      this.pages.Controls.Add(this.versioningTab);
      this.pages.Controls.Add(this.bucketDefaultsTab);
      this.pages.Controls.Add(this.websiteTab);
      this.pages.Controls.Add(this.cloudFrontTab);
      this.pages.Controls.Add(this.taggingTab);
      this.pages.Multiline = true;
      this.pages.Controls.SetChildIndex(this.taggingTab, 0);
      this.pages.Controls.SetChildIndex(this.cloudFrontTab, 0);
      this.pages.Controls.SetChildIndex(this.websiteTab, 0);
      this.pages.Controls.SetChildIndex(this.bucketDefaultsTab, 0);
      this.pages.Controls.SetChildIndex(this.versioningTab, 0);
      this.pages.Controls.SetChildIndex(this.accelerateTab, 0);
      this.pages.Controls.SetChildIndex(this.requesterPaysTab, 0);
      this.pages.Controls.SetChildIndex(this.loggingTab, 0);
      this.pages.Controls.SetChildIndex(this.aclTab, 0);
      this.pages.Controls.SetChildIndex(this.generalTabPage, 0);
      this.generalTabPage.Controls.Add(this.generalTab);
      resources.ApplyResources(this.generalTabPage, "generalTabPage");
      resources.ApplyResources(this.ButtonsPanel, "ButtonsPanel");
      // 
      // aclTab
      // 
      this.aclTab.Controls.Add(this.aclOptions);
      resources.ApplyResources(this.aclTab, "aclTab");
      this.aclTab.Name = "aclTab";
      this.aclTab.UseVisualStyleBackColor = true;
      // 
      // aclOptions
      // 
      resources.ApplyResources(this.aclOptions, "aclOptions");
      this.aclOptions.SetChanged(false);
      this.aclOptions.Name = "aclOptions";
      // 
      // generalTab
      // 
      this.generalTab.OptionTitle = TorbeRo.Explorer.Console.Properties.Resources.strEnabledDescription;
      resources.ApplyResources(this.generalTab, "generalTab");
      this.generalTab.OptionImage = global::TorbeRo.Explorer.Console.Properties.Resources.options;
      this.generalTab.MarkChanged(false);
      this.generalTab.SetInit(false);
      this.generalTab.Name = "generalTab";
      // 
      // loggingTab
      // 
      this.loggingTab.Controls.Add(this.loggingOptions);
      resources.ApplyResources(this.loggingTab, "loggingTab");
      this.loggingTab.Name = "loggingTab";
      this.loggingTab.UseVisualStyleBackColor = true;
      // 
      // loggingOptions
      // 
      resources.ApplyResources(this.loggingOptions, "loggingOptions");
      this.loggingOptions.MarkChanged(false);
      this.loggingOptions.SetInit(false);
      this.loggingOptions.Name = "loggingOptions";
      // 
      // requesterPaysTab
      // 
      this.requesterPaysTab.Controls.Add(this.requesterPaysOptions);
      resources.ApplyResources(this.requesterPaysTab, "requesterPaysTab");
      this.requesterPaysTab.Name = "requesterPaysTab";
      this.requesterPaysTab.UseVisualStyleBackColor = true;
      // 
      // requesterPaysOptions
      // 
      resources.ApplyResources(this.requesterPaysOptions, "requesterPaysOptions");
      this.requesterPaysOptions.MarkChanged(false);
      this.requesterPaysOptions.SetInit(false);
      this.requesterPaysOptions.Name = "requesterPaysOptions";
      // 
      // accelerateTab
      // 
      this.accelerateTab.Controls.Add(this.accelerateOptions);
      resources.ApplyResources(this.accelerateTab, "accelerateTab");
      this.accelerateTab.Name = "accelerateTab";
      this.accelerateTab.UseVisualStyleBackColor = true;
      // 
      // accelerateOptions
      // 
      resources.ApplyResources(this.accelerateOptions, "accelerateOptions");
      this.accelerateOptions.MarkChanged(false);
      this.accelerateOptions.SetInit(false);
      this.accelerateOptions.Name = "accelerateOptions";
      // 
      // versioningTab
      // 
      this.versioningTab.Controls.Add(this.versioningOptions);
      resources.ApplyResources(this.versioningTab, "versioningTab");
      this.versioningTab.Name = "versioningTab";
      this.versioningTab.UseVisualStyleBackColor = true;
      // 
      // versioningOptions
      // 
      resources.ApplyResources(this.versioningOptions, "versioningOptions");
      this.versioningOptions.MarkChanged(false);
      this.versioningOptions.SetInit(false);
      this.versioningOptions.Name = "versioningOptions";
      // 
      // bucketDefaultsTab
      // 
      this.bucketDefaultsTab.Controls.Add(this.bucketDefaultsOptions);
      resources.ApplyResources(this.bucketDefaultsTab, "bucketDefaultsTab");
      this.bucketDefaultsTab.Name = "bucketDefaultsTab";
      this.bucketDefaultsTab.UseVisualStyleBackColor = true;
      // 
      // bucketDefaultsOptions
      // 
      resources.ApplyResources(this.bucketDefaultsOptions, "bucketDefaultsOptions");
      this.bucketDefaultsOptions.MarkChanged(false);
      this.bucketDefaultsOptions.SetInit(false);
      this.bucketDefaultsOptions.Name = "bucketDefaultsOptions";
      // 
      // websiteTab
      // 
      this.websiteTab.Controls.Add(this.websiteOptions);
      resources.ApplyResources(this.websiteTab, "websiteTab");
      this.websiteTab.Name = "websiteTab";
      this.websiteTab.UseVisualStyleBackColor = true;
      // 
      // websiteOptions
      // 
      resources.ApplyResources(this.websiteOptions, "websiteOptions");
      this.websiteOptions.MarkChanged(false);
      this.websiteOptions.SetInit(false);
      this.websiteOptions.Name = "websiteOptions";
      // 
      // cloudFrontTab
      // 
      this.cloudFrontTab.Controls.Add(this.cloudFrontOptions);
      resources.ApplyResources(this.cloudFrontTab, "cloudFrontTab");
      this.cloudFrontTab.Name = "cloudFrontTab";
      this.cloudFrontTab.UseVisualStyleBackColor = true;
      // 
      // cloudFrontOptions
      // 
      resources.ApplyResources(this.cloudFrontOptions, "cloudFrontOptions");
      this.cloudFrontOptions.MarkChanged(false);
      this.cloudFrontOptions.SetInit(false);
      this.cloudFrontOptions.Name = "cloudFrontOptions";
      // 
      // taggingTab
      // 
      this.taggingTab.Controls.Add(this.taggingOptions);
      resources.ApplyResources(this.taggingTab, "taggingTab");
      this.taggingTab.Name = "taggingTab";
      this.taggingTab.UseVisualStyleBackColor = true;
      // 
      // taggingOptions
      // 
      resources.ApplyResources(this.taggingOptions, "taggingOptions");
      this.taggingOptions.MarkChanged(false);
      this.taggingOptions.SetInit(false);
      this.taggingOptions.Name = "taggingOptions";
      // 
      // S3Properties
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "S3Properties";
      this.pages.ResumeLayout(false);
      this.generalTabPage.ResumeLayout(false);
      this.ButtonsPanel.ResumeLayout(false);
      this.aclTab.ResumeLayout(false);
      this.loggingTab.ResumeLayout(false);
      this.requesterPaysTab.ResumeLayout(false);
      this.accelerateTab.ResumeLayout(false);
      this.versioningTab.ResumeLayout(false);
      this.bucketDefaultsTab.ResumeLayout(false);
      this.websiteTab.ResumeLayout(false);
      this.cloudFrontTab.ResumeLayout(false);
      this.taggingTab.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Each TabPage field pairs with the options control it hosts. The pages control,
    /// generalTabPage and ButtonsPanel are not declared here, and generalTab is the
    /// S3GeneralOptions control placed inside generalTabPage, not a page itself.
    /// </summary>
    private TabPage aclTab;
    private ACLOptions aclOptions;
    private S3GeneralOptions generalTab;
    private TabPage loggingTab;
    private TorbeRo.Explorer.Console.Controls.Options.LoggingOptions loggingOptions;
    private TabPage requesterPaysTab;
    private RequesterPayOptions requesterPaysOptions;
    private TabPage accelerateTab;
    private S3AccelerateOptions accelerateOptions;
    private TabPage versioningTab;
    private BucketVersioningOptions versioningOptions;
    private TabPage bucketDefaultsTab;
    private BucketDefaults bucketDefaultsOptions;
    private TabPage websiteTab;
    private WebSiteOptions websiteOptions;
    private TabPage cloudFrontTab;
    private CloudFrontDownloadsOptions cloudFrontOptions;
    private TabPage taggingTab;
    private TaggingOptions taggingOptions;
  }
  #endregion

  /// <summary>
  /// Summary description for GetRegistrationKey.
  /// </summary>
  public class GetRegistrationKey : BaseDialog
  {
    /// <summary>
    /// Adds no controls of its own. InitializeComponent only applies the form's resources and name
    /// on top of BaseDialog.
    /// </summary>
    public GetRegistrationKey()
    {
         InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetRegistrationKey));
            this.SuspendLayout();
            // 
            // GetRegistrationKey
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GetRegistrationKey";
            this.ResumeLayout(false);

    }
  
    #endregion

    private System.ComponentModel.IContainer components;
  
  }
}
