/*
 * Tree node that shows and edits a policy's resource list. Assigning Profile sets icon 5 and
 * builds the label from strIn plus each resource, or a select-resource prompt when the list is
 * empty. A click opens SpecifyResource with the editor's title and search prefix.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

public class ResourceNode : PolicyNode
{
	public override NodeTag Profile
	{
		get { return base.Profile; }
		set
		{
			base.Profile = value;
			ImageIndex = 5;
			SelectedImageIndex = 5;
			RefreshText();
		}
	}

	protected override void RefreshText()
	{
		Text = Resources.strIn;

		if (profile.ResourceItems == null)
		{
			profile.ResourceItems = new List<string>();
		}

		if (profile.ResourceItems.Count < 1)
		{
			Text += Resources.strSelectResource;
			return;
		}

		foreach (string resource in profile.ResourceItems)
		Text = Text as string + resource + TextData.StringTable.ListSeparator();

		Text = Text.Trim().TrimEnd(new char[] { ',' });
	}

	public override void HandleMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		TorbeRo.Explorer.Console.PolicyEditor.SpecifyResource selectResource = new TorbeRo.Explorer.Console.PolicyEditor.SpecifyResource();
		selectResource.FormTitle = editor.GetTitle();

		selectResource.SearchPrefix = editor.GetSearchPrefix();
		// Existing items are passed to the dialog only when the list has entries; on OK, the
		// profile list is cleared and refilled from the dialog's Items, then the label is rebuilt.
		if (profile.ResourceItems.Count >= 1)
		{
			selectResource.Items = profile.ResourceItems;
		}

		if (selectResource.ShowDialog(editor) == DialogResult.OK)
		{
			if (profile.ResourceItems == null)
			{
				profile.ResourceItems = new List<string>();
			}

			profile.ResourceItems.Clear();

			List<string> strList = selectResource.Items;

			if (strList.Count > 0)
			{
				foreach (string item in selectResource.Items)
				{
					profile.ResourceItems.Add(item);
				}
			}

			RefreshText();
		}
	}
}
