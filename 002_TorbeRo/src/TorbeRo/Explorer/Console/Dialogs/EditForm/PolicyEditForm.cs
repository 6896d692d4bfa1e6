using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
	/// <summary>
	/// A kept policy: its name and JSON text.
	/// </summary>
	public class PolicyEditForm : BaseEditForm
	{
		private readonly TextBox m_name;
		private readonly TextBox m_text;

		public PolicyEditForm()
		{
			m_name = AddTextBox(Resources.strName);
			FitToFields();
			m_text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Location = new Point(12, m_name.Bottom + 8), Size = new Size(324, 180), Font = new Font(FontFamily.GenericMonospace, 9F) };
			Controls.Add(m_text);
			ClientSize = new Size(ClientSize.Width, ClientSize.Height + m_text.Height + 8);
			btnTest.Visible = false;
			m_name.TextChanged += delegate { OkButtonEnabled = m_name.Text.Trim().Length > 0; };
		}

		public override ISettings GetSettings()
		{
			return new PolicySettings { Name = m_name.Text.Trim(), Text = m_text.Text };
		}

		/// <summary>
		/// The list saves the policy itself, so the form never offers to save it as a new account.
		/// </summary>
		public override void SetSettings(ISettings settings)
		{
			var policy = (PolicySettings)settings ?? new PolicySettings { Name = string.Empty, Text = Resources.strNewBucketPolicy };
			m_name.Text = policy.Name;
			m_text.Text = policy.Text;
			Text = settings == null ? Resources.strAddNewPolicy : Resources.strEditPolicy;
			SetDescription(settings == null ? Resources.strAddNewPolicyDescription : Resources.strEditPolicyDescription);
			EditMode = true;
			btnAddNew.Visible = false;
			OkButtonEnabled = policy.Name.Length > 0;
		}
	}
}
