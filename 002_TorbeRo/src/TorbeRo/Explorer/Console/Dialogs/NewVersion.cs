using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// Tells of a newer version with what it brings and asks whether to open its download page; a
	/// check made in the background also offers not to be told again.
	/// </summary>
	public static class NewVersion
	{
		public static DialogResult A(IWin32Window owner, bool isAutoUpdate, out bool noMoreAsk, string descriptions)
		{
			using (var box = new AdvancedMessageBox("Don't tell me again"))
			{
				box.SetMessage(Properties.Resources.strNewVersionIsAvailable + "\n" + descriptions + "\n" + Properties.Resources.strNewVersionDownload);
				box.ShowForAllBox(isAutoUpdate);
				DialogResult result = box.ShowDialog(owner);
				noMoreAsk = box.IsForAll();
				return result;
			}
		}
	}
}
