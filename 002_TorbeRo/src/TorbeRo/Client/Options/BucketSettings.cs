using System;
using System.Collections.Generic;
using TorbeRo.Client.Security;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// What the ACL tool last applied to a bucket, and when.
	/// </summary>
	[Serializable]
	public class BucketSettings
	{
		public string BucketName { get; set; }

		public FakeCloudClientACL ACL { get; set; }

		public DateTime LastAclSetDate { get; set; }
	}

	[Serializable]
	public class BucketSettingsCollection : List<BucketSettings>
	{
		/// <summary>
		/// The settings of the named bucket, or null.
		/// </summary>
		public BucketSettings this[string bucketName]
		{
			get { return Find(s => s.BucketName == bucketName); }
		}
	}
}
