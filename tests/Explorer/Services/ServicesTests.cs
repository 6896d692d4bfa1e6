using Xunit;

namespace Tests.Explorer.Services
{
    public class ServicesTests : IClassFixture<ServiceServers>
    {
        private static readonly string[] Address = { "Example Corp", "Jane Roe", "123 Any Street", "Anytown", "WA", "91011", "206-555-1000", "USA", "jane@example.com" };
        private readonly ServicesProgram m_program;

        public ServicesTests(ServiceServers servers)
        {
            m_program = servers.Program;
        }

        [Fact]
        public void GlacierRetrievalPolicyIsSetPerRegionAndAnInvalidRateRefused()
        {
            Assert.Equal("BytesPerHour 10485760", m_program.SetRetrievalPolicy("eu-west-1", "BytesPerHour", 10));
            Assert.Equal("refused; BytesPerHour 10485760", m_program.SetRetrievalPolicy("eu-west-1", "BytesPerHour", 0));
        }

        [Fact]
        public void ImportJobFromTheWizardIsListedWithItsStatusAndManifest()
        {
            string jobId = m_program.CreateImportJob(ServiceServers.SignedUpKey, "import-bucket", Address);
            string listed = m_program.ListJobs(ServiceServers.SignedUpKey, "import-bucket");
            Assert.StartsWith(jobId + " Import", listed);
            Assert.Contains("=Pending", listed);
            Assert.Contains("bucket: import-bucket", listed);
            Assert.Contains("    name: Jane Roe\n    company: Example Corp\n    street1: 123 Any Street\n    city: Anytown", listed);

            // A field changed after the preview was accepted reaches the manifest.
            Assert.Contains("    company: Example Corp\n", m_program.CreateImportJob(ServiceServers.SignedUpKey, "import-bucket", Address, true));
        }

        [Fact]
        public void AccountNotSignedUpForImportExportIsTold()
        {
            Assert.Equal("ErrorNotSignedUpForImportExport", m_program.CreateImportJob("not-signed-up", "other-bucket", Address));
        }

        [Fact]
        public void ChildAccountIsAddedAndAChildMayNotManageChildAccounts()
        {
            Assert.Equal("child@example.com", m_program.AddChildAccount("master@example.com", "child@example.com", "child-pass"));
            Assert.Equal("You are not authorized to manage child accounts", m_program.OpenChildAccounts("child@example.com", "child-pass"));
        }

        [Fact]
        public void AzureLoggingAndMetricsAreSetThroughTheirPages()
        {
            Assert.Equal("read False write True delete True kept 7; metrics True apis True kept 30", m_program.SetAzureLoggingAndMetrics());
        }

        [Fact]
        public void OpenStackContainerIsMadeInTheChosenRegionAndOpenedFromThePane()
        {
            Assert.Equal("RegionOne: RegionTwo:archive; pane: archive (0 Items)", m_program.CreateContainerInRegion("archive", "RegionTwo"));
        }
    }

    /// <summary>
    /// In a domain of its own: under Mono, once a SOAP client exists, the domain's later reads of
    /// its settings find none.
    /// </summary>
    public class SgUsersTests : IClassFixture<ServiceServers>
    {
        private readonly ServicesProgram m_program;

        public SgUsersTests(ServiceServers servers)
        {
            m_program = servers.Program;
        }

        [Fact]
        public void SgUserIsAddedWithPermissionsAndRemoveOffUntilARowIsSelectedAndGivenWriteOnABucket()
        {
            Assert.Equal("False False; False False; user@example.com|photos 39", m_program.AddSgUserAndAllowWrite("user@example.com", "photos"));
        }
    }
}
