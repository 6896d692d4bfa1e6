using System;
using TorbeRo.S3Client.Data;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// The explorer's settings of one bucket: the storage class new objects get, and whether
	/// transfers use the accelerated endpoint.
	/// </summary>
	[Serializable]
	public class S3ContainerSettings
	{
		public string Name { get; set; }

		public StorageClassType StorageClass { get; set; }

		public bool UseS3Accelerate { get; set; }
	}
}
