using System;
using TorbeRo.Base.Exceptions;
using TorbeRo.Client.Chunks;
using TorbeRo.Client.Command;

/// <summary>
/// Uploads a chunked stream through an upload of a kind of storage: starts it, hands it the chunks
/// in order and finishes it. A chunk that fails is tried once more through the command the upload
/// makes for it; a request to start over is passed on.
/// </summary>
public class ChunkUploader
{
	private readonly ChunkedStream m_stream;
	private readonly bool m_singleObjectWhenSmall;
	private readonly bool m_retryFailedChunks;
	private readonly IChunkUpload m_upload;

	/// <param name="singleObjectWhenSmall">A stream that fits in one chunk is uploaded whole, with
	/// no upload session.</param>
	/// <param name="retryFailedChunks">A chunk that fails is tried once more.</param>
	public ChunkUploader(ChunkedStream stream, bool singleObjectWhenSmall, bool retryFailedChunks, IChunkUpload upload)
	{
		m_stream = stream;
		m_singleObjectWhenSmall = singleObjectWhenSmall;
		m_retryFailedChunks = retryFailedChunks;
		m_upload = upload;
		Options = new UploadOptions(stream.UseCompression, stream.Encryption, stream.IV);
	}

	public ChunkerOptions Options { get; private set; }

	/// <summary>
	/// The context of the running upload; null before Run.
	/// </summary>
	public SyncContext Progress { get; private set; }

	public void Run(long length, SyncContext sync)
	{
		Progress = sync;
		if (m_singleObjectWhenSmall && length <= m_stream.ChunkSize)
		{
			m_upload.UploadSingleObject(this, m_stream.NextChunk(), sync);
			return;
		}

		m_upload.Init(this);
		for (StreamChunk chunk = m_stream.NextChunk(); chunk != null; chunk = m_stream.NextChunk())
		{
			if (sync != null && sync.IsCancelled)
				throw new OperationCanceledException();
			try
			{
				m_upload.UploadChunk(this, chunk, sync);
			}
			catch (Exception ex) when (m_retryFailedChunks && !(ex is NeedRestartException) && !(ex is OperationCanceledException))
			{
				chunk.Data.Position = 0;
				UploadCommand retry = m_upload.GenereateUploadChunkCommand(this, chunk);
				retry.Run();
				if (retry.LastError != null)
					throw retry.LastError;
			}
		}
		m_upload.FinalizeUpload(this);
	}
}
