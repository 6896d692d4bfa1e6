/*
 * Reuses the Glacier edit form for LeoNovus accounts. It swaps the cloud type, descriptions and
 * settings type, and hides the GovCloud box and the details panel. Because CreateSettings always
 * returns LeoNovusSettings, the hidden GovCloud box no longer affects the result.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// Allows to pickup LeoNovus settings
    /// </summary>
    public class LeoNovusEditForm : GlacierEditForm
    {
        private IContainer components;

        public LeoNovusEditForm()
        {
            InitializeComponent();
        }

        protected override CloudType GetCloudType()
        {
            return CloudType.LeoNovus;
        }

        protected override string GetEditDescription()
        {
            return Resources.strEditLeoNovusDescription;
        }

        protected override string GetAddDescription()
        {
            return Resources.strAddNewLeoNovusDescription;
        }

        protected override GlacierSettings CreateSettings()
        {
            return new LeoNovusSettings();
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
        /// Runs after the base constructor has built and localized the controls, so it only adjusts
        /// them. The hidden details panel sits at y 345, below the 341-pixel client height.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // detailsPanel
            // 
            this.detailsPanel.Location = new System.Drawing.Point(12, 345);
            this.detailsPanel.Visible = false;
            // 
            // useGovCloudCheckBox
            // 
            this.useGovCloudCheckBox.Visible = false;
            // 
            // bottomLine
            // 
            this.bottomLine.Location = new System.Drawing.Point(12, 301);
            // 
            // LeoNovusEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(349, 341);
            this.Name = "LeoNovusEditForm";
            this.Text = "LeoNovusEditForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
