using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Shared.Controls
{
	/// <summary>
	/// Shows the stored-settings account that is signed in, with a link to sign out and change it.
	/// </summary>
	public class YouAreSignedIn : UserControl
	{
		private readonly Label _lblSignedIn;
		private readonly LinkLabel _lnkChangeAccount;

		public YouAreSignedIn()
		{
			_lblSignedIn = new Label();
			_lnkChangeAccount = new LinkLabel();
			_lblSignedIn.Location = new Point(0, 4);
			_lblSignedIn.Size = new Size(300, 20);
			_lblSignedIn.Name = "_lblSignedIn";
			_lnkChangeAccount.Location = new Point(304, 4);
			_lnkChangeAccount.Size = new Size(120, 20);
			_lnkChangeAccount.Text = "Sign out";
			_lnkChangeAccount.Name = "_lnkChangeAccount";
			Controls.Add(_lblSignedIn);
			Controls.Add(_lnkChangeAccount);
			Size = new Size(430, 28);
		}

		public string AccountEmail
		{
			set { _lblSignedIn.Text = "Signed in as " + value; }
		}

		public void AddChangeAccountRequested(EventHandler handler)
		{
			_lnkChangeAccount.LinkClicked += (sender, e) => handler(this, EventArgs.Empty);
		}
	}
}
