using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Amazon.S3.Model;
using TorbeRo.Base.Data;
using TorbeRo.Client.Security;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// Server access logging of a bucket: on or off, the bucket the logs go to (one of the account's
	/// buckets) and the prefix of their names.
	/// </summary>
	public class LoggingOptions : BaseOptions
	{
		private const string LogDelivery = "http://acs.amazonaws.com/groups/s3/LogDelivery";

		private readonly CheckBox m_enabled = new CheckBox { Name = "loggingEnabled", Text = Resources.strLogging };
		private readonly ComboBox m_bucket = new ComboBox { Name = "logBucket" };
		private readonly TextBox m_prefix = new TextBox { Name = "logPrefix" };
		private BucketItem2 m_target;
		private Bucket m_source;

		public LoggingOptions()
		{
			m_enabled.SetBounds(8, 56, 300, 20);
			m_bucket.SetBounds(8, 80, 250, 21);
			m_prefix.SetBounds(8, 106, 250, 20);
			m_enabled.Enabled = m_bucket.Enabled = m_prefix.Enabled = false;
			m_enabled.CheckedChanged += OnChanged;
			m_bucket.TextChanged += OnChanged;
			m_prefix.TextChanged += OnChanged;
			Controls.AddRange(new Control[] { m_enabled, m_bucket, m_prefix });
		}

		/// <summary>
		/// The folder whose account's buckets are offered for the logs.
		/// </summary>
		public void SetLogSource(Bucket bucket)
		{
			m_source = bucket;
		}

		/// <summary>
		/// The bucket whose access is logged; any other item leaves nothing to read or save.
		/// </summary>
		public void SetLogTarget(StorageItem item)
		{
			m_target = item as BucketItem2;
		}

		private void OnChanged(object sender, EventArgs e)
		{
			m_bucket.Enabled = m_prefix.Enabled = m_enabled.Checked && m_enabled.Enabled;
			if (IsInit)
				MarkChanged(true);
		}

		/// <summary>
		/// The bucket's logging and the account's buckets.
		/// </summary>
		public override void WorkerDoWork(object sender, DoWorkEventArgs e)
		{
			if (m_target == null)
				return;
			Bucket root = m_source ?? m_target;
			while (root.ParentItem != null)
				root = root.ParentItem;
			var buckets = root.GetItems().ConvertAll(b => b.Name);
			S3BucketLoggingConfig logging = m_target.GetConnection().Client.GetBucketLogging(new GetBucketLoggingRequest { BucketName = m_target.BucketName }).BucketLoggingConfig;
			e.Result = new object[] { buckets, logging };
			e.Cancel = ((BackgroundWorker)sender).CancellationPending;
		}

		public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled)
				return;
			if (e.Error != null)
				ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, e.Error);
			var result = e.Error == null ? e.Result as object[] : null;
			if (result != null)
			{
				var logging = (S3BucketLoggingConfig)result[1];
				m_bucket.Items.AddRange(((List<string>)result[0]).ToArray());
				m_enabled.Enabled = true;
				m_enabled.Checked = !string.IsNullOrEmpty(logging.TargetBucketName);
				m_bucket.Text = logging.TargetBucketName ?? string.Empty;
				m_prefix.Text = logging.TargetPrefix ?? string.Empty;
			}
			base.WorkerCompleted(sender, e);
		}

		/// <summary>
		/// Logging on needs a bucket to log to.
		/// </summary>
		public override bool TryGetMessage(out string message)
		{
			message = m_enabled.Checked && m_bucket.Text.Trim().Length == 0 ? Resources.strEmptyLogTo : null;
			return message == null;
		}

		/// <summary>
		/// Logs to the chosen bucket, once S3's log delivery may write to it; or stops logging.
		/// </summary>
		public override bool Apply()
		{
			try
			{
				var config = new S3BucketLoggingConfig();
				if (m_enabled.Checked)
				{
					config.TargetBucketName = m_bucket.Text.Trim();
					config.TargetPrefix = m_prefix.Text;
					var acl = new S3AccessList(m_target.GetConnection(), config.TargetBucketName, null);
					CloudClientACE delivery = acl.Find("LogDelivery") ?? acl.AddPrincipal(new ACLPrincipal(LogDelivery, "LogDelivery", true, PrincipalType.ServerLog), false, false, false, false, false);
					if (!(delivery.Write && delivery.ReadACP))
					{
						delivery.Write = delivery.ReadACP = true;
						acl.Save();
					}
				}
				m_target.GetConnection().Client.PutBucketLogging(new PutBucketLoggingRequest { BucketName = m_target.BucketName, LoggingConfig = config });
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
