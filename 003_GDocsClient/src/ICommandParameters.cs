using TorbeRo.Client.Chunks;

/// <summary>
/// What a command that uploads one chunk again is created with: the chunk, the upload it belongs
/// to and the uploader that runs it.
/// </summary>
public class ICommandParameters
{
	public ICommandParameters(Chunk chunk, IChunkUpload chunkUpload, ChunkUploader chunkUploader)
	{
		Chunk = chunk;
		ChunkUpload = chunkUpload;
		ChunkUploader = chunkUploader;
	}

	public Chunk Chunk { get; private set; }

	public IChunkUpload ChunkUpload { get; private set; }

	public ChunkUploader ChunkUploader { get; private set; }
}
