using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Dialogs.GenerateWebUrlDlg;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// Makes the web addresses of the selected files (or versions), one a line: plain, which only
	/// public files answer, or signed to be valid until a time. The status button makes them.
	/// </summary>
	public class GenerateWebUrl : BaseDialog
	{
		private readonly TopControl topControl = new TopControl { Name = "topControl", Location = new Point(12, 12) };
		private readonly CheckBox signedCheckBox = new CheckBox { Name = "signedCheckBox", Text = Resources.strSignedUrlValidUntil, Bounds = new Rectangle(12, 68, 180, 20) };
		private readonly DateTimePicker expiresPicker = new DateTimePicker { Name = "expiresPicker", Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Bounds = new Rectangle(196, 68, 200, 20) };
		private readonly TextBox urlsTextBox = new TextBox { Name = "urlsTextBox", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Bounds = new Rectangle(12, 96, 384, 196) };

		public GenerateWebUrl()
		{
			Text = Resources.strWebUrl;
			expiresPicker.Value = DateTime.Now.AddDays(1);
			expiresPicker.Enabled = false;
			signedCheckBox.CheckedChanged += (sender, e) => expiresPicker.Enabled = signedCheckBox.Checked;
			topControl.GetStatusButton.Enabled = true;
			topControl.GetStatusButton.Click += (sender, e) => Generate();
			Controls.AddRange(new Control[] { topControl, signedCheckBox, expiresPicker, urlsTextBox });
		}

		public List<StorageItem> SelectedItems { get; set; }

		/// <summary>
		/// Files of other storage, and folders, get no address.
		/// </summary>
		private void Generate()
		{
			var urls = new List<string>();
			try
			{
				foreach (StorageItem item in SelectedItems)
				{
					var file = item as S3FileItem;
					if (file != null)
						urls.Add(file.GetUrl(signedCheckBox.Checked, expiresPicker.Value.ToUniversalTime()));
				}
			}
			catch (Exception ex)
			{
				ErrorForm.ShowError(this, ex.Message, ex);
			}
			urlsTextBox.Text = string.Join(Environment.NewLine, urls);
		}
	}
}
