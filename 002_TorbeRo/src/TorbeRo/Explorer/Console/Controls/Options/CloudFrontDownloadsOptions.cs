using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.S3Client.CloudFront;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// The CloudFront download (web) distributions of a bucket: lists them, and opens the properties
	/// of one, or of a new one.
	/// </summary>
	public class CloudFrontDownloadsOptions : BaseOptions
	{
		private static readonly XNamespace Ns = CloudFrontClient.Xmlns;
		private readonly ListView m_list = new ListView { Name = "distributions", View = View.Details, FullRowSelect = true, MultiSelect = false };
		private readonly Button m_open = new Button { Name = "openDistribution", Text = Resources.strEditDistribution };
		private readonly Button m_create = new Button { Name = "newDistribution", Text = Resources.strCreateDistribultion };
		private BucketItem2 m_bucket;

		public CloudFrontDownloadsOptions()
		{
			m_list.SetBounds(8, 56, 420, 150);
			m_open.SetBounds(8, 212, 140, 23);
			m_create.SetBounds(154, 212, 140, 23);
			m_list.Columns.Add(Resources.strDistributionId, 130);
			m_list.Columns.Add(Resources.strDomainName, 180);
			m_list.Columns.Add(Resources.strDistributionStatus, 100);
			m_open.Click += delegate { if (m_list.SelectedItems.Count > 0) Open(m_list.SelectedItems[0].Text); };
			m_list.DoubleClick += delegate { if (m_list.SelectedItems.Count > 0) Open(m_list.SelectedItems[0].Text); };
			m_create.Click += delegate { Open(null); };
			m_open.Enabled = m_create.Enabled = false;
			Controls.AddRange(new Control[] { m_list, m_open, m_create });
		}

		/// <summary>
		/// The bucket; any other item has no distributions to list.
		/// </summary>
		public void LoadLegacySettings(StorageItem item)
		{
			m_bucket = item as BucketItem2;
		}

		/// <summary>
		/// The account's distributions whose origin is the bucket: id, domain name and status.
		/// </summary>
		public override void WorkerDoWork(object sender, DoWorkEventArgs e)
		{
			if (m_bucket == null)
				return;
			string etag;
			XDocument list = new CloudFrontClient(m_bucket.GetStorage()).Send("GET", "distribution", null, null, out etag);
			var distributions = new DistributionFactory(m_bucket.GetConnection());
			e.Result = list.Descendants(Ns + "DistributionSummary")
				.Select(d => distributions.GetDistribution((string)d.Element(Ns + "Id")))
				.Where(d => d.GetBucketName() == m_bucket.BucketName)
				.Select(d => new ListViewItem(new[] { d.GetId(), d.GetDomainName(), d.GetStatus() }))
				.ToArray();
			e.Cancel = ((BackgroundWorker)sender).CancellationPending;
		}

		public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled)
				return;
			if (e.Error != null)
				ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, e.Error);
			else if (e.Result != null)
			{
				m_list.Items.Clear();
				m_list.Items.AddRange((ListViewItem[])e.Result);
				m_open.Enabled = m_create.Enabled = true;
			}
			base.WorkerCompleted(sender, e);
		}

		/// <summary>
		/// The properties of the distribution of that id (null: a new one), then the list again.
		/// </summary>
		private void Open(string id)
		{
			using (var properties = new DistributionProperties())
			{
				properties.LoadItem(m_bucket);
				properties.SetName(id);
				properties.ShowDialog(this);
			}
			var worker = new BackgroundWorker();
			worker.DoWork += WorkerDoWork;
			worker.RunWorkerCompleted += WorkerCompleted;
			worker.RunWorkerAsync();
		}

		/// <summary>
		/// The distributions' own properties dialogs save their changes; the list has none.
		/// </summary>
		public override bool Apply()
		{
			return true;
		}
	}
}
