using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// Asks for a tag of a bucket: a key (the bucket's keys are offered) and its value. OK refuses
	/// what S3 refuses: an empty key or one of the "aws:" prefix, keys over 128 and values over 256
	/// characters, and characters other than letters, digits, spaces and _ . : / = + - @.
	/// </summary>
	public class EditTag : BaseDialog
	{
		private static readonly Regex KeyPattern = new Regex(@"^(?!aws:)[\p{L}\p{Z}\p{N}_.:/=+\-@]{1,128}$");
		private static readonly Regex ValuePattern = new Regex(@"^[\p{L}\p{Z}\p{N}_.:/=+\-@]{0,256}$");
		private readonly ComboBox m_key = new ComboBox { Name = "tagKey" };
		private readonly TextBox m_value = new TextBox { Name = "tagValue" };

		public EditTag(List<TagEntry> tags)
		{
			Text = Resources.strAddBucketTag;
			ClientSize = new System.Drawing.Size(340, 130);
			Controls.Add(new Label { Text = Resources.strKey, Bounds = new System.Drawing.Rectangle(12, 12, 80, 20) });
			Controls.Add(new Label { Text = Resources.strValue, Bounds = new System.Drawing.Rectangle(12, 42, 80, 20) });
			m_key.SetBounds(96, 10, 230, 21);
			m_value.SetBounds(96, 40, 230, 20);
			foreach (TagEntry tag in tags)
			{
				m_key.Items.Add(tag.Key);
			}
			m_key.SelectedIndexChanged += delegate { m_value.Text = tags[m_key.SelectedIndex].Value; };
			Controls.Add(m_key);
			Controls.Add(m_value);
			FormClosing += OnClosing;
		}

		public string GetKey()
		{
			return m_key.Text.Trim();
		}

		public string GetValue()
		{
			return m_value.Text.Trim();
		}

		/// <summary>
		/// The tag being edited.
		/// </summary>
		public void SetKey(string key)
		{
			Text = Resources.strEditBucketTag;
			m_key.Text = key;
		}

		public void SetValue(string value)
		{
			m_value.Text = value;
		}

		private void OnClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult != DialogResult.OK)
				return;
			string message = !KeyPattern.IsMatch(GetKey()) ? Resources.strInvalidTagKey : !ValuePattern.IsMatch(GetValue()) ? Resources.strInvalidTagValue : null;
			if (message == null)
				return;
			MessageBox.Show(this, message, OptionsFactory.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			e.Cancel = true;
		}
	}
}
