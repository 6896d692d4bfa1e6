using System;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Wizard.Distribution;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.CloudFront
{
    /// <summary>
    /// The CloudFront item of a pane's context menu, on the S3 bucket selected in the pane (else
    /// the one it shows): a new web distribution through the wizard, a new streaming distribution
    /// through its properties, the properties or the access log of one of the bucket's
    /// distributions (chosen in the edit wizard), and the bucket's access log.
    /// </summary>
    public class DistributionMenu : ToolStripMenuItem
    {
        private readonly PluginArea m_pane;

        public DistributionMenu(PluginArea pane, CommanderControl commander)
            : base(Resources.strAmazonCloudFront)
        {
            m_pane = pane;
            DropDownItems.Add(Resources.strCreateDistribultion, null, delegate { OpenWizard(false); });
            DropDownItems.Add(Resources.strCreateStreamingDistribultion, null, delegate { ShowProperties(new StreamingDistributionProperties(), null); });
            DropDownItems.Add(Resources.strEditDistribution, null, delegate
            {
                var distribution = OpenWizard(true);
                if (distribution != null)
                    ShowProperties(distribution is StreamingDistribution ? (BaseProperties)new StreamingDistributionProperties() : new DistributionProperties(), distribution.GetId());
            });
            DropDownItems.Add(Resources.strCloudFrontAccessLog, null, delegate
            {
                var distribution = OpenWizard(true);
                if (distribution != null)
                    commander.Tabs.AddAccessLogTab(distribution, null);
            });
            DropDownItems.Add(Resources.strBucketLog, null, delegate { commander.Tabs.AddAccessLogTab(new DistributionSource(Bucket.GetConnection(), Bucket.BucketName), null); });
            DropDownOpening += delegate
            {
                foreach (ToolStripItem item in DropDownItems)
                    item.Enabled = Bucket != null;
            };
        }

        /// <summary>
        /// The bucket selected in the pane, else the bucket it shows; null when neither is one.
        /// </summary>
        public BucketItem2 Bucket
        {
            get
            {
                var selected = m_pane.GetSelectedItems();
                return (selected.Count == 1 ? selected[0] : m_pane.CurrentFolder) as BucketItem2;
            }
        }

        /// <summary>
        /// Runs the wizard on the bucket; the distribution chosen to edit.
        /// </summary>
        private Distribution2 OpenWizard(bool edit)
        {
            DistributionWizard wizard;
            try
            {
                wizard = new DistributionWizard(Bucket, edit);
            }
            catch (Exception ex)
            {
                ErrorForm.ShowError(m_pane, Resources.strFailedToInitializeDistributionWizard, ex);
                return null;
            }
            using (wizard)
                return wizard.ShowDialog(m_pane.FindForm()) == DialogResult.OK && edit ? (Distribution2)wizard.SelectedDistribution : null;
        }

        private void ShowProperties(BaseProperties dialog, string id)
        {
            using (dialog)
            {
                dialog.LoadItem(Bucket);
                ((IRemoteNode)dialog).SetName(id);
                ((IRemoteNode)dialog).SetPath(Bucket.BucketName);
                dialog.ShowDialog(m_pane.FindForm());
            }
        }
    }
}
