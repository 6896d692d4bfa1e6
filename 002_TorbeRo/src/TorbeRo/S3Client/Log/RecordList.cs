using System.ComponentModel;
using TorbeRo.Client.Log;

namespace TorbeRo.S3Client.Log
{
	/// <summary>
	/// The records of an access log that the log view has received; the charts read them from here.
	/// </summary>
	public class RecordList<T> : BindingList<T> where T : BaseLogRecord
	{
	}
}
