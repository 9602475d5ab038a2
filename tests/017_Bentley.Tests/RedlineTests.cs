using Bentley.MicroStation.StartPoint;
using Xunit;

namespace StartPoint.Tests
{
    public class RedlineTests
    {
        [Fact]
        public void RedlineNamesFollowTheDesignFileType()
        {
            // The redline of a library DGN is a .rdl beside it; a DWG's is <name>_redline.dwg.
            Assert.Equal("plan.rdl", Utilities.GetDefaultRedFilename("http://server/site/Docs/plan.dgn"));
            Assert.Equal("plan_redline.dwg", Utilities.GetDefaultRedFilename("http://server/site/Docs/plan.dwg"));
            Assert.True(Utilities.IsRedLineType(Utilities.GetDefaultRedFilename("http://server/site/Docs/plan.dgn")));
            Assert.True(Utilities.IsRedLineType("c:\\work\\plan_redline.dwg"));
            Assert.False(Utilities.IsRedLineType("c:\\work\\plan.dwg"));
            Assert.Equal("http://server/site/Docs", Utilities.GetDefaultSPRedDirectory("http://server/site/Docs/plan.dgn"));
        }

        [Fact]
        public void RedlineCandidatePairsOnlyWithItsMastersType()
        {
            Assert.True(Utilities.IsValidRedLineCandidate("plan.dwg", "plan_redline.dwg"));
            Assert.True(Utilities.IsValidRedLineCandidate("plan.dgn", "plan.rdl"));
            Assert.False(Utilities.IsValidRedLineCandidate("plan.dgn", "plan_redline.dwg"));
            Assert.False(Utilities.IsValidRedLineCandidate("plan.dwg", "other_redline.dwg"));
            Assert.Equal("plan.dwg", Utilities.TrimRedlineSuffix("plan_redline.dwg"));
            Assert.Null(Utilities.TrimRedlineSuffix("plan.dwg"));
        }

        [Fact]
        public void MissingStringIsMarked()
        {
            Assert.Equal("XX-<NoSuchKey>-XX", Utilities.GetLocalizedString("NoSuchKey"));
            Assert.Null(Utilities.GetLocalizedString(null));
        }
    }
}
