using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TorbeRo.Client.Command;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Wizard.Base;
using TorbeRo.S3Client.CloudFront;

namespace TorbeRo.Explorer.Console.Wizard.Distribution
{
    /// <summary>
    /// The wizard of a bucket's CloudFront distributions. A new one: its origin (a bucket of the
    /// account or a custom origin, and its CNAMEs), its private content (an origin access identity,
    /// trusted signers) and a review; Finish creates the web distribution once the user agrees.
    /// Editing: one of the bucket's web and streaming distributions is chosen (SelectedDistribution).
    /// </summary>
    public class DistributionWizard : WizardSheet
    {
        private readonly BucketItem2 m_bucket;
        private readonly Origin m_origin;
        private readonly PrivateContent m_privateContent;
        private readonly SelectDistribution m_select;

        public DistributionWizard(BucketItem2 bucket, bool edit)
        {
            m_bucket = bucket;
            if (edit)
            {
                Text = Resources.strEditDistributionWizardTitle;
                m_select = new SelectDistribution(bucket) { Title = Resources.strEditDistributionWizardTitle, Description = Resources.strEditDistributionWizardDescription };
                Steps.Add(m_select);
                return;
            }
            Text = Resources.strDistributionWizardTitle;
            m_origin = new Origin { Title = Resources.strDistributionWizardTitle, Description = Resources.strDistributionWizardDescription };
            m_origin.InitOriginBuckets(bucket.ParentItem, bucket);
            m_privateContent = new PrivateContent { Title = Resources.strDistributionWizardTitle, Description = Resources.strDistributionWizardText };
            m_privateContent.LoadDistributions(bucket.ParentItem, bucket);
            Steps.Add(m_origin);
            Steps.Add(m_privateContent);
            var review = new Review(() => m_origin.Summary, () => m_privateContent.SummaryText) { Title = Resources.strDistributionWizardReview, Description = Resources.strDistributionWizardFinishNext };
            review.Validating += CreateDistribution;
            Steps.Add(review);
        }

        /// <summary>
        /// The distribution chosen to edit (CloudFrontDistribution2 or StreamingDistribution).
        /// </summary>
        public object SelectedDistribution
        {
            get { return m_select.SelectedDistribution; }
        }

        private void CreateDistribution(CancelEventArgs e)
        {
            if (MessageBox.Show(this, Resources.strCreateDistributionConfirmation, OptionsFactory.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }
            var request = new DistributionUpdateRequest
            {
                Context = m_bucket.GetConnection(),
                TargetEndPoint = m_bucket.Path,
                Origin = m_origin.Bucket != null ? m_origin.Bucket.BucketName + ".s3.amazonaws.com" : m_origin.OriginDns,
                DistributionCname = m_origin.Cnames,
                DistributionEnabled = true,
                SignerName = m_privateContent.GetOriginId(),
                TrustedSigners = m_privateContent.GetSigners(),
                RequireSigning = m_privateContent.IsSignedByMe()
            };
            if (m_origin.Bucket == null)
            {
                request.CustomOrigin = new CustomOriginSettings();
                request.CustomOrigin.SetHttpPort(m_origin.Port == 0 ? 80 : m_origin.Port);
                request.CustomOrigin.SetHttpsPort(m_origin.SslPort == 0 ? 443 : m_origin.SslPort);
                request.CustomOrigin.SetProtocolPolicy(m_origin.PolicyProtocal);
            }
            var command = new CommandRequest(new List<StorageItem>(), CommandType.CreateDistribution, m_bucket, null, request);
            CommandDispatcher.GetInstance().Enqueue(OptionsFactory.Factory.GetCommandFactory(CommandType.CreateDistribution, null, m_bucket), command, false);
        }

        /// <summary>
        /// The last step: the summaries of the steps before it.
        /// </summary>
        private class Review : WizardStep
        {
            private readonly TextBox m_text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
            private readonly Func<string>[] m_summaries;

            public Review(params Func<string>[] summaries)
            {
                m_summaries = summaries;
                Controls.Add(m_text);
            }

            public override void Selected()
            {
                m_text.Text = string.Join(Environment.NewLine + Environment.NewLine, m_summaries.Select(s => s()).ToArray());
                base.Selected();
            }
        }
    }
}
