using Teigha.DatabaseServices;
using Xunit;

namespace Teigha.Tests
{
    // A dimension's style-backed values, read from and written back to its style data in the native engine stand-in.
    public class DimensionTests
    {
        [Fact]
        public void StyleValuesAreReadAndWrittenBackWhole ()
        {
            using (var dim = new AlignedDimension ()) {
                Assert.Equal (0.09, dim.CenterMarkSize);          // the default style's DIMCEN
                Assert.Equal (DimensionCenterMarkType.Mark, dim.CenterMarkType);
                dim.Dimcen = -0.25;
                Assert.Equal (DimensionCenterMarkType.Line, dim.CenterMarkType);
                dim.Dimcen = 0;
                Assert.Equal (DimensionCenterMarkType.None, dim.CenterMarkType);

                dim.Dimadec = 3;
                dim.Dimtxt = 2.5;
                dim.Dimalt = true;
                Assert.Equal (3, dim.Dimadec);                    // each setter wrote the whole record back
                Assert.Equal (2.5, dim.Dimtxt);
                Assert.True (dim.Dimalt);
                Assert.Equal (25.4, dim.GetDimstyleData ().Dimaltf);
            }
        }

        [Fact]
        public void ZeroSuppressionFlagsKeepTheOtherBits ()
        {
            using (var dim = new AlignedDimension ()) {
                Assert.True (dim.SuppressZeroFeet);               // DIMZIN 0: zero feet and zero inches suppressed
                Assert.True (dim.SuppressZeroInches);
                dim.SuppressLeadingZeros = true;
                dim.SuppressZeroInches = false;
                Assert.Equal (4 | 3, dim.Dimzin);                // 3: zero inches kept, zero feet still suppressed
                Assert.True (dim.SuppressZeroFeet);
                dim.SuppressZeroFeet = false;
                Assert.Equal (4 | 1, dim.Dimzin);
                dim.SuppressAngularTrailingZeros = true;
                Assert.Equal (2, dim.Dimazin);
                dim.AltToleranceSuppressTrailingZeros = true;
                Assert.Equal (8, dim.Dimalttz);
            }
        }

        [Fact]
        public void PrefixAndSuffixShareTheDimpostText ()
        {
            using (var dim = new AlignedDimension ()) {
                dim.Suffix = "mm";
                Assert.Equal ("<>mm", dim.Dimpost);
                dim.Prefix = "R";
                Assert.Equal ("R<>mm", dim.Dimpost);
                Assert.Equal ("R", dim.Prefix);
                dim.AlternatePrefix = "A";                        // no marker when the text was empty
                Assert.Equal ("A", dim.Dimapost);
                Assert.Equal ("", dim.AlternateSuffix);
            }
        }
    }
}
