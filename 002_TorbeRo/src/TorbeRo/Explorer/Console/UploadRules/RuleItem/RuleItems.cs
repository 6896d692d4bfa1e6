using System.Linq;
using System.Windows.Forms;
using TorbeRo.Client.Options.UploadRules;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.UploadRules.RuleItem
{
	/// <summary>
	/// The properties of a compression rule: its file types and buckets.
	/// </summary>
	public class CompressItem : BaseItem
	{
		public CompressItem()
		{
			HeaderLabel.Text = Resources.strRuleCompress;
		}
	}

	/// <summary>
	/// The properties of an encryption rule: its file types and buckets.
	/// </summary>
	public class EncryptItem : BaseItem
	{
		public EncryptItem()
		{
			HeaderLabel.Text = Resources.strRuleEncrypt;
		}
	}

	/// <summary>
	/// The properties of an HTTP header rule: its headers, file types and buckets.
	/// </summary>
	public class SetHttpHeader : BaseItem
	{
		private readonly Label m_headers = new Label { AutoSize = true };

		public SetHttpHeader()
		{
			HeaderLabel.Text = Resources.strRuleHttpHeaders;
			LinkPanel.Controls.Add(m_headers);
			LinkPanel.SetFlowBreak(m_headers, true);
			LinkPanel.Controls.SetChildIndex(m_headers, 1);
		}

		protected override void UpdateLabels()
		{
			var rule = Rules as HttpHeaderRules;
			if (rule != null)
				m_headers.Text = string.Join("\n", rule.Headers.Select(h => h.Name + ": " + h.Value));
			base.UpdateLabels();
		}
	}
}
