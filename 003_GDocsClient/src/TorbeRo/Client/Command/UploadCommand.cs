using TorbeRo.Client.IO;

namespace TorbeRo.Client.Command
{
	/// <summary>
	/// Uploads one chunk of a running upload again, as its parameters name it; the progress of the
	/// chunk is reported on this command.
	/// </summary>
	public class UploadCommand : ExecutableCommand
	{
		public UploadCommand(StorageItem source, IStorageFolder destination, ICommandParameters parameters)
			: base(CommandType.Transfer, source, destination)
		{
			Parameters = parameters;
		}

		protected override void RunInternal()
		{
			var parameters = (ICommandParameters)Parameters;
			parameters.ChunkUpload.UploadChunk(parameters.ChunkUploader, parameters.Chunk, this);
		}
	}
}
