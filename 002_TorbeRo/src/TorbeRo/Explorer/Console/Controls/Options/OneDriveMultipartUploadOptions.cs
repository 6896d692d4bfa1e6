/*
 * Edits the chunk size in OneDriveOptions.Instance, in whole mebibytes from 1 to 60. PreInit
 * clamps the stored byte count into that range, and Apply stores the box value multiplied back to
 * bytes. A link label opens OptionsFactory.BuyPage, and any error from launching it is logged
 * instead of thrown.
 */
namespace TorbeRo.Explorer.Console.Controls.Options
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using TextData;
    using TorbeRo.AzureClient.Options;
    using TorbeRo.Explorer.Console.Options;
    using TorbeRo.Explorer.Console.Properties;
    using TorbeRo.Shared.Controls;
    using Microsoft.Win32;

    public class OneDriveMultipartUploadOptions : BaseOptions
    {
        public OneDriveMultipartUploadOptions()
        {
            this.InitializeComponent();
            // These run after InitializeComponent, so the title text set here replaces the text
            // the resources applied to titleLabel.
            this.noteControl.Visible = true;
            this.titleLabel.Text = Resources.strResumableOneDriveUploadOptions;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OneDriveMultipartUploadOptions));
            this.lblChunkSize = new Label();
            this.numChunkSize = new NumericUpDown();
            this.lblMb = new Label();
            this.lnkBuyPage = new LinkLabel();
            this.lblChunkSizeDescription = new Label();
            this.flowLayoutPanel = new FlowLayoutPanel();
            this.noteControl = new NoteControl();
            ((ISupportInitialize) this.optionIcon).BeginInit();
            ((ISupportInitialize) this.numChunkSize).BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.titleLabel, StringTable.CachedString121());
            resources.ApplyResources(this.headerLabel, StringTable.CachedString120());
            resources.ApplyResources(this.lblChunkSize, StringTable.CachedString142());
            this.lblChunkSize.Name = StringTable.CachedString142();
            resources.ApplyResources(this.numChunkSize, StringTable.CachedString143());
            this.numChunkSize.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numChunkSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numChunkSize.Name = StringTable.CachedString143();
            this.numChunkSize.Value = new decimal(new int[] { 10, 0, 0, 0 });
            resources.ApplyResources(this.lblMb, StringTable.CachedString144());
            this.lblMb.Name = StringTable.CachedString144();
            resources.ApplyResources(this.lnkBuyPage, StringTable.CachedString145());
            this.lnkBuyPage.Name = StringTable.CachedString145();
            this.lnkBuyPage.TabStop = true;
            this.lnkBuyPage.UseCompatibleTextRendering = true;
            this.lnkBuyPage.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkBuyPage_LinkClicked);
            resources.ApplyResources(this.lblChunkSizeDescription, StringTable.CachedString146());
            this.lblChunkSizeDescription.Name = StringTable.CachedString146();
            resources.ApplyResources(this.flowLayoutPanel, StringTable.CachedString134());
            this.flowLayoutPanel.Name = StringTable.CachedString134();
            resources.ApplyResources(this.noteControl, StringTable.CachedString124());
            this.noteControl.BackColor = Color.Transparent;
            this.noteControl.BoldLabelText = StringTable.CachedString147();
            this.noteControl.Name = StringTable.CachedString124();
            this.noteControl.TabStop = false;
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.lblChunkSize);
            base.Controls.Add(this.numChunkSize);
            base.Controls.Add(this.lnkBuyPage);
            base.Controls.Add(this.lblMb);
            base.Controls.Add(this.lblChunkSizeDescription);
            base.Controls.Add(this.noteControl);
            base.Name = StringTable.CachedString148();
            base.Controls.SetChildIndex(this.noteControl, 0);
            base.Controls.SetChildIndex(this.optionIcon, 0);
            base.Controls.SetChildIndex(this.headerLabel, 0);
            base.Controls.SetChildIndex(this.lblChunkSizeDescription, 0);
            base.Controls.SetChildIndex(this.titleLabel, 0);
            base.Controls.SetChildIndex(this.lblMb, 0);
            base.Controls.SetChildIndex(this.lnkBuyPage, 0);
            base.Controls.SetChildIndex(this.numChunkSize, 0);
            base.Controls.SetChildIndex(this.lblChunkSize, 0);
            ((ISupportInitialize) this.optionIcon).EndInit();
            ((ISupportInitialize) this.numChunkSize).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public override bool Apply()
        {
            // Example: the maximum of 60 is stored as 62914560 bytes.
            OneDriveOptions.Instance.ChunkSize = (long) this.numChunkSize.Value * 1024L * 1024L;
            return true;
        }

        private void lnkBuyPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // If the process cannot be started, the exception is caught and written to
                // ErrorLogger, so the click handler never throws.
                Process.Start(OptionsFactory.BuyPage);
            }
            catch (Exception exception)
            {
                ErrorLogger.WriteError(StringTable.CachedString141(), exception);
            }
        }

        public override void PreInit()
        {
            // Integer division drops any partial mebibyte. The clamp into 1–60 avoids the
            // exception NumericUpDown throws for a Value outside its range. Example: 104857600
            // bytes → 100 → 60.
            long num = OneDriveOptions.Instance.ChunkSize / 1024L / 1024L;
            num = Math.Max((long) this.numChunkSize.Minimum, num);
            num = Math.Min((long) this.numChunkSize.Maximum, num);
            this.numChunkSize.Value = (decimal) num;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override bool IsChanged =>
            true;

        public override bool IsInit =>
            true;

        private Label lblChunkSize;
        private NumericUpDown numChunkSize;
        private Label lblMb;
        private LinkLabel lnkBuyPage;
        private Label lblChunkSizeDescription;
        private FlowLayoutPanel flowLayoutPanel;
        private NoteControl noteControl;
        private IContainer components;
    }
}
