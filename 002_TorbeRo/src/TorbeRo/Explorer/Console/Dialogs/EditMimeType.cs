using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// Asks for a content type's name and the file extensions it is given to.
	/// </summary>
	public class EditMimeType : BaseDialog
	{
		private readonly TextBox nameTextBox = new TextBox { Name = "nameTextBox", Bounds = new Rectangle(12, 12, 384, 20) };
		private readonly TextBox extensionTextBox = new TextBox { Name = "extensionTextBox", Bounds = new Rectangle(12, 42, 384, 20) };

		public EditMimeType()
		{
			Text = Resources.strAddContentType;
			ClientSize = new Size(408, 120);
			nameTextBox.TextChanged += (sender, e) => btnOK.Enabled = ContentTypeName.Length > 0;
			btnOK.Enabled = false;
			Controls.Add(nameTextBox);
			Controls.Add(extensionTextBox);
		}

		public string ContentTypeName
		{
			get { return nameTextBox.Text.Trim(); }
			set
			{
				Text = Resources.strEditContentType;
				nameTextBox.Text = value;
			}
		}

		public string FileExt
		{
			get { return extensionTextBox.Text.Trim(); }
			set { extensionTextBox.Text = value; }
		}
	}
}
