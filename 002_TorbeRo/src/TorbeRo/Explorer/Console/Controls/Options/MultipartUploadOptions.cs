/*
 * Edits the multipart upload options held in OptionsFactory.Factory.Serializer.AdvancedOptions:
 * the chunk size and three flags. PreInit loads them into the controls, turning the stored
 * kilobytes into megabytes, and Apply writes them back, turning megabytes into kilobytes. The
 * radios that choose chunks or no chunks sit in a panel the constructor collapses, and PreInit
 * checks the chunks radio before Apply reads it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Controls;
using TextData;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class MultipartUploadOptions : BaseOptions
    {
        private IContainer components;
        private Label m_sud_chunkSize_lbl;
        private NumericUpDown m_sud_chunkSize;
        private Label m_sud_chuckSizeKb_lbl;
        private CheckBox m_chbx_transparency;
        private LinkLabel m_buy_link;
        private RadioButton m_rb_noChunks;
        private Label m_noChunks_lbl;
        private Label m_chunksDesc_lbl;
        private RadioButton m_rb_chunks;
        private Label m_transparency_lbl;
        private Label m_mbUntill_lbl;
        private Label m_chunks_lbl;
        private CheckBox m_chbx_updateETag;
        private CheckBox m_chbx_parallelUpload;
        private SplitContainer m_spl;
        private FlowLayoutPanel m_FlowLayout;
        private NoteControl m_note;

        public MultipartUploadOptions()
        {
            InitializeComponent();            
            // Collapsing Panel1 hides the chunks/no-chunks radios, so only the chunk settings
            // show.
            m_spl.Panel1Collapsed = true;
        }

        #region Override base options impelementation

        public override void PreInit()
        {
            // The designer checks the no-chunks radio, so this change raises CheckedChanged and
            // ValueChanged enables the chunk controls.
            m_rb_chunks.Checked = true;
            // Integer division turns kilobytes into megabytes, then the value is clamped to the
            // spinner range of 5 to 5120. For example, 8192 KB gives 8; 1000 KB gives 0, then 5;
            // and 10,000,000 KB gives 9765, then 5120.
            long size = OptionsFactory.Factory.Serializer.AdvancedOptions.ChunkSizeKB/1024;
            size = Math.Max((long)m_sud_chunkSize.Minimum, size);
            size = Math.Min((long)m_sud_chunkSize.Maximum, size);
            m_sud_chunkSize.Value = size;
            

            m_chbx_transparency.Checked = OptionsFactory.Factory.Serializer.AdvancedOptions.ChunkTransparency;
            
            m_chbx_updateETag.Checked = OptionsFactory.Factory.Serializer.AdvancedOptions.FixETagAfterMultipartUpload;
            m_chbx_parallelUpload.Checked = OptionsFactory.Factory.Serializer.AdvancedOptions.UseParallelUpload;
        }

        public override bool Apply()
        {
            OptionsFactory.Factory.Serializer.AdvancedOptions.UseChunks = m_rb_chunks.Checked;
            // Megabytes back to kilobytes, e.g. 8 becomes 8192. A value clamped in PreInit is
            // saved clamped.
            OptionsFactory.Factory.Serializer.AdvancedOptions.ChunkSizeKB = (long) m_sud_chunkSize.Value*1024;
            // A disabled check box is stored as false whatever its tick.
            OptionsFactory.Factory.Serializer.AdvancedOptions.ChunkTransparency = m_chbx_transparency.Enabled && m_chbx_transparency.Checked;
            OptionsFactory.Factory.Serializer.AdvancedOptions.FixETagAfterMultipartUpload = m_chbx_updateETag.Enabled && m_chbx_updateETag.Checked;
            OptionsFactory.Factory.Serializer.AdvancedOptions.UseParallelUpload = m_chbx_parallelUpload.Enabled && m_chbx_parallelUpload.Checked;
            return true;
        }

        /// <summary>
        /// Both properties always return true: this page has no background load and no change
        /// tracking.
        /// </summary>
        public override bool IsInit
        {
            get
            {
                return true;
            }
        }

        public override bool IsChanged
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Dispose IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion



        #region Events
        private void OnBuyClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(OptionsFactory.BuyPage);
            }
            catch (Exception ex)
            {
                // A failure to open the buy page is logged, not shown.
                ErrorLogger.LogError(StringTable.CachedString141(), ex);
            }
        }

        /// <summary>
        /// Enables the size controls and two flags only while chunks are chosen. The transparency
        /// check box is left unchanged, and the flow panel always stays enabled.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e)
        {
            m_sud_chunkSize_lbl.Enabled = m_rb_chunks.Checked;
            m_sud_chuckSizeKb_lbl.Enabled = m_rb_chunks.Checked;
            m_sud_chunkSize.Enabled = m_rb_chunks.Checked;
            m_mbUntill_lbl.Enabled = m_rb_chunks.Checked;
            m_chunks_lbl.Enabled = m_rb_chunks.Checked;
            m_chbx_updateETag.Enabled = m_rb_chunks.Checked;
            m_chbx_parallelUpload.Enabled = m_rb_chunks.Checked;
            m_FlowLayout.Enabled = true;
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultipartUploadOptions));
            this.m_sud_chunkSize_lbl = new System.Windows.Forms.Label();
            this.m_sud_chunkSize = new System.Windows.Forms.NumericUpDown();
            this.m_sud_chuckSizeKb_lbl = new System.Windows.Forms.Label();
            this.m_chbx_transparency = new System.Windows.Forms.CheckBox();
            this.m_buy_link = new System.Windows.Forms.LinkLabel();
            this.m_rb_noChunks = new System.Windows.Forms.RadioButton();
            this.m_noChunks_lbl = new System.Windows.Forms.Label();
            this.m_chunksDesc_lbl = new System.Windows.Forms.Label();
            this.m_rb_chunks = new System.Windows.Forms.RadioButton();
            this.m_transparency_lbl = new System.Windows.Forms.Label();
            this.m_mbUntill_lbl = new System.Windows.Forms.Label();
            this.m_chunks_lbl = new System.Windows.Forms.Label();
            this.m_chbx_updateETag = new System.Windows.Forms.CheckBox();
            this.m_chbx_parallelUpload = new System.Windows.Forms.CheckBox();
            this.m_spl = new System.Windows.Forms.SplitContainer();
            this.m_FlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.m_note = new TorbeRo.Shared.Controls.NoteControl();
            ((System.ComponentModel.ISupportInitialize)(this.optionIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sud_chunkSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_spl)).BeginInit();
            this.m_spl.Panel1.SuspendLayout();
            this.m_spl.Panel2.SuspendLayout();
            this.m_spl.SuspendLayout();
            this.m_FlowLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, StringTable.CachedString121());
            // 
            // headerLabel
            // 
            resources.ApplyResources(this.headerLabel, StringTable.CachedString120());
            // 
            // m_sud_chunkSize_lbl
            // 
            resources.ApplyResources(this.m_sud_chunkSize_lbl, StringTable.CachedString142());
            this.m_sud_chunkSize_lbl.Name = StringTable.CachedString142();
            // 
            // m_sud_chunkSize
            // 
            resources.ApplyResources(this.m_sud_chunkSize, StringTable.CachedString143());
            this.m_sud_chunkSize.Maximum = new decimal(new int[] {
            5120,
            0,
            0,
            0});
            this.m_sud_chunkSize.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.m_sud_chunkSize.Name = StringTable.CachedString143();
            this.m_sud_chunkSize.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // m_sud_chuckSizeKb_lbl
            // 
            resources.ApplyResources(this.m_sud_chuckSizeKb_lbl, StringTable.CachedString144());
            this.m_FlowLayout.SetFlowBreak(this.m_sud_chuckSizeKb_lbl, true);
            this.m_sud_chuckSizeKb_lbl.Name = StringTable.CachedString144();
            // 
            // m_chbx_transparency
            // 
            resources.ApplyResources(this.m_chbx_transparency, StringTable.CachedString1013());
            this.m_FlowLayout.SetFlowBreak(this.m_chbx_transparency, true);
            this.m_chbx_transparency.Name = StringTable.CachedString1013();
            this.m_chbx_transparency.UseVisualStyleBackColor = true;
            // 
            // m_buy_link
            // 
            resources.ApplyResources(this.m_buy_link, StringTable.CachedString145());
            this.m_buy_link.Name = StringTable.CachedString145();
            this.m_buy_link.TabStop = true;
            this.m_buy_link.UseCompatibleTextRendering = true;
            this.m_buy_link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnBuyClick);
            // 
            // m_rb_noChunks
            // 
            resources.ApplyResources(this.m_rb_noChunks, StringTable.CachedString1801());
            this.m_rb_noChunks.Checked = true;
            this.m_rb_noChunks.Name = StringTable.CachedString1801();
            this.m_rb_noChunks.TabStop = true;
            this.m_rb_noChunks.UseVisualStyleBackColor = true;
            // 
            // m_noChunks_lbl
            // 
            resources.ApplyResources(this.m_noChunks_lbl, StringTable.CachedString1802());
            this.m_noChunks_lbl.Name = StringTable.CachedString1802();
            // 
            // m_chunksDesc_lbl
            // 
            resources.ApplyResources(this.m_chunksDesc_lbl, StringTable.CachedString1803());
            this.m_chunksDesc_lbl.Name = StringTable.CachedString1803();
            // 
            // m_rb_chunks
            // 
            resources.ApplyResources(this.m_rb_chunks, StringTable.CachedString1804());
            this.m_rb_chunks.Name = StringTable.CachedString1804();
            this.m_rb_chunks.UseVisualStyleBackColor = true;
            this.m_rb_chunks.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_transparency_lbl
            // 
            resources.ApplyResources(this.m_transparency_lbl, StringTable.CachedString1805());
            this.m_FlowLayout.SetFlowBreak(this.m_transparency_lbl, true);
            this.m_transparency_lbl.Name = StringTable.CachedString1805();
            // 
            // m_mbUntill_lbl
            // 
            resources.ApplyResources(this.m_mbUntill_lbl, StringTable.CachedString146());
            this.m_FlowLayout.SetFlowBreak(this.m_mbUntill_lbl, true);
            this.m_mbUntill_lbl.Name = StringTable.CachedString146();
            // 
            // m_chunks_lbl
            // 
            resources.ApplyResources(this.m_chunks_lbl, StringTable.CachedString1806());
            this.m_chunks_lbl.Name = StringTable.CachedString1806();
            // 
            // m_chbx_updateETag
            // 
            resources.ApplyResources(this.m_chbx_updateETag, StringTable.CachedString1807());
            this.m_FlowLayout.SetFlowBreak(this.m_chbx_updateETag, true);
            this.m_chbx_updateETag.Name = StringTable.CachedString1807();
            this.m_chbx_updateETag.UseVisualStyleBackColor = true;
            // 
            // m_chbx_parallelUpload
            // 
            resources.ApplyResources(this.m_chbx_parallelUpload, StringTable.CachedString1808());
            this.m_FlowLayout.SetFlowBreak(this.m_chbx_parallelUpload, true);
            this.m_chbx_parallelUpload.Name = StringTable.CachedString1808();
            this.m_chbx_parallelUpload.UseVisualStyleBackColor = true;
            // 
            // m_spl
            // 
            resources.ApplyResources(this.m_spl, StringTable.CachedString674());
            this.m_spl.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_spl.Name = StringTable.CachedString674();
            // 
            // m_spl.Panel1
            // 
            this.m_spl.Panel1.Controls.Add(this.m_rb_noChunks);
            this.m_spl.Panel1.Controls.Add(this.m_noChunks_lbl);
            this.m_spl.Panel1.Controls.Add(this.m_rb_chunks);
            this.m_spl.Panel1.Controls.Add(this.m_chunksDesc_lbl);
            // 
            // m_spl.Panel2
            // 
            this.m_spl.Panel2.Controls.Add(this.m_FlowLayout);
            this.m_spl.Panel2.Controls.Add(this.m_note);
            // 
            // m_FlowLayout
            // 
            this.m_FlowLayout.Controls.Add(this.m_sud_chunkSize_lbl);
            this.m_FlowLayout.Controls.Add(this.m_sud_chunkSize);
            this.m_FlowLayout.Controls.Add(this.m_sud_chuckSizeKb_lbl);
            this.m_FlowLayout.Controls.Add(this.m_mbUntill_lbl);
            this.m_FlowLayout.Controls.Add(this.m_chbx_transparency);
            this.m_FlowLayout.Controls.Add(this.m_transparency_lbl);
            this.m_FlowLayout.Controls.Add(this.m_chbx_parallelUpload);
            this.m_FlowLayout.Controls.Add(this.m_chbx_updateETag);
            this.m_FlowLayout.Controls.Add(this.m_chunks_lbl);
            resources.ApplyResources(this.m_FlowLayout, StringTable.CachedString134());
            this.m_FlowLayout.Name = StringTable.CachedString134();
            // 
            // m_note
            // 
            this.m_note.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_note, StringTable.CachedString124());
            this.m_note.Name = StringTable.CachedString124();
            this.m_note.TabStop = false;
            // 
            // MultipartUploadOptions
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_spl);
            this.Controls.Add(this.m_buy_link);
            this.Name = StringTable.CachedString1809();
            this.Controls.SetChildIndex(this.optionIcon, 0);
            this.Controls.SetChildIndex(this.headerLabel, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.m_buy_link, 0);
            this.Controls.SetChildIndex(this.m_spl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.optionIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sud_chunkSize)).EndInit();
            this.m_spl.Panel1.ResumeLayout(false);
            this.m_spl.Panel1.PerformLayout();
            this.m_spl.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_spl)).EndInit();
            this.m_spl.ResumeLayout(false);
            this.m_FlowLayout.ResumeLayout(false);
            this.m_FlowLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
