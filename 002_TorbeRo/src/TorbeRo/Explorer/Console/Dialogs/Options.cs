/*
 * Builds a tabbed options dialog on top of BaseTabForm. InitializeComponent creates the proxy,
 * copy/move, S3 copy/move, diagnostic, connection, bandwidth and stored settings service pages and
 * orders them after the inherited general page. The constructor then appends the
 * compression/encryption, S3 multipart upload, Glacier multipart upload, versioning and Glacier
 * smart restore pages in that order. ApplyChanges lets the base form apply the pages and then
 * saves everything through OptionsFactory. Callers can cut the dialog down to a single page with
 * ShowOnlyTab, jump to the diagnostic page, or switch diagnostics on or off through
 * SetDiagnosticsEnabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

using TorbeRo.Explorer.Console.Controls.Options;
using GeneralOptions = TorbeRo.Explorer.Console.Controls.Options.GeneralOptions;
using CopyMoveOptions = TorbeRo.Explorer.Console.Controls.Options.CopyMoveOptions;

using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class Options: BaseTabForm
    {
		#region //Types
		/// <summary>
		/// Picks the page that ShowOnlyTab keeps. The bandwidth, Glacier multipart upload,
		/// versioning and Glacier smart restore pages have no member here, so they can't be chosen
		/// this way.
		/// </summary>
		public enum OptionsTabKind
		{
			General,
			Proxy,
			CopyMoveOptions,
			S3CopyMove,
			Diagnostic,
			Connection,
			S3MultipartUpload,
			CompressionEncryption,
			StoredSettingsService
		}
		#endregion

        #region // Fields
        #region // Static

        #endregion

        /// <summary>
        /// The first five of these pages are built in code by the Init methods rather than in
        /// InitializeComponent, so they stay null until the constructor has run those methods.
        /// </summary>
        private TabPage tabPageCompressionEncryption;
        private TabPage tabPageS3MultipartUpload;
        private TabPage _tabGlacierSmartRestore;
        private TabPage tabPageGlacierMultipartUpload;
        private TabPage tabPageVersioning;
        private System.ComponentModel.IContainer components;
        private TabPage tabPageProxy;
        private ProxyOptions _proxyOptions;
        private GeneralOptions _generalOptions;
        private TabPage tabPageCopyMove;
        private CopyMoveOptions _copyMoveOptions;
        private TabPage tabPageS3CopyMove;
        private S3CopyMoveOptions _s3CopyMoveOptions;
        private TabPage tabPageDiagnostic;
        private DiagnosticOptions _diagnosticOptions;
        private TabPage tabPageConnection;
        private ConnectionOptions _connectionOptions;
        private TabPage tabPageBandwidth;
        private BandwidthOptions _bandwidthOptions;
        private TabPage tabPageStoredSettingsService;
        private StoredSettingsServiceOptions _storedSettingsServiceOptions;

        #endregion

        #region //Constructors
        /// <summary>
        /// The Init calls must come after InitializeComponent because they add to tabControlPages.
        /// Their order fixes the order of the code-built tabs after the designer pages.
        /// </summary>
        public Options()
        {
            InitializeComponent();
            InitPagesSetup();
            InitPageVersioning();
            InitPageGlacierSmartRestore();
        }
        #endregion

		#region // Virtual
        /// <summary>
        /// Runs the base apply, then saves all settings via OptionsFactory whatever the base
        /// returned. An exception from either step is shown in an error box and the method returns
        /// false. The wait cursor is reset in every case.
        /// </summary>
        protected override bool ApplyChanges()
        {

            Cursor = Cursors.WaitCursor;
            try
            {
                
                bool ok = base.ApplyChanges();

                OptionsFactory.Factory.SaveSettings(true);

                return ok;
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, OptionsFactory.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            
        }
		#endregion

		#region // Auxiliary

	    /// <summary>
	    /// Forwards to the diagnostic page's control, so it only works once InitializeComponent has
	    /// created that control.
	    /// </summary>
	    public void SetDiagnosticsEnabled(bool enabled)
	    {
	        _diagnosticOptions.SetDiagnosticsEnabled(enabled);
	    }

		/// <summary>
		/// Each page gets the same look (visual-style back color, 3-pixel padding) and one options
		/// control docked to fill it. Those controls are reachable only through their pages, not
		/// through fields.
		/// </summary>
		private void InitPagesSetup()
		{
            tabPageCompressionEncryption = new TabPage(Resources.strTabCompressionEncryption);
            tabPageCompressionEncryption.UseVisualStyleBackColor = true;
            tabPageCompressionEncryption.Padding = new Padding(3);
		    tabControlPages.TabPages.Add(tabPageCompressionEncryption);
		    var copmreesionsEncriptionOptions = new CompressionEncryptionOptions();
		    copmreesionsEncriptionOptions.Dock = DockStyle.Fill;
            tabPageCompressionEncryption.Controls.Add(copmreesionsEncriptionOptions);

            tabPageS3MultipartUpload = new TabPage(Resources.strTabS3MultipartUpload);
            tabPageS3MultipartUpload.UseVisualStyleBackColor = true;
            tabPageS3MultipartUpload.Padding = new Padding(3);
            tabControlPages.TabPages.Add(tabPageS3MultipartUpload);
            var multipartUploadOptions = new MultipartUploadOptions();
            multipartUploadOptions.Dock = DockStyle.Fill;
            tabPageS3MultipartUpload.Controls.Add(multipartUploadOptions);

			tabPageGlacierMultipartUpload = new TabPage(Resources.strTabGlacierMultipartUpload);
			tabPageGlacierMultipartUpload.UseVisualStyleBackColor = true;
			tabPageGlacierMultipartUpload.Padding = new Padding(3);
			tabControlPages.TabPages.Add(tabPageGlacierMultipartUpload);
            var glacierMultipartUploadOptions = new GlacierMultipartUploadOptions();
			glacierMultipartUploadOptions.Dock = DockStyle.Fill;
			tabPageGlacierMultipartUpload.Controls.Add(glacierMultipartUploadOptions);
		}

		private void InitPageVersioning()
		{
			tabPageVersioning = new TabPage(Resources.strVersioning);
			tabPageVersioning.UseVisualStyleBackColor = true;
			tabPageVersioning.Padding = new Padding(3);
			tabControlPages.TabPages.Add(tabPageVersioning);
            var versioningOptions = new VersioningOptions();
            versioningOptions.Dock = DockStyle.Fill;
			tabPageVersioning.Controls.Add(versioningOptions);
		}

		private void InitPageGlacierSmartRestore()
		{
            // Unlike the other code-built pages, this title comes from CmnResources rather than
            // Resources.
            _tabGlacierSmartRestore = new TabPage(CmnResources.strGlacierSmartRestore);
            _tabGlacierSmartRestore.UseVisualStyleBackColor = true;
            _tabGlacierSmartRestore.Padding = new Padding(3);
			tabControlPages.TabPages.Add(_tabGlacierSmartRestore);
            var options = new GlacierSmartRestoreOptions();
            options.Dock = DockStyle.Fill;
            _tabGlacierSmartRestore.Controls.Add(options);
		}
		

		#endregion

		#region // Methods

		/// <summary>
		/// Only selects the diagnostic page; the other tabs stay where they are.
		/// </summary>
		public void ShowDiagnosticsTab()
		{
		    tabControlPages.SelectTab(tabPageDiagnostic);
		}

		/// <summary>
		/// Maps the kind to its page field, then removes every other page from the tab control so
		/// that only that tab remains. For example, Proxy keeps tabPageProxy and drops all the
		/// rest. Nothing in this class adds the removed pages back. A value outside the enum throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void ShowOnlyTab(OptionsTabKind page)
		{
			TabPage tabPageToView = null;
	
			switch (page)
			{
				case OptionsTabKind.General: 
					tabPageToView = tabPageGeneral;
					break;
				case OptionsTabKind.Proxy:
					tabPageToView = tabPageProxy;
					break;
				case OptionsTabKind.CopyMoveOptions:
                    tabPageToView = tabPageCopyMove;
				    break;
				case OptionsTabKind.S3CopyMove:
				    tabPageToView = tabPageS3CopyMove;
                    break;
				case OptionsTabKind.Diagnostic:
					tabPageToView = tabPageDiagnostic;
					break;
				case OptionsTabKind.Connection:
                    tabPageToView = tabPageConnection;
				    break;
				case OptionsTabKind.S3MultipartUpload:
					tabPageToView = tabPageS3MultipartUpload;
					break;
				case OptionsTabKind.CompressionEncryption:
					tabPageToView = tabPageCompressionEncryption;
					break;
				case OptionsTabKind.StoredSettingsService:
					tabPageToView = tabPageStoredSettingsService;
					break;
				default:
					throw new ArgumentOutOfRangeException(@"page");
			}

		    // The pages are copied into a list first, because removing from TabPages while
		    // enumerating it would break the enumeration.
		    var toRemove = new List<TabPage>();
			foreach (TabPage tabPage in tabControlPages.TabPages)
		    {
		        toRemove.Add(tabPage);
		    }
		    foreach (TabPage tabPage in toRemove)
		    {
		        if (tabPage != tabPageToView)
		            tabControlPages.TabPages.Remove(tabPage);
		    }
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each designer page is created, filled with its options control and configured from
        /// resources. Moving the pages to child index 0 in reverse order leaves them as General,
        /// Proxy, Copy/Move, S3 Copy/Move, Diagnostic, Connection, Bandwidth and Stored Settings
        /// Service. Every options control except the stored settings one is passed true for
        /// MarkChanged and SetInit. That one is passed false for both and also gets an OptionTitle
        /// from Resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Options));
            this.tabPageProxy = new System.Windows.Forms.TabPage();
            this._proxyOptions = new TorbeRo.Explorer.Console.Controls.Options.ProxyOptions();
            this._generalOptions = new TorbeRo.Explorer.Console.Controls.Options.GeneralOptions();
            this.tabPageCopyMove = new System.Windows.Forms.TabPage();
            this._copyMoveOptions = new TorbeRo.Explorer.Console.Controls.Options.CopyMoveOptions();
            this.tabPageS3CopyMove = new System.Windows.Forms.TabPage();
            this._s3CopyMoveOptions = new TorbeRo.Explorer.Console.Controls.Options.S3CopyMoveOptions();
            this.tabPageDiagnostic = new System.Windows.Forms.TabPage();
            this._diagnosticOptions = new TorbeRo.Explorer.Console.Controls.Options.DiagnosticOptions();
            this.tabPageConnection = new System.Windows.Forms.TabPage();
            this._connectionOptions = new TorbeRo.Explorer.Console.Controls.Options.ConnectionOptions();
            this.tabPageBandwidth = new System.Windows.Forms.TabPage();
            this._bandwidthOptions = new TorbeRo.Explorer.Console.Controls.Options.BandwidthOptions();
            this.tabPageStoredSettingsService = new System.Windows.Forms.TabPage();
            this._storedSettingsServiceOptions = new TorbeRo.Explorer.Console.Controls.Options.StoredSettingsServiceOptions();
            this.tabControlPages.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.ButtonsPanel.SuspendLayout();
            this.tabPageProxy.SuspendLayout();
            this.tabPageCopyMove.SuspendLayout();
            this.tabPageS3CopyMove.SuspendLayout();
            this.tabPageDiagnostic.SuspendLayout();
            this.tabPageConnection.SuspendLayout();
            this.tabPageBandwidth.SuspendLayout();
            this.tabPageStoredSettingsService.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlPages
            // 
            this.tabControlPages.Controls.Add(this.tabPageProxy);
            this.tabControlPages.Controls.Add(this.tabPageCopyMove);
            this.tabControlPages.Controls.Add(this.tabPageS3CopyMove);
            this.tabControlPages.Controls.Add(this.tabPageDiagnostic);
            this.tabControlPages.Controls.Add(this.tabPageConnection);
            this.tabControlPages.Controls.Add(this.tabPageBandwidth);
            this.tabControlPages.Controls.Add(this.tabPageStoredSettingsService);
            this.tabControlPages.Multiline = true;
            resources.ApplyResources(this.tabControlPages, StringTable.TabControlPagesKey());
            this.tabControlPages.Controls.SetChildIndex(this.tabPageStoredSettingsService, 0);
            this.tabControlPages.Controls.SetChildIndex(this.tabPageBandwidth, 0);
            this.tabControlPages.Controls.SetChildIndex(this.tabPageConnection, 0);
            this.tabControlPages.Controls.SetChildIndex(this.tabPageDiagnostic, 0);
            this.tabControlPages.Controls.SetChildIndex(this.tabPageS3CopyMove, 0);
            this.tabControlPages.Controls.SetChildIndex(this.tabPageCopyMove, 0);
            this.tabControlPages.Controls.SetChildIndex(this.tabPageProxy, 0);
            this.tabControlPages.Controls.SetChildIndex(this.tabPageGeneral, 0);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this._generalOptions);
            resources.ApplyResources(this.tabPageGeneral, StringTable.TabPageGeneralKey());
            // 
            // pagesPanel
            // 
            resources.ApplyResources(this.pagesPanel, StringTable.PagesPanelKey());
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, "bottomLine");
            // 
            // ButtonsPanel
            // 
            resources.ApplyResources(this.ButtonsPanel, StringTable.CachedString222());
            // 
            // tabPageProxy
            // 
            this.tabPageProxy.Controls.Add(this._proxyOptions);
            resources.ApplyResources(this.tabPageProxy, "tabPageProxy");
            this.tabPageProxy.Name = "tabPageProxy";
            this.tabPageProxy.UseVisualStyleBackColor = true;
            // 
            // _proxyOptions
            // 
            resources.ApplyResources(this._proxyOptions, "_proxyOptions");
            this._proxyOptions.MarkChanged(true);
            this._proxyOptions.SetInit(true);
            this._proxyOptions.Name = "_proxyOptions";
            // 
            // _generalOptions
            // 
            resources.ApplyResources(this._generalOptions, "_generalOptions");
            this._generalOptions.MarkChanged(true);
            ((TorbeRo.Explorer.Console.Controls.Options.BaseOptions)(this._generalOptions)).SetInit(true);
            this._generalOptions.Name = "_generalOptions";
            // 
            // tabPageCopyMove
            // 
            this.tabPageCopyMove.Controls.Add(this._copyMoveOptions);
            resources.ApplyResources(this.tabPageCopyMove, "tabPageCopyMove");
            this.tabPageCopyMove.Name = "tabPageCopyMove";
            this.tabPageCopyMove.UseVisualStyleBackColor = true;
            // 
            // _copyMoveOptions
            // 
            resources.ApplyResources(this._copyMoveOptions, "_copyMoveOptions");
            this._copyMoveOptions.MarkChanged(true);
            ((TorbeRo.Explorer.Console.Controls.Options.BaseOptions)(this._copyMoveOptions)).SetInit(true);
            this._copyMoveOptions.Name = "_copyMoveOptions";
            // 
            // tabPageS3CopyMove
            // 
            this.tabPageS3CopyMove.Controls.Add(this._s3CopyMoveOptions);
            resources.ApplyResources(this.tabPageS3CopyMove, "tabPageS3CopyMove");
            this.tabPageS3CopyMove.Name = "tabPageS3CopyMove";
            this.tabPageS3CopyMove.UseVisualStyleBackColor = true;
            // 
            // _s3CopyMoveOptions
            // 
            resources.ApplyResources(this._s3CopyMoveOptions, "_s3CopyMoveOptions");
            this._s3CopyMoveOptions.MarkChanged(true);
            this._s3CopyMoveOptions.SetInit(true);
            this._s3CopyMoveOptions.Name = "_s3CopyMoveOptions";
            // 
            // tabPageDiagnostic
            // 
            this.tabPageDiagnostic.Controls.Add(this._diagnosticOptions);
            resources.ApplyResources(this.tabPageDiagnostic, "tabPageDiagnostic");
            this.tabPageDiagnostic.Name = "tabPageDiagnostic";
            this.tabPageDiagnostic.UseVisualStyleBackColor = true;
            // 
            // _diagnosticOptions
            // 
            resources.ApplyResources(this._diagnosticOptions, "_diagnosticOptions");
            this._diagnosticOptions.MarkChanged(true);
            ((TorbeRo.Explorer.Console.Controls.Options.BaseOptions)(this._diagnosticOptions)).SetInit(true);
            this._diagnosticOptions.Name = "_diagnosticOptions";
            // 
            // tabPageConnection
            // 
            this.tabPageConnection.Controls.Add(this._connectionOptions);
            resources.ApplyResources(this.tabPageConnection, "tabPageConnection");
            this.tabPageConnection.Name = "tabPageConnection";
            this.tabPageConnection.UseVisualStyleBackColor = true;
            // 
            // _connectionOptions
            // 
            resources.ApplyResources(this._connectionOptions, "_connectionOptions");
            this._connectionOptions.MarkChanged(true);
            ((TorbeRo.Explorer.Console.Controls.Options.BaseOptions)(this._connectionOptions)).SetInit(true);
            this._connectionOptions.Name = "_connectionOptions";
            // 
            // tabPageBandwidth
            // 
            this.tabPageBandwidth.Controls.Add(this._bandwidthOptions);
            resources.ApplyResources(this.tabPageBandwidth, "tabPageBandwidth");
            this.tabPageBandwidth.Name = "tabPageBandwidth";
            this.tabPageBandwidth.UseVisualStyleBackColor = true;
            // 
            // _bandwidthOptions
            // 
            resources.ApplyResources(this._bandwidthOptions, "_bandwidthOptions");
            this._bandwidthOptions.MarkChanged(true);
            this._bandwidthOptions.SetInit(true);
            this._bandwidthOptions.Name = "_bandwidthOptions";
            // 
            // tabPageStoredSettingsService
            // 
            this.tabPageStoredSettingsService.Controls.Add(this._storedSettingsServiceOptions);
            resources.ApplyResources(this.tabPageStoredSettingsService, "tabPageStoredSettingsService");
            this.tabPageStoredSettingsService.Name = "tabPageStoredSettingsService";
            this.tabPageStoredSettingsService.UseVisualStyleBackColor = true;
            // 
            // _storedSettingsServiceOptions
            // 
            this._storedSettingsServiceOptions.OptionTitle = global::TorbeRo.Explorer.Console.Properties.Resources.strCommentDescription;
            resources.ApplyResources(this._storedSettingsServiceOptions, "_storedSettingsServiceOptions");
            this._storedSettingsServiceOptions.MarkChanged(false);
            this._storedSettingsServiceOptions.SetInit(false);
            this._storedSettingsServiceOptions.Name = "_storedSettingsServiceOptions";
            // 
            // Options
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Options";
            this.tabControlPages.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.ButtonsPanel.ResumeLayout(false);
            this.tabPageProxy.ResumeLayout(false);
            this.tabPageCopyMove.ResumeLayout(false);
            this.tabPageS3CopyMove.ResumeLayout(false);
            this.tabPageDiagnostic.ResumeLayout(false);
            this.tabPageConnection.ResumeLayout(false);
            this.tabPageBandwidth.ResumeLayout(false);
            this.tabPageStoredSettingsService.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
