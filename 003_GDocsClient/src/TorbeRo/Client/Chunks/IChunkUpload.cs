using TorbeRo.Client.Command;

namespace TorbeRo.Client.Chunks
{
	/// <summary>
	/// An upload in chunks to one kind of storage, as a ChunkUploader drives it: Init before the
	/// first chunk, UploadChunk for each in order, FinalizeUpload after the last; a stream that fits
	/// in one chunk may go through UploadSingleObject instead.
	/// </summary>
	public interface IChunkUpload
	{
		void Init(ChunkUploader sender);

		void UploadChunk(ChunkUploader sender, Chunk chunk, SyncContext sync);

		void FinalizeUpload(ChunkUploader sender);

		void UploadSingleObject(ChunkUploader sender, Chunk chunk, SyncContext sync);

		/// <summary>
		/// A command that uploads the chunk again.
		/// </summary>
		UploadCommand GenereateUploadChunkCommand(ChunkUploader sender, Chunk chunk);

		string GetObjectName();
	}
}
