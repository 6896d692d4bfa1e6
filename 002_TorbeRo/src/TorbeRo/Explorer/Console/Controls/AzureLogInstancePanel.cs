using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static TorbeRo.Explorer.Console.Options.OptionsFactory;

namespace TorbeRo.Explorer.Console.Controls
{
    /// <summary>
    /// This instance panel lists only Azure accounts. Its link label shows a title followed by a
    /// clickable region.
    /// </summary>
    public class AzureLogInstancePanel : InstancePanel
    {
        /// <summary>
        /// Title shown in front of the link part of the label.
        /// </summary>
        private string m_regionNameBox;

        /// <summary>
        /// Raised when the user clicks the link part of the label.
        /// </summary>
        private EventHandler m_regionLinkClick;

        private IContainer components;

        public void AddLinkClicked(EventHandler handler)
        {
            m_regionLinkClick += handler;
        }

        public void RemoveLinkClicked(EventHandler handler)
        {
            m_regionLinkClick -= handler;
        }

        public AzureLogInstancePanel()
        {
            InitializeComponent();
            // Clears the designer text and image until SetLinkText is called.
            Clear();
        }

        /// <summary>
        /// Indicates whether the instance list is disabled.
        /// </summary>
        public bool IsListDisabled()
        {
            return !cmbInstance.Enabled;
        }

        /// <summary>
        /// Clear the current content.
        /// </summary>
        private void Clear()
        {
            lblRegionLink.Text = string.Empty;
            lblRegionLink.Image = null;
        }

        protected override void RefreshData()
        {
            cmbInstance.Items.Clear();
            foreach (var instance in Factory.Instances)
            {
                // Accounts without settings are skipped.
                if (instance.GetSettings() != null && instance.GetSettings().CloudType == TorbeRo.Base.CloudType.Azure)
                {
                    // The image index is looked up by the cloud type name and is -1 if the list
                    // has no such key.
                    cmbInstance.AddItem(instance, CloudImageCatalog.GetSmallImageList().Images.IndexOfKey(instance.GetSettings().CloudType.ToString()));
                }
            }
        }

        protected override void lblRegionLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (m_regionLinkClick != null)
            {
                m_regionLinkClick(this, EventArgs.Empty);
            }
        }

        protected override void chkLogsOwnSettings_CheckedChanged(object sender, bool check)
        {
        }

        protected override void FillSelectedItem()
        {
            cmbInstance.SelectedItem = m_selectedSettings;
        }

        protected override int GetSelectedCountIndex()
        {
            // This counts every instance in Factory.Instances, not only the Azure ones in
            // cmbInstance.
            return Factory.Instances.Count - 1;
        }

        protected override bool SelectedInstanceAvailable()
        {
            // Always false for this panel.
            return false;
        }

        protected override void SetSelectedInstance(bool isLogsOwnSettings)
        {
            // Index 0 is selected when nothing is and the list has at least one Azure instance.
            if (cmbInstance.SelectedItem == null && cmbInstance.Items.Count > 0)
                cmbInstance.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the title followed by the link text and image.
        /// </summary>
        public void SetLinkText(string p_title, string p_region, Image p_image)
        {
            // A null or empty title keeps the previous one. Before any title is set, the text
            // starts with just the separator.
            if (!string.IsNullOrEmpty(p_title))
                m_regionNameBox = p_title;

            lblRegionLink.Text = m_regionNameBox + TextData.StringTable.CachedString111() + p_region;
            lblRegionLink.Visible = true;

            // The link covers only the region at the end of the text. For example, a 20-character
            // text with region "west" gives LinkArea(16, 4). A null region gives an empty link at
            // the end.
            int l_replaceLen = (p_region ?? string.Empty).Length;
            lblRegionLink.LinkArea = new LinkArea(lblRegionLink.Text.Length - l_replaceLen, l_replaceLen);
            
            lblRegionLink.Image = p_image;
        }

        /// <summary>
        /// Disables or enables the instance list.
        /// </summary>
        public void SetListEnabled(bool p_freeze)
        {
            // Passing true disables the list.
            cmbInstance.Enabled = !p_freeze;
        }

        /// <summary>
        /// Clear resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblRegionLink.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.lblRegionLink.Image = global::TorbeRo.Explorer.Console.Properties.Resources.process4;
            this.lblRegionLink.Size = new System.Drawing.Size(1280, 19);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = TextData.StringTable.CachedString18();
            this.Size = new System.Drawing.Size(944, 29);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
