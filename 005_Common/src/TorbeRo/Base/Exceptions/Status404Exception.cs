namespace TorbeRo.Base.Exceptions
{
	/// <summary>
	/// The service answered 404: the bucket or object does not exist.
	/// </summary>
	public class Status404Exception : ClientLibException
	{
		public Status404Exception(string message, byte[] responseBody)
			: base(message, responseBody)
		{
		}
	}
}
