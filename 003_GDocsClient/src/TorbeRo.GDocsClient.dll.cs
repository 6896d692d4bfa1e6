/// <summary>
/// Carries the parameters of one upload: the chunk arguments go to the base constructor, alongside
/// the target folder id, file name, upload metadata and file entry. The constructor sets everything
/// except the connection, which stays null until SetConnection is called. Callers must therefore
/// set it before anything reads GetConnection. The entry has only a private setter, so it is fixed
/// once constructed.
/// </summary>
public class GDocsUpload : ICommandParameters
{
	private string folderId;

	private string fileName;

	private TorbeRo.GDocsClient.GDocs.GDocsConnection connection;

	private UploadMetadata metadata;

	private FileEntry entry;

	/// <summary>
	/// The base constructor receives chunk, chunkUpload and chunkUploader before these four fields
	/// are stored.
	/// </summary>
	public GDocsUpload(Chunk chunk, TorbeRo.Client.Chunks.IChunkUpload chunkUpload, ChunkUploader chunkUploader, string folderId, string fileName, UploadMetadata metadata, FileEntry entry) : base(chunk, chunkUpload, chunkUploader)
	{
		SetFolderId(folderId);
		SetFileName(fileName);
		SetMetadata(metadata);
		SetEntry(entry);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetFolderId()
	{
		return folderId;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetFolderId(string value)
	{
		folderId = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetFileName()
	{
		return fileName;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetFileName(string value)
	{
		fileName = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public TorbeRo.GDocsClient.GDocs.GDocsConnection GetConnection()
	{
		return connection;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetConnection(TorbeRo.GDocsClient.GDocs.GDocsConnection value)
	{
		connection = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public UploadMetadata GetMetadata()
	{
		return metadata;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetMetadata(UploadMetadata value)
	{
		metadata = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public FileEntry GetEntry()
	{
		return entry;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private void SetEntry(FileEntry value)
	{
		entry = value;
	}
}
