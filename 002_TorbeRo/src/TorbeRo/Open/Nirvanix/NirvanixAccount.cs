namespace TorbeRo.Open.Nirvanix
{
	/// <summary>
	/// The sign-in of a Nirvanix account: its login (a user name, often an e-mail address) and
	/// its password.
	/// </summary>
	public static class NirvanixAccount
	{
		public class Login
		{
			public Login(string name)
			{
				Name = name;
			}

			public string Name { get; private set; }

			public static Login FromStringMail(string name)
			{
				return new Login(name);
			}
		}

		public class Password
		{
			public Password(string text)
			{
				Text = text;
			}

			public string Text { get; private set; }
		}
	}
}
