/*
 * Tree node that shows and edits a policy's principals, which the profile keeps as two lists: AWS
 * accounts and canonical users. Assigning Profile sets icon 4 and rebuilds the label. A mouse
 * click opens a SpecifyPrincipal dialog seeded with both lists combined. On OK, both lists are
 * rebuilt from the dialog's items and the label is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;

public class PrincipalNode : PolicyNode
{
	public override NodeTag Profile
	{
		get { return base.Profile; }
		set
		{
			base.Profile = value;
			ImageIndex = 4;
			SelectedImageIndex = 4;
			RefreshText();
		}
	}

	/// <summary>
	/// Starts from the strTo prefix and creates any missing Principals object or list, so the
	/// counts below can be read without null checks; when both lists are empty, it appends the
	/// select-principal prompt instead of names.
	/// </summary>
	protected override void RefreshText()
	{
		Text = Resources.strTo;

		if (profile.Principals == null)
		{
			profile.Principals = new PrincipalSelection();
		}

		if (profile.Principals.AwsAccounts == null)
		{
			profile.Principals.AwsAccounts = new List<string>();
		}

		if (profile.Principals.CanonicalUsers == null)
		{
			profile.Principals.CanonicalUsers = new List<string>();
		}

		if (profile.Principals.AwsAccounts.Count < 1 && profile.Principals.CanonicalUsers.Count < 1)
		{
			Text += Resources.strSelectPrincipal;
			return;
		}

		foreach (string account in profile.Principals.AwsAccounts)
		Text = Text as string + account + TextData.StringTable.ListSeparator();

		foreach (string user in profile.Principals.CanonicalUsers)
		Text = Text as string + user + TextData.StringTable.ListSeparator();

		// Whitespace is trimmed first, then every trailing comma, so the separator after the last
		// name is dropped when it is a comma plus spaces.
		Text = Text.Trim().TrimEnd(new char[] { ',' });
	}

	public override void HandleMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		TorbeRo.Explorer.Console.PolicyEditor.SpecifyPrincipal selectPrincipal = new TorbeRo.Explorer.Console.PolicyEditor.SpecifyPrincipal();
		List<string> addressbook = new List<string>(profile.Principals.AwsAccounts);
		addressbook.AddRange(profile.Principals.CanonicalUsers);
		selectPrincipal.Items = addressbook;
		selectPrincipal.PrincipalSource = editor.GetPrincipalSource();

		if (selectPrincipal.ShowDialog(editor) == DialogResult.OK)
		{
		if (profile.Principals == null)
		{
			profile.Principals = new PrincipalSelection();
		}

		if (profile.Principals.AwsAccounts == null)
		{
			profile.Principals.AwsAccounts = new List<string>();
		}

		if (profile.Principals.CanonicalUsers == null)
		{
			profile.Principals.CanonicalUsers = new List<string>();
		}

			// Both lists are emptied before refilling, so the dialog's items fully replace the old
			// selection; each trimmed entry goes to CanonicalUsers or AwsAccounts depending on
			// PrincipalFormat.IsCanonicalUser.
			profile.Principals.AwsAccounts.Clear();
			profile.Principals.CanonicalUsers.Clear();

			addressbook = selectPrincipal.Items;
			if (addressbook.Count >= 1)
			{
				foreach (string principal in addressbook)
				{
					string trimmed = null;
					trimmed = principal != null ? principal.Trim() : null;
					if (PrincipalFormat.IsCanonicalUser(trimmed))
					{
						profile.Principals.CanonicalUsers.Add(trimmed);
					}
					else
					{
						profile.Principals.AwsAccounts.Add(trimmed);
					}
				}
			}

			RefreshText();
		}
	}
}
