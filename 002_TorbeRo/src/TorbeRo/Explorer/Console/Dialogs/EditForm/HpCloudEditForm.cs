/*
 * An OpenStack edit form that only reapplies its own localized resources to the API key label and
 * to the form.
 */
using System.ComponentModel;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    public class HpCloudEditForm : OpenStackEditForm
    {
        private IContainer components;

        public HpCloudEditForm()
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
            var resources = new ComponentResourceManager(typeof(HpCloudEditForm));
            this.SuspendLayout();
            // 
            // lblApiKey
            // 
            resources.ApplyResources(this.lblApiKey, "lblApiKey");
            // 
            // HpCloudEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "HpCloudEditForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
