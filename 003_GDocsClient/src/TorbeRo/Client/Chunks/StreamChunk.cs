using System.IO;

namespace TorbeRo.Client.Chunks
{
	/// <summary>
	/// A chunk with its bytes: where it starts in the file, how long it is, and whether it ends the
	/// file. Its data starts at position 0.
	/// </summary>
	public class StreamChunk : Chunk
	{
		public long Position { get; set; }

		public long Length { get; set; }

		public Stream Data { get; set; }

		public bool IsLast { get; set; }
	}
}
