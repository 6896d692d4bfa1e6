using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// Asks for the name of a new container of an OpenStack account.
	/// </summary>
	public class NewOpenStackContainer : Form
	{
		protected Button okButton;
		protected Button cancelButton;
		protected Label nameLabel;
		protected TextBox nameTextBox;

		public NewOpenStackContainer()
		{
			Text = Resources.strCreateNewContainer;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(360, 110);
			nameLabel = new Label { Name = "nameLabel", Text = Resources.strContainerName, Bounds = new Rectangle(12, 15, 100, 20) };
			nameTextBox = new TextBox { Name = "nameTextBox", Bounds = new Rectangle(116, 12, 232, 20) };
			okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(166, 76, 88, 25) };
			cancelButton = new Button { Name = "cancelButton", Text = Resources.strCancel, DialogResult = DialogResult.Cancel, Bounds = new Rectangle(260, 76, 88, 25) };
			Controls.AddRange(new Control[] { nameLabel, nameTextBox, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		/// <summary>
		/// The name typed.
		/// </summary>
		public string ContainerName
		{
			get { return nameTextBox.Text.Trim(); }
		}
	}
}
