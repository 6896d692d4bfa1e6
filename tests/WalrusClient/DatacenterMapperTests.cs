using TorbeRo.WalrusClient.Walrus;
using Xunit;

namespace Tests.WalrusClient
{
    public class DatacenterMapperTests
    {
        [Theory]
        [InlineData(Datacenter.US, "US")]
        [InlineData(Datacenter.EU, "EU")]
        [InlineData(Datacenter.US_WEST_1, "us-west-1")]
        public void KnownRegionsRoundTrip(Datacenter datacenter, string region)
        {
            Assert.Equal(region, DatacenterMapper.ToRegionName(datacenter));
            Assert.Equal(datacenter, DatacenterMapper.ParseDatacenter(region.ToLowerInvariant()));
        }

        [Fact]
        public void EmptyIsUsAndUnrecognisedIsUnknown()
        {
            Assert.Equal(Datacenter.US, DatacenterMapper.ParseDatacenter(""));
            Assert.Equal(Datacenter.Unknown, DatacenterMapper.ParseDatacenter("mars"));
            Assert.Equal("Unknown", DatacenterMapper.ToRegionName(Datacenter.Unknown));
        }
    }
}
