using System;
using System.Xml.Serialization;
using Amazon.S3.Model;
using TorbeRo.Client.Options.UploadRules;

namespace TorbeRo.Explorer.Console.UploadRules
{
	/// <summary>
	/// One upload rule, kept in the upload rules file: what it does to an upload of its account,
	/// for the files and buckets its filters take.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(CompressionRules)), XmlInclude(typeof(EncryptionRules)), XmlInclude(typeof(HttpHeaderRules))]
	public abstract class BaseRules
	{
		private FileFilter m_fileFilter = new FileFilter();
		private BucketFilter m_bucketFilter = new BucketFilter();

		/// <summary>
		/// The ID of the account (Settings.ID) whose uploads the rule changes.
		/// </summary>
		public string AccountID { get; set; }

		public bool Enabled { get; set; }

		public FileFilter FileFilter
		{
			get { return m_fileFilter; }
			set { m_fileFilter = value ?? new FileFilter(); }
		}

		public BucketFilter BucketFilter
		{
			get { return m_bucketFilter; }
			set { m_bucketFilter = value ?? new BucketFilter(); }
		}

		protected BaseRules()
		{
			Enabled = true;
		}

		/// <summary>
		/// True when the rule is on and takes this file uploaded into this bucket.
		/// </summary>
		public bool Matches(string bucket, string fileName)
		{
			return Enabled && FileFilter.Matches(fileName) && BucketFilter.Matches(bucket);
		}

		/// <summary>
		/// Changes the upload as the rule says.
		/// </summary>
		public abstract void Apply(PutObjectRequest request);
	}
}
