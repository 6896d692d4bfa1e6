using System;

namespace TorbeRo.S3Client.Options
{
	/// <summary>
	/// Amazon Glacier upload options kept in the settings file.
	/// </summary>
	[Serializable]
	public class GlacierOptions
	{
		private static GlacierOptions s_instance = new GlacierOptions();

		public static GlacierOptions Instance
		{
			get { return s_instance; }
		}

		public static void SetInstance(GlacierOptions value)
		{
			s_instance = value;
		}

		private long m_chunkSize = 1024L * 1024L;

		/// <summary>
		/// Size in bytes of each part of a multipart archive upload.
		/// </summary>
		public long ChunkSize
		{
			get { return m_chunkSize; }
			set { m_chunkSize = value; }
		}

		public bool UseParallelUpload { get; set; }

		/// <summary>
		/// Restore archives in batches, so no more than SmartRestoreSizePerHourMB is retrieved
		/// in an hour.
		/// </summary>
		public bool UseSmartRestore { get; set; }

		public int SmartRestoreSizePerHourMB { get; set; } = 1024;
	}
}
