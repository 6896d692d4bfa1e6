using System;
using System.Collections.Generic;
using System.IO;

namespace TorbeRo.Client.Options.UploadRules
{
	/// <summary>
	/// Which buckets a rule takes: any (None, All and BucketMask, which sets no mask), only the
	/// listed ones, or all but the listed ones.
	/// </summary>
	public enum BucketSelection
	{
		None,
		All,
		BucketMask,
		IncludeSelectedBuckets,
		ExcludeSelectedBuckets
	}

	[Serializable]
	public class BucketFilter
	{
		private List<string> m_buckets = new List<string>();

		public BucketSelection FilterType { get; set; }

		public List<string> Buckets
		{
			get { return m_buckets; }
			set { m_buckets = value ?? new List<string>(); }
		}

		public bool Matches(string bucket)
		{
			bool listed = Buckets.Exists(b => string.Equals(b, bucket, StringComparison.InvariantCultureIgnoreCase));
			switch (FilterType)
			{
				case BucketSelection.IncludeSelectedBuckets:
					return listed;
				case BucketSelection.ExcludeSelectedBuckets:
					return !listed;
				default:
					return true;
			}
		}
	}

	/// <summary>
	/// Which files a rule takes, by extension: all, only the listed types, or all but them.
	/// </summary>
	public enum FileSelection
	{
		All,
		IncludeTypes,
		ExcludeTypes
	}

	[Serializable]
	public class FileFilter
	{
		private List<string> m_extensions = new List<string>();

		public FileSelection FilterType { get; set; }

		/// <summary>
		/// Extensions without the dot ("txt", "log").
		/// </summary>
		public List<string> Extensions
		{
			get { return m_extensions; }
			set { m_extensions = value ?? new List<string>(); }
		}

		public bool Matches(string fileName)
		{
			string extension = Path.GetExtension(fileName).TrimStart('.');
			bool listed = Extensions.Exists(e => string.Equals(e.TrimStart('.'), extension, StringComparison.InvariantCultureIgnoreCase));
			switch (FilterType)
			{
				case FileSelection.IncludeTypes:
					return listed;
				case FileSelection.ExcludeTypes:
					return !listed;
				default:
					return true;
			}
		}
	}
}
