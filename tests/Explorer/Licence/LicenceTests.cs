using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using TextData;
using Xunit;

namespace Tests.Explorer.Licence
{
    public class LicenceTests : IClassFixture<LicenceStandIn>
    {
        private const string Email = "jane.doe@example.com";
        private const string Key = "KEY-7731-QX";
        private readonly LicenceStandIn m_standIn;

        public LicenceTests(LicenceStandIn standIn)
        {
            m_standIn = standIn;
            m_standIn.ClearRequests();
        }

        // The option names are hidden strings, so the command line runs on their placeholders:
        // e-mail, key, trial and help share one name and offline and response another; the first
        // option of a name takes the argument.
        [Fact]
        public void CommandLineWithoutArgumentsPrintsTheSyntax()
        {
            string output = m_standIn.Program.RunCommandLine();

            Assert.StartsWith(StringTable.CachedString76() + Environment.NewLine, output);
            Assert.Equal(6, output.Split('\n').Count(line => line.StartsWith("  _")));
            Assert.Contains(StringTable.CachedString97(), output);
            Assert.Empty(m_standIn.Requests());
        }

        [Fact]
        public void CommandLineActivationWithoutKeyPrintsItsError()
        {
            string output = m_standIn.Program.RunCommandLine(StringTable.CachedString77(), Email);

            Assert.Equal(StringTable.CachedString75() + StringTable.CachedString99(), output.Trim());
        }

        [Fact]
        public void CommandLineOfflineRequestWithoutKeyPrintsItsError()
        {
            string output = m_standIn.Program.RunCommandLine(StringTable.CachedString86());

            Assert.Equal(StringTable.CachedString75() + StringTable.CachedString109(), output.Trim());
            Assert.Empty(m_standIn.Requests());
        }

        [Fact]
        public void AboutBoxShowsProductVersionAndTheLicenceState()
        {
            string[] texts = m_standIn.Program.ShowAboutBox().Split('|');

            Assert.Equal("About Tordafen Explorer PRO", texts[0]);
            Assert.Equal(new[] { "Tordafen Explorer PRO", "Version " + typeof(ActivationProduct).Assembly.GetName().Version, "Not activated" },
                texts[1].Split(new[] { Environment.NewLine }, StringSplitOptions.None).Take(3));
        }

        [Fact]
        public void RefusedActivationLeavesTheProductUnregistered()
        {
            string result = m_standIn.Program.Activate(Email, Key);

            Assert.Equal("False The activation service does not know this licence key, or it is not activated on this computer.", result);
            Assert.False(m_standIn.Program.IsRegisteredWith(Email, Key));
            Assert.Equal(new[] { "GetActivationKey", "CanActivateWithThisVersion" }, m_standIn.Requests().Select(r => r.Split(' ')[0]));
        }

        [Fact]
        public void OfflineRequestCodeNamesTheActivationAndThePastedResponseIsRefused()
        {
            string request = m_standIn.Program.GetActivationRequest(Email, Key);

            string[] lines = Encoding.UTF8.GetString(Convert.FromBase64String(request)).Split('\n');
            Assert.Equal(new[] { Email, Key, Environment.MachineName }, lines.Take(3));
            Assert.False(m_standIn.Program.ActivateOffline(Email, Key, "QUJDRA=="));
            Assert.False(m_standIn.Program.IsRegisteredWith(Email, Key));
            Assert.Contains("'code': 'QUJDRA=='", m_standIn.Requests()[0]);
        }

        [Fact]
        public void TrialRequestIsRefusedByTheTrialService()
        {
            Assert.Equal(LicenseStatus.NotRequested, m_standIn.Program.GetStatus());
            Assert.Equal(" Trial refused for " + Email + ": this licence service issues no trial licences.", m_standIn.Program.RequestTrial(Email).Substring(5));
        }

        [Fact]
        public void TrialStateIsUnavailableWithoutTheService()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            AppDomain domain = LicenceStandIn.CreateDomain(port);
            try
            {
                var program = (LicenceProgram)domain.CreateInstanceAndUnwrap(typeof(LicenceProgram).Assembly.FullName, typeof(LicenceProgram).FullName);
                Assert.Equal(LicenseStatus.Unavailable, program.GetStatus());
                Assert.False(program.IsRegisteredWith(Email, Key));
            }
            finally
            {
                LicenceStandIn.Unload(domain);
            }
        }

        [Fact]
        public void MalformedEmailIsRefusedBeforeAnythingIsSent()
        {
            Assert.Equal("False 'jane.doe@example' is not a valid e-mail address.", m_standIn.Program.Activate("jane.doe@example", Key));
            Assert.Empty(m_standIn.Requests());
        }

        [Theory]
        [InlineData("jane.doe@example.com", true)]
        [InlineData("", false)]
        [InlineData("jane.doe.example.com", false)]
        [InlineData("jane@doe@example.com", false)]
        [InlineData("jane doe@example.com", false)]
        [InlineData("jane@example", false)]
        public void EmailCheck(string email, bool valid)
        {
            Assert.Equal(valid, LicenseChecker<ActivationProduct>.IsValidEmail(email));
        }
    }
}
