using System;
using System.IO;
using Bentley.PrintPreparation;
using Xunit;

namespace PrintPreparation.Tests
{
    /// <summary>
    /// The scale list the host's configuration names (MS_GEOXFM_BORDER_SCALE_DOMAINLIST_FILE): each scale's value is
    /// its design units over its paper units converted into design units; a text is found within 0.1 %.
    /// </summary>
    public class ScaleListTests
    {
        [Fact]
        public void ScaleList_ConvertsUnitsAndMatchesWithinATenthPercent ()
        {
            string file = Path.Combine (Path.GetTempPath (), "scales-" + Guid.NewGuid ().ToString ("N") + ".xml");
            File.WriteAllText (file, @"<Scales>
  <scale DisplayName=""1:500"" name=""500"" PaperUnitName=""Millimeters"" NumPaperUnits=""2"" DgnUnitName=""Meters"" NumDgnUnits=""1.0"" />
  <scale DisplayName=""1:1200"" name=""1200"" PaperUnitName=""IN"" NumPaperUnits=""1"" DgnUnitName=""Feet"" NumDgnUnits=""100"" />
</Scales>");
            Environment.SetEnvironmentVariable ("MS_GEOXFM_BORDER_SCALE_DOMAINLIST_FILE", file);

            Assert.False (ScaleList.IsStandardList ());
            Assert.Equal ("1:500", ScaleList.GetScaleText (500.4));
            Assert.Null (ScaleList.GetScaleText (501));
            Assert.Equal ("1:1200", ScaleList.GetScaleText (1200));
            Assert.Null (ScaleList.GetScaleText (0));
        }
    }
}
