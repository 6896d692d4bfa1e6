using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base.HttpUtil;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// Asks for an HTTP header's name and value: a standard header from the list or a metadata
	/// header typed in.
	/// </summary>
	public class EditHeader : BaseDialog
	{
		private readonly ComboBox nameComboBox = new ComboBox { Name = "nameComboBox", Bounds = new Rectangle(12, 12, 384, 21) };
		private readonly TextBox valueTextBox = new TextBox { Name = "valueTextBox", Bounds = new Rectangle(12, 42, 384, 20) };
		private HttpFileHeader m_header;

		/// <summary>
		/// headers: the set a new header is added to, whose standard headers are left out of the
		/// list; null when a header is changed.
		/// </summary>
		public EditHeader(HeaderDictionary headers)
		{
			Text = headers == null ? Resources.strEditHeader : Resources.strAddHeader;
			ClientSize = new Size(408, 120);
			foreach (string name in HttpFileHeader.Writable)
			{
				if (headers == null || !headers.ContainsKey(name))
					nameComboBox.Items.Add(name);
			}
			nameComboBox.TextChanged += (sender, e) => btnOK.Enabled = Header.Length > 0;
			btnOK.Enabled = false;
			Controls.Add(nameComboBox);
			Controls.Add(valueTextBox);
		}

		public string Header
		{
			get { return nameComboBox.Text.Trim(); }
			set { nameComboBox.Text = value; }
		}

		/// <summary>
		/// The header as edited: the one set here with the new name and value, or a new user header.
		/// </summary>
		public HttpFileHeader CheckedHeader
		{
			get
			{
				if (m_header == null)
					m_header = new HttpFileHeader(Header, valueTextBox.Text, false);
				m_header.Name = Header;
				m_header.Value = valueTextBox.Text;
				return m_header;
			}
			set
			{
				m_header = value;
				valueTextBox.Text = value.Value;
			}
		}
	}
}
