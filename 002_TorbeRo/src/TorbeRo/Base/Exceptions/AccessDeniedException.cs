namespace TorbeRo.Base.Exceptions
{
	/// <summary>
	/// The service refused the request because the account may not do it.
	/// </summary>
	public class AccessDeniedException : Status403Exception
	{
		public AccessDeniedException(string message)
			: base(message)
		{
		}
	}
}
