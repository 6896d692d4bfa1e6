/*
 * An OpenStack edit form that only reapplies its own localized resources to the API key label and
 * to the form. All behaviour comes from OpenStackEditForm.
 */
using System.ComponentModel;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    public class CloudWattEditForm : OpenStackEditForm
    {
        private IContainer components;

        public CloudWattEditForm()
        {
            InitializeComponent();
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
            var resources = new ComponentResourceManager(typeof(CloudWattEditForm));
            this.SuspendLayout();
            // 
            // lblApiKey
            // 
            resources.ApplyResources(this.lblApiKey, "lblApiKey");
            // 
            // CloudWattEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "CloudWattEditForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
