using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// A Yes/No question with a "don't ask again" box.
	/// </summary>
	public static class MessageBoxDontAskAgain
	{
		public static DialogResult A(IWin32Window owner, string message, out bool doNotAskAgain)
		{
			using (var box = new AdvancedMessageBox("Don't ask again"))
			{
				box.SetMessage(message);
				DialogResult result = box.ShowDialog(owner);
				doNotAskAgain = box.IsForAll();
				return result;
			}
		}
	}
}
