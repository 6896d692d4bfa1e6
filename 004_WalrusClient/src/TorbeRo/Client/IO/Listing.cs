namespace TorbeRo.Client.IO
{
	/// <summary>
	/// One listed page: its nodes, whether the listing is done, the files and bytes it added, and
	/// the marker and state to go on from.
	/// </summary>
	public class ListResult
	{
		public ListResult(FileSystemEntry[] nodes, bool isDone)
			: this(nodes, isDone, 0, 0)
		{
		}

		public ListResult(FileSystemEntry[] nodes, bool isDone, int fileCount, long size)
		{
			Nodes = nodes;
			IsDone = isDone;
			FileCount = fileCount;
			Size = size;
		}

		public FileSystemEntry[] Nodes { get; private set; }

		public bool IsDone { get; private set; }

		public int FileCount { get; private set; }

		public long Size { get; private set; }

		public string Marker { get; private set; }

		public object State { get; private set; }

		public void SetMarker(string value)
		{
			Marker = value;
		}

		public void SetState(object value)
		{
			State = value;
		}
	}

	/// <summary>
	/// A node that can be reached by a link.
	/// </summary>
	public interface IWebItem
	{
	}
}
