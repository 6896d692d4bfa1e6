using System;

namespace TorbeRo.Shared.Controls
{
	/// <summary>
	/// A panel of a form whose contents may or may not let the form go on.
	/// </summary>
	public interface IValidatingPanel
	{
		bool ValidStatement { get; }

		event EventHandler ValidStatementChanged;
	}

	/// <summary>
	/// The e-mail address of an account the user registered or signs in with.
	/// </summary>
	public class AccountEventArgs : EventArgs
	{
		public AccountEventArgs(string email)
		{
			Email = email;
		}

		public string Email { get; private set; }
	}
}
