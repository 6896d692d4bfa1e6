using System;
using System.ComponentModel;
using System.Windows.Forms;
using Amazon.S3;
using Amazon.S3.Model;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// Whether S3 serves a bucket as a website, with its index and error documents.
	/// </summary>
	public class WebSiteOptions : BaseOptions
	{
		private readonly CheckBox m_enabled = new CheckBox { Name = "websiteEnabled", Text = Resources.strAwsWebsite, Enabled = false };
		private readonly TextBox m_index = new TextBox { Name = "indexDocument" };
		private readonly TextBox m_error = new TextBox { Name = "errorDocument" };
		private BucketItem2 m_bucket;

		public WebSiteOptions()
		{
			m_enabled.SetBounds(8, 56, 300, 20);
			m_index.SetBounds(8, 80, 250, 20);
			m_error.SetBounds(8, 106, 250, 20);
			m_index.Enabled = m_error.Enabled = false;
			m_enabled.CheckedChanged += OnChanged;
			m_index.TextChanged += OnChanged;
			m_error.TextChanged += OnChanged;
			Controls.AddRange(new Control[] { m_enabled, m_index, m_error });
		}

		/// <summary>
		/// The bucket; any other item leaves nothing to read or save.
		/// </summary>
		public void LoadLegacySettings(StorageItem item)
		{
			m_bucket = item as BucketItem2;
		}

		private void OnChanged(object sender, EventArgs e)
		{
			m_index.Enabled = m_error.Enabled = m_enabled.Checked && m_enabled.Enabled;
			if (IsInit)
				MarkChanged(true);
		}

		/// <summary>
		/// The bucket's website configuration; null when it is no website.
		/// </summary>
		public override void WorkerDoWork(object sender, DoWorkEventArgs e)
		{
			if (m_bucket == null)
				return;
			try
			{
				e.Result = m_bucket.GetConnection().Client.GetBucketWebsite(m_bucket.BucketName).WebsiteConfiguration;
			}
			catch (AmazonS3Exception ex) when (ex.ErrorCode == "NoSuchWebsiteConfiguration")
			{
				e.Result = new WebsiteConfiguration();
			}
			e.Cancel = ((BackgroundWorker)sender).CancellationPending;
		}

		public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled)
				return;
			if (e.Error != null)
				ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, e.Error);
			var website = e.Error == null ? e.Result as WebsiteConfiguration : null;
			if (website != null)
			{
				m_enabled.Enabled = true;
				m_enabled.Checked = website.IndexDocumentSuffix != null;
				m_index.Text = website.IndexDocumentSuffix ?? string.Empty;
				m_error.Text = website.ErrorDocument ?? string.Empty;
			}
			base.WorkerCompleted(sender, e);
		}

		/// <summary>
		/// A website needs an index document, a name without '/'.
		/// </summary>
		public override bool TryGetMessage(out string message)
		{
			string index = m_index.Text.Trim();
			message = m_enabled.Checked && (index.Length == 0 || index.Contains("/")) ? Resources.strInvalidIndexDocument : null;
			return message == null;
		}

		public override bool Apply()
		{
			try
			{
				AmazonS3Client client = m_bucket.GetConnection().Client;
				if (m_enabled.Checked)
				{
					var website = new WebsiteConfiguration { IndexDocumentSuffix = m_index.Text.Trim() };
					if (m_error.Text.Trim().Length > 0)
						website.ErrorDocument = m_error.Text.Trim();
					client.PutBucketWebsite(m_bucket.BucketName, website);
				}
				else
					client.DeleteBucketWebsite(m_bucket.BucketName);
				MarkChanged(false);
				return true;
			}
			catch (Exception ex)
			{
				ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, ex);
				return false;
			}
		}
	}
}
