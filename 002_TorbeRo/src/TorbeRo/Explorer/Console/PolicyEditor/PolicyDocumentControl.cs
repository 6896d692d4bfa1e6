using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.PolicyEditor
{
	/// <summary>
	/// The text box of a policy's JSON.
	/// </summary>
	public class PolicyDocumentControl : TextBox
	{
		public PolicyDocumentControl()
		{
			Multiline = true;
			ScrollBars = ScrollBars.Both;
			WordWrap = false;
			AcceptsReturn = true;
			AcceptsTab = true;
			Font = new Font(FontFamily.GenericMonospace, 9F);
			Dock = DockStyle.Fill;
		}
	}

	/// <summary>
	/// The JSON view of a policy: its text box, into which words can be put at the caret.
	/// </summary>
	public class AwsPolicyDocumentControl : UserControl
	{
		private readonly PolicyDocumentControl m_text = new PolicyDocumentControl();

		public AwsPolicyDocumentControl()
		{
			Controls.Add(m_text);
		}

		public override string Text
		{
			get { return m_text.Text; }
			set { m_text.Text = value; }
		}

		public void AddText(string text)
		{
			m_text.SelectedText = text;
		}
	}
}
