using System;
using System.Windows.Forms;
using Tests.Explorer.Options;
using TorbeRo.Shared.Controls;
using Xunit;

namespace Tests.Explorer.SignIn
{
    /// <summary>
    /// Sign-in, sync and sign-out of the stored-settings service through AccountService, against
    /// the stand-in.
    /// </summary>
    public class SignInTests : IClassFixture<SignInStandIn>, IDisposable
    {
        private readonly AppDomain m_domain;
        private readonly SignInProgram m_program;

        public SignInTests(SignInStandIn standIn)
        {
            m_program = standIn.CreateProgram(out m_domain);
        }

        public void Dispose()
        {
            SignInStandIn.Unload(m_domain);
        }

        [Fact]
        public void SignedInAccountSyncs()
        {
            Assert.Equal("MIVEVOAuthenticationFailedException: Not signed in to the stored-settings service", m_program.Sync());
            Assert.Equal(1, m_program.AuthenticationAsked);

            Assert.Null(m_program.SignIn(SignInStandIn.Email, SignInStandIn.Password));
            Assert.Null(m_program.Sync());
            Assert.Equal(1, m_program.AuthenticationAsked);
        }

        [Fact]
        public void WrongPasswordAndUnknownAccountAreRefused()
        {
            Assert.Equal("MIVEVOAuthenticationFailedException: The password is wrong for " + SignInStandIn.Email + ".",
                m_program.SignIn(SignInStandIn.Email, "wrong"));
            Assert.Equal("MIVEVOAuthenticationFailedException: No account is registered for john@example.com.",
                m_program.SignIn("john@example.com", SignInStandIn.Password));
            // A password for an unknown account is not sent; the panel shows why.
            Assert.Equal("ForgotPasswordDlg,ErrorForm|", m_program.ForgotPassword("john@example.com"));
        }

        [Fact]
        public void EncryptionPasswordPanelIsValidOnlyWithAMatchingPassword()
        {
            var panel = new SpecifySettingsEncryptionPassword();
            PasswordControl passwords = panel.GetPasswordControl();
            OptionsDialogTests.Field<TextBox>(passwords, "passwordTextBox").Text = "secret";
            OptionsDialogTests.Field<TextBox>(passwords, "repeatPassword").Text = "other";
            Assert.False(((IValidatingPanel)panel).ValidStatement);
            OptionsDialogTests.Field<TextBox>(passwords, "repeatPassword").Text = "secret";
            Assert.True(((IValidatingPanel)panel).ValidStatement);
            OptionsDialogTests.Field<TextBox>(passwords, "passwordTextBox").Text = string.Empty;
            OptionsDialogTests.Field<TextBox>(passwords, "repeatPassword").Text = string.Empty;
            Assert.False(((IValidatingPanel)panel).ValidStatement);
        }

        [Fact]
        public void SyncAfterSignOutAsksTheHandlersToSignIn()
        {
            Assert.Null(m_program.SignIn(SignInStandIn.Email, SignInStandIn.Password));
            Assert.Null(m_program.SignOut());
            m_program.StoreCredentials(SignInStandIn.Email, SignInStandIn.Password);

            Assert.Null(m_program.Sync());
            Assert.Equal(1, m_program.AuthenticationAsked);
            Assert.Null(m_program.Sync());
            Assert.Equal(1, m_program.AuthenticationAsked);
        }

        [Fact]
        public void OptionsPageSignsInAndOutThroughTheService()
        {
            m_program.StoreCredentials(SignInStandIn.Email, SignInStandIn.Password);

            Assert.Equal("YouAreSignedIn: Signed in as " + SignInStandIn.Email + ", YouAreNotSignedIn", m_program.SignInAndOutOnTheOptionsPage());
            Assert.Equal(1, m_program.AuthenticationAsked);

            // AccountService is signed out, and the page cleared the stored credentials the handler uses.
            Assert.Equal("MIVEVOAuthenticationFailedException: Not signed in to the stored-settings service", m_program.Sync());
            Assert.Equal(2, m_program.AuthenticationAsked);
        }
    }
}
