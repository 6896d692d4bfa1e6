using System;

namespace TorbeRo.Client.Chunks
{
	/// <summary>
	/// Whether uploads are split into chunks, the chunk size, and whether the chunks of a file are
	/// shown as one file.
	/// </summary>
	[Serializable]
	public class ChunkSettings
	{
		public ChunkSettings()
			: this(false, 4096, true)
		{
		}

		public ChunkSettings(bool useChunks, long sizeKbytes, bool chunkTransparency)
		{
			UseChunks = useChunks;
			SizeKbytes = sizeKbytes;
			ChunkTransparency = chunkTransparency;
		}

		public bool UseChunks { get; set; }

		public long SizeKbytes { get; set; }

		public bool ChunkTransparency { get; set; }

		/// <summary>
		/// The chunk size in bytes.
		/// </summary>
		public long Size
		{
			get { return SizeKbytes * 1024; }
		}
	}
}
