using System;
using System.IO;
using TorbeRo.Base.Encryption;

namespace TorbeRo.Client.Chunks
{
	/// <summary>
	/// Cuts a stream into chunks of a fixed size, read one after the other. The bytes are passed on
	/// as read; the compression and encryption asked for, with the IV, go into the upload's options.
	/// </summary>
	public class ChunkedStream : IDisposable
	{
		private readonly Stream m_input;
		private readonly long m_length;
		private long m_position;
		private long m_index;
		private MemoryStream m_current;

		public ChunkedStream(Stream input, long length, long chunkSize, EncryptionSettings encryption, bool useCompression)
			: this(input, length, chunkSize, encryption, useCompression, null, 0)
		{
		}

		/// <summary>
		/// Resumes at startingOffset, a multiple of chunkSize; the input is read from where it stands.
		/// </summary>
		public ChunkedStream(Stream input, long length, long chunkSize, EncryptionSettings encryption, bool useCompression, byte[] iv, long startingOffset)
		{
			if (chunkSize <= 0)
				throw new ArgumentOutOfRangeException("chunkSize");
			m_input = input;
			m_length = length;
			ChunkSize = chunkSize;
			Encryption = encryption;
			UseCompression = useCompression;
			IV = iv;
			m_position = startingOffset;
			m_index = startingOffset / chunkSize;
		}

		public long ChunkSize { get; private set; }

		public EncryptionSettings Encryption { get; private set; }

		public bool UseCompression { get; private set; }

		public byte[] IV { get; private set; }

		/// <summary>
		/// The next chunk, its data read into memory; null after the last. A stream of length 0 gives
		/// one empty chunk.
		/// </summary>
		public StreamChunk NextChunk()
		{
			if (m_position >= m_length && (m_position > 0 || m_current != null))
				return null;

			Dispose();
			long size = Math.Min(ChunkSize, m_length - m_position);
			byte[] buffer = new byte[size];
			int read = 0;
			while (read < size)
			{
				int count = m_input.Read(buffer, read, (int)size - read);
				if (count == 0)
					throw new EndOfStreamException(string.Format("The stream ended at {0} of {1} bytes", m_position + read, m_length));
				read += count;
			}

			m_current = new MemoryStream(buffer, false);
			var chunk = new StreamChunk
			{
				Index = m_index++,
				Position = m_position,
				Length = size,
				Data = m_current,
				IsLast = m_position + size >= m_length
			};
			m_position += size;
			return chunk;
		}

		/// <summary>
		/// Releases the chunk read last; the input stays with its owner.
		/// </summary>
		public void Dispose()
		{
			if (m_current != null)
				m_current.Dispose();
		}
	}
}
