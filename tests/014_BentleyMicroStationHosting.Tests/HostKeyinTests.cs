using Xunit;

namespace Hosting.Tests
{
    public class HostKeyinTests
    {
        [Fact]
        public void MdlLoadLoadsAnUnloadedAddInAgainAndItsKeyinsWork ()
        {
            string output = LoaderTests.RunHost ("mdl unload GCSDIALOG\nmdl load GCSDIALOG\ngeocoordinate paperscale correct 1:x\nexit\n");
            Assert.Contains ("Error: Not a paper scale: 1:x", output);
        }

        [Fact]
        public void KeyinsJoinedBySemicolonRunInTurn ()
        {
            string output = LoaderTests.RunHost ("mdl silentload GeoCoordinates;geocoordinate paperscale correct 1:x\nexit\n");
            Assert.Contains ("Error: Not a paper scale: 1:x", output);
            Assert.DoesNotContain ("Unknown keyin", output);
        }
    }
}
