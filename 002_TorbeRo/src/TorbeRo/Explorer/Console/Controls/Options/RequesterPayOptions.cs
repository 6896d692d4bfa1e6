using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// Whether whoever downloads from a bucket pays for it, or its owner.
	/// </summary>
	public class RequesterPayOptions : BaseOptions
	{
		private readonly CheckBox m_requesterPays = new CheckBox { Name = "requesterPays", Text = Resources.strRequesterPays, Enabled = false };
		private BucketItem2 m_bucket;

		public RequesterPayOptions()
		{
			m_requesterPays.SetBounds(8, 56, 300, 20);
			m_requesterPays.CheckedChanged += delegate { if (IsInit) MarkChanged(true); };
			Controls.Add(m_requesterPays);
		}

		/// <summary>
		/// The bucket; any other item leaves nothing to read or save.
		/// </summary>
		public void LoadLegacySettings(StorageItem item)
		{
			m_bucket = item as BucketItem2;
		}

		public override void WorkerDoWork(object sender, DoWorkEventArgs e)
		{
			if (m_bucket != null)
				e.Result = m_bucket.GeneralUserOptions().IsS3RequesterPaysEnabled(m_bucket.BucketName);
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
				m_requesterPays.Checked = (bool)e.Result;
				m_requesterPays.Enabled = true;
			}
			base.WorkerCompleted(sender, e);
		}

		public override bool Apply()
		{
			try
			{
				m_bucket.GeneralUserOptions().SetS3RequesterPays(m_bucket.BucketName, m_requesterPays.Checked);
				MarkChanged(false);
				return true;
			}
			catch (Exception ex)
			{
				ErrorForm.ShowError(this, Resources.strUnableToSaveRequesterPay, ex);
				return false;
			}
		}
	}
}
