/*
 * A WinForms control with a password box and a confirmation box that share one TextChanged handler
 * and one Enter handler, both feeding a private PasswordChanged event. The pwdChanged flag mutes
 * that event while the control rewrites the text itself. The placeholderCleared flag makes the
 * first focus of either box wipe both boxes once.
 */
using System;
using System.Windows.Forms;
using TextData;

namespace TorbeRo.Shared.Controls
{
	public partial class PasswordControl : UserControl
	{
        /// <summary>
        /// While true, TextChanged does not forward to PasswordChanged, so writes the control makes
        /// itself stay silent.
        /// </summary>
        private bool pwdChanged;
		private event EventHandler PasswordChanged;
        private bool placeholderCleared;

        public bool IsPlaceholderCleared()
        {
            return placeholderCleared;
        }

        public void AddPasswordChanged(EventHandler handler)
        {
            PasswordChanged += handler;
        }

        public void RemovePasswordChanged(EventHandler handler)
        {
            PasswordChanged -= handler;
        }

		public PasswordControl()
		{
			InitializeComponent();
		}

		public string GetPassword()
		{
			return passwordTextBox.Text.Trim();
		}

		public string GetPasswordLabelText()
		{
			return label1.Text;
		}

		public void SetPasswordLabelText(string value)
		{
			label1.Text = value;
		}

		public string GetConfirmLabelText()
		{
			return label2.Text;
		}

		public void SetConfirmLabelText(string value)
		{
			label2.Text = value;
		}

        public void ClearPasswords()
        {
            try
            {
                // The finally block resets the mute flag even if setting Text throws, so later
                // user edits still raise PasswordChanged.
                pwdChanged = true;
                passwordTextBox.Text = StringTable.CachedString295();
                repeatPassword.Text = StringTable.CachedString295();
            }
            finally
            {
                pwdChanged = false;
            }
        }

        public bool PasswordsMatch()
		{
			// Compares trimmed text ordinally; two empty boxes count as a match.
			return passwordTextBox.Text.Trim() == repeatPassword.Text.Trim();
		}

        public int GetFieldLeft()
        {
            return passwordTextBox.Left;
        }

        public void SetFieldLeft(int value)
        {
            passwordTextBox.Left = value;
            repeatPassword.Left = value;
            OnResize(EventArgs.Empty);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Stretches each box from its Left to the control's right edge, so SetFieldLeft widens
            // or narrows them accordingly.
            passwordTextBox.Width = Width - passwordTextBox.Left;
            repeatPassword.Width = Width - repeatPassword.Left;
        }

        private void passwordTextBox_TextChanged(object sender, EventArgs e)
        {
            if (pwdChanged) return;
            if (PasswordChanged != null)
                PasswordChanged(this, EventArgs.Empty);
        }

        private void passwordTextBox_Enter(object sender, EventArgs e)
        {
            // On the first Enter into either box, both boxes are emptied with events muted, so
            // preset text is never edited in place. The event is still raised on every Enter after
            // that.
            if (!IsPlaceholderCleared())
            {
                placeholderCleared = true;
                pwdChanged = true;
                passwordTextBox.Text = String.Empty;
                repeatPassword.Text = String.Empty;
                pwdChanged = false;
            }
            if (PasswordChanged != null)
                PasswordChanged(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }
    }
}
