using System;
using System.Collections.Generic;
using TorbeRo.S3Client.S3;

namespace TorbeRo.S3Client.Data
{
	/// <summary>
	/// A bucket's lifecycle rules.
	/// </summary>
	public class LifecycleConfiguration
	{
		public List<LifecycleRule> Rules { get; set; }
	}

	/// <summary>
	/// What happens to the objects whose keys start with Prefix, and to their older versions.
	/// </summary>
	public class LifecycleRule
	{
		public string Prefix { get; set; }

		public bool Enabled { get; set; }

		public List<LifecycleTransition> Transition { get; set; }

		public LifecycleExpiration Expiration { get; set; }

		public List<LifecycleNoncurrentVersionTransition> NoncurrentVersionTransition { get; set; }

		public LifecycleNoncurrentVersionExpiration NoncurrentVersionExpiration { get; set; }
	}

	/// <summary>
	/// When an action happens: a number of days after an object is created, or on a date.
	/// </summary>
	public class LifecycleBehaviorBase
	{
		public int? Days { get; set; }

		public DateTime? Date { get; set; }
	}

	/// <summary>
	/// Moves objects to another storage class.
	/// </summary>
	public class LifecycleTransition : LifecycleBehaviorBase
	{
		public LifecycleTransition(int? days, DateTime? date, StorageClass storageClass)
		{
			Days = days;
			Date = date;
			StorageClass = storageClass;
		}

		public StorageClass StorageClass { get; set; }
	}

	/// <summary>
	/// Deletes objects.
	/// </summary>
	public class LifecycleExpiration : LifecycleBehaviorBase
	{
	}

	/// <summary>
	/// When an action happens to an older version: a number of days after it stopped being current.
	/// </summary>
	public class LifecycleNoncurrentVersionBehaviorBase
	{
		public int? Days { get; set; }
	}

	/// <summary>
	/// Moves older versions to another storage class.
	/// </summary>
	public class LifecycleNoncurrentVersionTransition : LifecycleNoncurrentVersionBehaviorBase
	{
		public LifecycleNoncurrentVersionTransition(int days, StorageClass storageClass)
		{
			Days = days;
			StorageClass = storageClass;
		}

		public StorageClass StorageClass { get; set; }
	}

	/// <summary>
	/// Deletes older versions.
	/// </summary>
	public class LifecycleNoncurrentVersionExpiration : LifecycleNoncurrentVersionBehaviorBase
	{
	}
}
