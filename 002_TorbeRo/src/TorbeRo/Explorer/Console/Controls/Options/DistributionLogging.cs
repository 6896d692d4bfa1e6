using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// The access logging of a distribution: on or off, the bucket the logs go to (one of the
	/// account's buckets) and the prefix of their names.
	/// </summary>
	public class DistributionLogging : UserControl
	{
		private readonly CheckBox m_enabled = new CheckBox();
		private readonly ComboBox m_bucket = new ComboBox();
		private readonly TextBox m_prefix = new TextBox();
		private readonly LinkLabel m_signUp = new LinkLabel();
		private Bucket m_source;
		private EventHandler m_changed;

		public DistributionLogging()
		{
			m_enabled.SetBounds(0, 0, 300, 20);
			m_enabled.Text = Resources.strLogging;
			m_bucket.SetBounds(0, 24, 250, 21);
			m_prefix.SetBounds(0, 50, 250, 20);
			m_signUp.SetBounds(0, 76, 250, 20);
			m_enabled.CheckedChanged += OnChanged;
			m_bucket.TextChanged += OnChanged;
			m_prefix.TextChanged += OnChanged;
			Controls.AddRange(new Control[] { m_enabled, m_bucket, m_prefix, m_signUp });
		}

		private void OnChanged(object sender, EventArgs e)
		{
			m_bucket.Enabled = m_prefix.Enabled = m_enabled.Checked && m_enabled.Enabled;
			if (((Control)sender).Focused && m_changed != null)
				m_changed(this, e);
		}

		public void AddChangedHandler(EventHandler handler)
		{
			m_changed += handler;
		}

		public void AddSignUpHandler(EventHandler handler)
		{
			m_signUp.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e) { handler(sender, e); };
		}

		/// <summary>
		/// The bucket whose account's buckets are offered for the logs.
		/// </summary>
		public void SetBucket(Bucket bucket)
		{
			m_source = bucket;
		}

		/// <summary>
		/// The domain name of the distribution, shown on the sign-up link.
		/// </summary>
		public void SetSourceDomain(string domain)
		{
			m_signUp.Text = domain ?? string.Empty;
		}

		/// <summary>
		/// Offers the account's buckets.
		/// </summary>
		public void Init()
		{
			if (m_source == null || m_bucket.Items.Count > 0)
				return;
			Bucket root = m_source;
			while (root.ParentItem != null)
				root = root.ParentItem;
			foreach (StorageItem bucket in root.GetItems())
				m_bucket.Items.Add(bucket.Name);
		}

		/// <summary>
		/// Shows the distribution's logging (null: none).
		/// </summary>
		public void Apply(LoggingSettings settings)
		{
			m_enabled.Checked = settings != null && settings.IsEnabled();
			m_bucket.Text = settings == null ? string.Empty : DistributionDetails.BucketOf(settings.GetBucket());
			m_prefix.Text = settings == null ? string.Empty : settings.GetPrefix();
		}

		public bool IsLoggingEnabled()
		{
			return m_enabled.Checked;
		}

		/// <summary>
		/// The log bucket as the API names it ("name.s3.amazonaws.com").
		/// </summary>
		public string GetTargetBucket()
		{
			return m_bucket.Text.Trim() + ".s3.amazonaws.com";
		}

		public string GetTargetPrefix()
		{
			return m_prefix.Text;
		}

		public void EnableLogging()
		{
			m_enabled.Enabled = true;
			m_bucket.Enabled = m_prefix.Enabled = m_enabled.Checked;
		}

		public void DisableLogging()
		{
			m_enabled.Enabled = m_bucket.Enabled = m_prefix.Enabled = false;
		}

		/// <summary>
		/// False, with the message, when logging is on without a bucket.
		/// </summary>
		public bool CheckInput(out string message)
		{
			message = null;
			if (!m_enabled.Checked || m_bucket.Text.Trim().Length > 0)
				return true;
			message = Resources.strEmptyCloudFrontLogTo;
			return false;
		}
	}
}
