using Bentley.MicroStation.StartPoint;
using Xunit;

namespace StartPoint.Tests
{
    public class LicensingTests
    {
        [Fact]
        public void LicenceCheckRefuses()
        {
            Assert.False(Licensing.CheckLicense(null));
        }
    }
}
