using Bentley.Internal.MicroStation;
using Bentley.MicroStation;
using Bentley.MicroStation.Rendering;
using Xunit;

namespace MPTools.Tests
{
    public class MPToolsTests
    {
        [Fact]
        public void LoadsAndRunsTheToolsNativeMain ()
        {
            AddIn addIn = HostSession.LoadAddIn (typeof (Bentley.MicroStation.Rendering.MPTools).Assembly.Location);
            Assert.IsType<Bentley.MicroStation.Rendering.MPTools> (addIn);
            Assert.True (HostSession.IsAddInLoaded ("MPTOOLS"));
        }
    }
}
