using System;

namespace TorbeRo.Base.Exceptions
{
	/// <summary>
	/// What was uploaded so far cannot be continued: the command starts the upload over.
	/// </summary>
	public class NeedRestartException : Exception
	{
		public NeedRestartException()
			: base("The upload has to start over")
		{
		}
	}
}
