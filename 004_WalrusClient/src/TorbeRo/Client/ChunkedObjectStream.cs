using System;
using System.IO;
using TorbeRo.Client.Chunks;

namespace TorbeRo.Client
{
	/// <summary>
	/// Reads a chunked object: the chunks its manifest lists, one after the other, each fetched when
	/// the one before is used up.
	/// </summary>
	public class ChunkedObjectStream : Stream
	{
		private readonly ChunkStore m_store;
		private readonly string m_bucketName;
		private readonly string m_key;
		private readonly ChunkManifest m_manifest;
		private int m_next;
		private Stream m_current;

		public ChunkedObjectStream(ChunkStore store, string bucketName, string key, ChunkManifest manifest)
		{
			m_store = store;
			m_bucketName = bucketName;
			m_key = key;
			m_manifest = manifest;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			while (true)
			{
				if (m_current == null)
				{
					if (m_next >= m_manifest.Chunks.Count)
						return 0;
					m_current = m_store.GetStorageChunkStream(m_bucketName, m_key, m_manifest.Chunks[m_next++], null);
				}
				int read = m_current.Read(buffer, offset, count);
				if (read > 0)
					return read;
				m_current.Dispose();
				m_current = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_current != null)
				m_current.Dispose();
			base.Dispose(disposing);
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
		public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
	}
}
