namespace TorbeRo.Base.Exceptions
{
	/// <summary>
	/// The service answered 410: what the address named is gone.
	/// </summary>
	public class Status410Exception : ClientLibException
	{
		public Status410Exception(string message, byte[] responseBody)
			: base(message, responseBody)
		{
		}
	}
}
