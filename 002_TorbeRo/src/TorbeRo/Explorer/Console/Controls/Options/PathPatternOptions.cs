using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.CloudFront;
using TorbeRo.S3Client.CloudFront;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    /// <summary>
    /// The path patterns of a web distribution, each the cache behavior of the requests whose path
    /// matches it: added and edited through PathPatternDialog among the distribution's origins. OK
    /// sends them with the distribution's other settings (GetCacheBehaviors).
    /// </summary>
    public class PathPatternOptions : BaseOptions, IDistributionAware
    {
        private readonly ListBox m_patterns = new ListBox { Location = new Point(8, 56), Size = new Size(330, 160) };
        private readonly Button m_add = new Button { Location = new Point(346, 56), Size = new Size(75, 23), Text = "Add..." };
        private readonly Button m_edit = new Button { Location = new Point(346, 85), Size = new Size(75, 23), Text = "Edit..." };
        private readonly List<PathCacheBehavior> m_behaviors = new List<PathCacheBehavior>();
        private DataTable m_origins;
        private IRemoteNode m_node;
        private Bucket m_bucket;

        public PathPatternOptions()
        {
            OptionTitle = "Path patterns";
            m_add.Enabled = m_edit.Enabled = false;
            m_add.Click += delegate { Edit(-1); };
            m_edit.Click += delegate { if (m_patterns.SelectedIndex >= 0) Edit(m_patterns.SelectedIndex); };
            Controls.AddRange(new Control[] { m_patterns, m_add, m_edit });
        }

        public void SetBucket(Bucket bucket)
        {
            m_bucket = bucket;
        }

        public void SetDistribution(IDistributionAware2 distribution)
        {
            m_node = (IRemoteNode)distribution;
        }

        /// <summary>
        /// The path patterns as they stand now (the page reads them again when the dialog reloads).
        /// </summary>
        public List<PathCacheBehavior> GetCacheBehaviors()
        {
            return new List<PathCacheBehavior>(m_behaviors);
        }

        public override bool IsBusy()
        {
            return true;
        }

        public override bool Apply()
        {
            return true;
        }

        public override void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = m_node.Root();
            e.Cancel = ((BackgroundWorker)sender).CancellationPending;
        }

        /// <summary>
        /// Lists the distribution's path patterns and takes its origins for the dialog.
        /// </summary>
        public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
                return;
            var distribution = e.Error == null ? e.Result as CloudFrontDistribution2 : null;
            m_behaviors.Clear();
            m_origins = new DataTable();
            m_origins.Columns.Add("OriginName", typeof(string));
            m_origins.Columns.Add("Origin", typeof(DistributionOrigin));
            if (distribution != null)
            {
                m_behaviors.AddRange(distribution.GetConfig().GetCacheBehaviors());
                foreach (DistributionOrigin origin in distribution.GetConfig().GetOrigins())
                    m_origins.Rows.Add(origin.GetDomainName(), origin);
            }
            ShowPatterns();
            m_add.Enabled = m_edit.Enabled = distribution != null;
            SetInit(true);
        }

        private void ShowPatterns()
        {
            m_patterns.Items.Clear();
            foreach (PathCacheBehavior behavior in m_behaviors)
                m_patterns.Items.Add(behavior.GetPathPattern());
        }

        /// <summary>
        /// Opens the dialog on the path pattern at index (a new one when below 0); OK keeps it.
        /// </summary>
        private void Edit(int index)
        {
            using (var dialog = new PathPatternDialog())
            {
                dialog.RootFolder = m_bucket;
                dialog.OriginsTable = m_origins;
                if (index >= 0)
                    dialog.CacheBehavior = m_behaviors[index];
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                if (index >= 0)
                    m_behaviors[index] = dialog.CacheBehavior;
                else
                    m_behaviors.Add(dialog.CacheBehavior);
            }
            ShowPatterns();
            MarkChanged(true);
            m_node.RefreshDistributionOptions(this);
        }
    }
}
