using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Shared.Controls
{
	/// <summary>
	/// Says no stored-settings account is signed in, with a link to sign in.
	/// </summary>
	public class YouAreNotSignedIn : UserControl
	{
		private readonly Label _lblNotSignedIn;
		private readonly LinkLabel _lnkSignIn;

		public YouAreNotSignedIn()
		{
			_lblNotSignedIn = new Label();
			_lnkSignIn = new LinkLabel();
			_lblNotSignedIn.Location = new Point(0, 4);
			_lblNotSignedIn.Size = new Size(300, 20);
			_lblNotSignedIn.Text = "You are not signed in.";
			_lblNotSignedIn.Name = "_lblNotSignedIn";
			_lnkSignIn.Location = new Point(304, 4);
			_lnkSignIn.Size = new Size(120, 20);
			_lnkSignIn.Text = "Sign in";
			_lnkSignIn.Name = "_lnkSignIn";
			Controls.Add(_lblNotSignedIn);
			Controls.Add(_lnkSignIn);
			Size = new Size(430, 28);
		}

		public void AddSignInRequested(EventHandler handler)
		{
			_lnkSignIn.LinkClicked += (sender, e) => handler(this, EventArgs.Empty);
		}
	}
}
