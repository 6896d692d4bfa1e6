using System;

namespace TorbeRo.AzureClient.Options
{
	/// <summary>
	/// The options of Azure blob uploads in blocks: the size of each block and whether blocks go up in parallel.
	/// </summary>
	[Serializable]
	public class AzureOptions
	{
		private static AzureOptions s_instance = new AzureOptions();

		public static AzureOptions Instance
		{
			get { return s_instance; }
		}

		public static void SetInstance(AzureOptions value)
		{
			s_instance = value;
		}

		private long m_chunkSize = 4L * 1024L * 1024L;

		/// <summary>
		/// Size in bytes of each part of an upload.
		/// </summary>
		public long ChunkSize
		{
			get { return m_chunkSize; }
			set { m_chunkSize = value; }
		}

		public bool UseParallelUpload { get; set; }
	}
}
