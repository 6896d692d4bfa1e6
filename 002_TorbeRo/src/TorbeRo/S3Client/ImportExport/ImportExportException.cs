using System;

namespace TorbeRo.S3Client.ImportExport
{
	/// <summary>
	/// A request the Import/Export service refused: its error code and message.
	/// </summary>
	public class ImportExportException : Exception
	{
		public ImportExportException(string code, string message, Exception inner)
			: base(code + ": " + message, inner)
		{
			Code = code;
		}

		public string Code { get; private set; }
	}
}
