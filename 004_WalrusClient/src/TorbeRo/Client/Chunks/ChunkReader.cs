using System;
using System.Collections.Generic;
using System.IO;

namespace TorbeRo.Client.Chunks
{
	/// <summary>
	/// Cuts the data an upload writes into a buffer into chunks of the chunk size. After each write
	/// MarkBoundary takes every full chunk out of the buffer; the rest stays at the buffer's start
	/// for the next write, and GetRemainder takes it after the last one.
	/// </summary>
	public class ChunkReader : IDisposable
	{
		private readonly MemoryStream m_buffer;
		private readonly long m_chunkSize;
		private readonly List<Stream> m_chunks = new List<Stream>();

		public ChunkReader(Stream buffer, long chunkSize, long totalLength)
		{
			m_buffer = (MemoryStream)buffer;
			m_chunkSize = chunkSize;
		}

		/// <summary>
		/// Copies at most one chunk's worth of the source, and no more than remaining, reporting the
		/// bytes copied; returns the count, 0 at the end of the source.
		/// </summary>
		public static long CopyChunk(Stream source, Stream destination, long chunkSize, long remaining, ProgressCallback progress)
		{
			long count = Copy(source, destination, Math.Min(chunkSize, remaining));
			if (progress != null && count > 0)
				progress.ReportProgress(count);
			return count;
		}

		public static long Copy(Stream source, Stream destination, long chunkSize, long remaining, ProgressCallback progress)
		{
			return CopyChunk(source, destination, chunkSize, remaining, progress);
		}

		/// <summary>
		/// Copies at most count bytes of the source; returns the count copied.
		/// </summary>
		public static long Copy(Stream source, Stream destination, long count)
		{
			var block = new byte[(int)Math.Min(count, 65536)];
			long copied = 0;
			int read;
			while (copied < count && (read = source.Read(block, 0, (int)Math.Min(block.Length, count - copied))) > 0)
			{
				destination.Write(block, 0, read);
				copied += read;
			}
			return copied;
		}

		public void MarkBoundary()
		{
			byte[] data = m_buffer.ToArray();
			long offset = 0;
			for (; data.Length - offset >= m_chunkSize; offset += m_chunkSize)
				m_chunks.Add(new MemoryStream(data, (int)offset, (int)m_chunkSize, false));
			m_buffer.SetLength(0);
			m_buffer.Write(data, (int)offset, (int)(data.Length - offset));
		}

		public void Flush()
		{
			MarkBoundary();
		}

		/// <summary>
		/// The full chunks taken so far and not yet uploaded.
		/// </summary>
		public List<Stream> GetChunks()
		{
			return m_chunks;
		}

		public List<Stream> GetParts()
		{
			return GetChunks();
		}

		/// <summary>
		/// The data left in the buffer, as the last, shorter chunk.
		/// </summary>
		public Stream GetRemainder()
		{
			var rest = new MemoryStream(m_buffer.ToArray(), false);
			m_buffer.SetLength(0);
			return rest;
		}

		public Stream GetLastPart()
		{
			return GetRemainder();
		}

		/// <summary>
		/// Drops the chunks uploaded.
		/// </summary>
		public void Reset()
		{
			m_chunks.ForEach(chunk => chunk.Dispose());
			m_chunks.Clear();
		}

		/// <summary>
		/// Drops the chunks after the last upload; nothing is buffered any more.
		/// </summary>
		public void Complete()
		{
			Reset();
			m_buffer.SetLength(0);
		}

		public void Finish()
		{
			Complete();
		}

		public void Dispose()
		{
			Reset();
		}
	}

	/// <summary>
	/// What is wrong with a chunked upload, as flags that can stand together.
	/// </summary>
	[Flags]
	public enum BrokenState
	{
		None = 0,
		NameMismatch = 1,
		Unknown = 2,
		BrokenChunk = 4,
		SizeMismatch = 8,
		IntegretyFileMissed = 16,
		IncompleteChunk = 32,
		NoManifest = 64,
		IntegrityBroken = 128
	}
}
