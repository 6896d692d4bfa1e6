using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Options.UploadRules;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.UploadRules
{
	/// <summary>
	/// Adds or edits an upload rule of an account: what it does (compress, encrypt or set HTTP
	/// headers) and, for headers, which ones ("Name: Value", one a line). A new rule takes all
	/// files in any bucket; the rules dialog narrows them.
	/// </summary>
	public class RuleDialog : BaseDialog
	{
		private readonly RadioButton m_compress = new RadioButton { Text = Resources.strRuleCompress, Checked = true };
		private readonly RadioButton m_encrypt = new RadioButton { Text = Resources.strRuleEncrypt };
		private readonly RadioButton m_headers = new RadioButton { Text = Resources.strRuleHttpHeaders };
		private readonly TextBox m_headerLines = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Enabled = false };
		private BaseRules m_rule;

		public RuleDialog()
		{
			Text = Options.OptionsFactory.ProductName;
			m_compress.SetBounds(12, 12, 380, 20);
			m_encrypt.SetBounds(12, 36, 380, 20);
			m_headers.SetBounds(12, 60, 380, 20);
			m_headerLines.SetBounds(30, 86, 362, 200);
			m_headers.CheckedChanged += (sender, e) => m_headerLines.Enabled = m_headers.Checked;
			Controls.AddRange(new Control[] { m_compress, m_encrypt, m_headers, m_headerLines });
			btnOK.Click += OnOkClick;
		}

		/// <summary>
		/// The account a new rule is made for.
		/// </summary>
		public CloudAccount Account { get; set; }

		/// <summary>
		/// The rule to edit; after OK, the rule as the user left it.
		/// </summary>
		public BaseRules Rule
		{
			get { return m_rule; }
			set
			{
				m_rule = value;
				m_encrypt.Checked = value is EncryptionRules;
				m_headers.Checked = value is HttpHeaderRules;
				m_compress.Checked = value is CompressionRules;
				var headers = value as HttpHeaderRules;
				if (headers != null)
					m_headerLines.Lines = headers.Headers.Select(h => h.Name + ": " + h.Value).ToArray();
			}
		}

		/// <summary>
		/// A rule of another kind than the edited one replaces it, keeping its account, state and
		/// filters.
		/// </summary>
		private void OnOkClick(object sender, EventArgs e)
		{
			BaseRules rule;
			if (m_headers.Checked)
				rule = m_rule as HttpHeaderRules ?? new HttpHeaderRules();
			else if (m_encrypt.Checked)
				rule = m_rule as EncryptionRules ?? new EncryptionRules();
			else
				rule = m_rule as CompressionRules ?? new CompressionRules();

			if (m_rule != null && rule != m_rule)
			{
				rule.AccountID = m_rule.AccountID;
				rule.Enabled = m_rule.Enabled;
				rule.FileFilter = m_rule.FileFilter;
				rule.BucketFilter = m_rule.BucketFilter;
			}
			else if (m_rule == null)
			{
				rule.AccountID = Account.GetSettings().ID;
			}

			var headerRule = rule as HttpHeaderRules;
			if (headerRule != null)
			{
				headerRule.Headers = m_headerLines.Lines.Where(line => line.Contains(':'))
					.Select(line => new HttpHeader { Name = line.Substring(0, line.IndexOf(':')).Trim(), Value = line.Substring(line.IndexOf(':') + 1).Trim() })
					.Where(h => h.Name.Length > 0).ToList();
			}
			m_rule = rule;
		}
	}
}
