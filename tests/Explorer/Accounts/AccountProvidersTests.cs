using System;
using Xunit;

namespace Tests.Explorer.Accounts
{
    /// <summary>
    /// Each account type ConnectionFactory routes, opened as a pane opens it, against its server or
    /// stand-in.
    /// </summary>
    public class AccountProvidersTests : IClassFixture<AccountServers>
    {
        private readonly AccountServers m_servers;

        public AccountProvidersTests(AccountServers servers)
        {
            m_servers = servers;
        }

        [Theory]
        [InlineData("Amazon", "folder, hello.txt")]
        [InlineData("Walrus", "folder, hello.txt")]
        [InlineData("Dunkel", "folder, hello.txt")]
        [InlineData("Scality", "folder, hello.txt")]
        [InlineData("Glacier", "hello.txt, more.txt")]
        [InlineData("LeoNovus", "hello.txt, more.txt")]
        [InlineData("B2", "folder, hello.txt")]
        [InlineData("CloudDrive", "folder, hello.txt")]
        [InlineData("OpenStack", "folder, hello.txt")]
        [InlineData("Ftp", "folder, hello.txt")]
        [InlineData("Sftp", "folder, hello.txt")]
        public void EachRoutedAccountTypeListsTheTwoItemsItWasGiven(string kind, string items)
        {
            int port = kind == "B2" || kind == "CloudDrive" ? 0 : kind == "OpenStack" ? m_servers.Swift : kind == "Ftp" ? m_servers.Ftp : kind == "Sftp" ? m_servers.Sftp : m_servers.Moto;
            string user = kind == "Ftp" ? AccountServers.FtpUser : kind == "Sftp" ? Environment.UserName : "swift-user";
            string secret = kind == "Ftp" ? AccountServers.FtpPassword : kind == "Sftp" ? m_servers.SftpKey : "swift-key";
            AppDomain domain;
            AccountsProgram program = m_servers.CreateProgram(out domain);
            try
            {
                Assert.Equal(items + ": hello", program.GiveTwoAndList(kind, port, user, secret));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
