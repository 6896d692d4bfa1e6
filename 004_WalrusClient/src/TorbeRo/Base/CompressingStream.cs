using System.IO;
using System.IO.Compression;

namespace TorbeRo.Base
{
	/// <summary>
	/// Gzips what is written to it into another stream, which stays open.
	/// </summary>
	public class CompressingStream : GZipStream
	{
		public CompressingStream(Stream output)
			: base(output, CompressionMode.Compress, true)
		{
		}

		/// <summary>
		/// Writes the gzip trailer and closes this stream.
		/// </summary>
		public void Finish()
		{
			Dispose();
		}
	}

	/// <summary>
	/// Reads another, gzipped stream uncompressed.
	/// </summary>
	public class DecompressingStream : GZipStream
	{
		public DecompressingStream(Stream input)
			: base(input, CompressionMode.Decompress)
		{
		}
	}
}
