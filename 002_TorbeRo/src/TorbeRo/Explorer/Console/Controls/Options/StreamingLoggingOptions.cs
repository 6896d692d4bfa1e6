/*
 * A logging options page built on CloudFrontLoggingOptions that applies its own resources to the
 * inherited note and sign-up link and uses the base GetDistribution as its selected distribution.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.S3Client.CloudFront;
using TorbeRo.Shared.Controls;
using TorbeRo.Explorer.Console.Properties;
using TextData;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class StreamingLoggingOptions : CloudFrontLoggingOptions
    {
        private IContainer components;

        public StreamingLoggingOptions()
        {
            InitializeComponent();
            // The inherited logging control is initialised only after this page's resources have
            // been applied.
            loggingControl.Init();
        }

        protected override Distribution2 GetSelectedDistribution()
        {
            return base.GetDistribution();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StreamingLoggingOptions));
            ((ISupportInitialize)(this.optionIcon)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.noteControl, StringTable.CachedString1810());
            resources.ApplyResources(this.signUpLink, StringTable.CachedString1811());
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Name = StringTable.CachedString1814();
            ((ISupportInitialize)(this.optionIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
