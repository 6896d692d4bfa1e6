using TorbeRo.Shared.Controls;
using System.ComponentModel;
using System.Windows.Forms;
using System;
using TorbeRo.Explorer.Console.Properties;
using TextData;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    /// <summary>
    /// A page with fixed values: it loads nothing, is always initialized and reports itself
    /// changed, so Apply is always called and always succeeds.
    /// </summary>
    public class WebUrlOptions : BaseOptions
    {
        private IContainer components;

        /// <summary>
        /// constructor
        /// </summary>
        public WebUrlOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This option page will have 'ready to go options'
        /// I.e. screen is always displayed with pre-selected meaningful values
        /// So, nothing is required to be loadeed on the fly
        /// </summary>
        public override void PreInit()
        {
        }

        /// <summary>
        /// This option page does not need ot be initialized, so IsInit will always be true
        /// </summary>
        public override bool IsInit
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This option page always reports itself as changed
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                // Always true, so closing the dialog never skips this page; Apply does nothing, so
                // that costs nothing.
                return true;
            }
        }

        /// <summary>
        /// Nothing to apply
        /// </summary>
        /// <returns></returns>
        public override bool Apply()
        { return true; }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WebUrlOptions));
            ((ISupportInitialize)(this.optionIcon)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.titleLabel, StringTable.CachedString121());
            resources.ApplyResources(this.headerLabel, StringTable.CachedString120());
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, StringTable.CachedString34());
            this.Name = StringTable.CachedString1815();
            ((ISupportInitialize)(this.optionIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
