using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// A Yes/No question with a box to give the same answer to the ones that follow.
	/// </summary>
	public class AdvancedMessageBox : Form
	{
		private readonly Label messageLabel = new Label();
		private readonly CheckBox forAllCheckBox = new CheckBox();

		public AdvancedMessageBox()
			: this("Apply to all")
		{
		}

		/// <summary>
		/// With its own text for the box.
		/// </summary>
		public AdvancedMessageBox(string checkBoxText)
		{
			Text = Console.Options.OptionsFactory.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(400, 130);
			messageLabel.SetBounds(12, 12, 376, 48);
			forAllCheckBox.SetBounds(12, 64, 376, 24);
			forAllCheckBox.Text = checkBoxText;
			var yesButton = new Button { Text = Resources.strYes, DialogResult = DialogResult.Yes, Name = "yesButton" };
			var noButton = new Button { Text = Resources.strNo, DialogResult = DialogResult.No, Name = "noButton" };
			yesButton.SetBounds(232, 96, 75, 23);
			noButton.SetBounds(313, 96, 75, 23);
			Controls.AddRange(new Control[] { messageLabel, forAllCheckBox, yesButton, noButton });
			AcceptButton = yesButton;
			CancelButton = noButton;
		}

		public void SetMessage(string message)
		{
			messageLabel.Text = message;
		}

		public void ShowForAllBox(bool visible)
		{
			forAllCheckBox.Visible = visible;
		}

		/// <summary>
		/// True when the answer is for all that follow.
		/// </summary>
		public bool IsForAll()
		{
			return forAllCheckBox.Checked;
		}
	}
}
