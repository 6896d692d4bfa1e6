namespace TorbeRo.Base.Exceptions
{
	/// <summary>
	/// A name or object was taken for a part of a chunked upload but is not one.
	/// </summary>
	public class NonChunkedException : ClientLibException
	{
		public NonChunkedException(string message)
			: base(message)
		{
		}
	}
}
