using System;

namespace TorbeRo.AzureClient.Options
{
	/// <summary>
	/// The options of OneDrive resumable uploads: the size of each part.
	/// </summary>
	[Serializable]
	public class OneDriveOptions
	{
		private static OneDriveOptions s_instance = new OneDriveOptions();

		public static OneDriveOptions Instance
		{
			get { return s_instance; }
		}

		public static void SetInstance(OneDriveOptions value)
		{
			s_instance = value;
		}

		private long m_chunkSize = 10L * 1024L * 1024L;

		/// <summary>
		/// Size in bytes of each part of an upload.
		/// </summary>
		public long ChunkSize
		{
			get { return m_chunkSize; }
			set { m_chunkSize = value; }
		}
	}
}
