using TorbeRo.Base.Collections;

namespace TorbeRo.Open.Nirvanix
{
	/// <summary>
	/// A signed-in Nirvanix account: the child accounts it manages.
	/// </summary>
	public interface IStorage
	{
		ReadOnlyList<string> GetChildAccounts();

		/// <summary>
		/// Makes the child account; one of that name is left as it is.
		/// </summary>
		void AddUser(NirvanixAccount.Login user);

		void ChangeUserPassword(string name, NirvanixAccount.Password password);

		void RemoveUser(string name);
	}
}
