using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// Asks for a name (of a new folder, a new name, a code); null when cancelled.
	/// </summary>
	public static class NewFolder
	{
		public static string Create(IWin32Window owner)
		{
			return Create(owner, string.Empty);
		}

		public static string Create(IWin32Window owner, string text)
		{
			using (var form = new Form())
			{
				form.Text = Console.Options.OptionsFactory.ProductName;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.MaximizeBox = false;
				form.MinimizeBox = false;
				form.ClientSize = new Size(320, 72);
				var textBox = new TextBox { Name = "nameTextBox", Text = text, Bounds = new Rectangle(12, 12, 296, 20) };
				var ok = new Button { Text = "OK", Name = "okButton", DialogResult = DialogResult.OK, Bounds = new Rectangle(152, 40, 75, 23) };
				var cancel = new Button { Text = Properties.Resources.strCancel, Name = "cancelButton", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(233, 40, 75, 23) };
				form.Controls.AddRange(new Control[] { textBox, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				return form.ShowDialog(owner) == DialogResult.OK && textBox.Text.Length > 0 ? textBox.Text : null;
			}
		}
	}
}
