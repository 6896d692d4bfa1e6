/*
 * The Glacier edit form tied to the Chinese Glacier cloud type. It overrides the cloud type, the
 * two description texts and the settings factory, and reapplies its own layout resources to
 * inherited controls.
 */
using System.ComponentModel;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    public class GlacierChineseEditForm : GlacierEditForm
    {
        private IContainer components;

        public GlacierChineseEditForm()
        {
            InitializeComponent();
        }

        protected override CloudType GetCloudType()
        {
            return CloudType.GlacierChinese;
        }

        protected override string GetEditDescription()
        {
            return Resources.strEditGlacierChinaDescription;
        }

        protected override string GetAddDescription()
        {
            return Resources.strAddNewGlacierChinaDescription;
        }

        /// <summary>
        /// Returns the Chinese settings type whatever the GovCloud box shows, so this form never
        /// yields a GovCloud account.
        /// </summary>
        protected override GlacierSettings CreateSettings()
        {
            return new AmazonGlacierChineseSettings();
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
            var resources = new ComponentResourceManager(typeof(GlacierChineseEditForm));
            this.SuspendLayout();
            // 
            // detailsPanel
            // 
            resources.ApplyResources(this.detailsPanel, "panel2");
            // 
            // useGovCloudCheckBox
            // 
            resources.ApplyResources(this.useGovCloudCheckBox, "CheckBox_GovCloud");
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
            // GlacierChineseEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GlacierChineseEditForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
