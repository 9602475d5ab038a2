using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.SolriDor.Print;
using Bentley.Print;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    /// <summary>
    /// The publisher's path: a print engine prints or previews a CAD definition through the CAD print handler.
    /// </summary>
    public class PrintEngineTests
    {
        private static readonly string s_directory = Path.Combine(Path.GetTempPath(), "printengine-" + Guid.NewGuid().ToString("N"));

        static PrintEngineTests()
        {
            Directory.CreateDirectory(s_directory);
            File.WriteAllText(Path.Combine(s_directory, "site.dgn"), string.Empty);
            Environment.SetEnvironmentVariable("MS_DEF", s_directory + Path.DirectorySeparatorChar);
            HostSession.DefineConfigurationVariable("MS_DEF", s_directory + Path.DirectorySeparatorChar);
            HostSession.ProcessKeyin("rd=" + Path.Combine(s_directory, "site.dgn"));
            ModelReference.Active = new ModelReference("Site");
        }

        private static CadPrintDefinition CreateDefinition()
        {
            CadPrintDefinition definition = new CadPrintDefinition(new TestPrintSet());
            Assert.True(definition.InitializePrintDefinition(new FileSpec("site.dgn"), null));
            return definition;
        }

        [Fact]
        public void PrintAndPreview_WriteThePlotAndReportStatus()
        {
            CadPrintDefinition definition = CreateDefinition();
            string output = Path.Combine(s_directory, "site.plt");
            List<int> percents = new List<int>();
            PrintEngine engine = new PrintEngine();
            engine.OnStatus += status => percents.Add(status.PercentComplete);

            Assert.True(engine.Print(null, definition, null, null, output, false, 60, 2));

            string plot = File.ReadAllText(output);
            Assert.StartsWith("PLOT 2\nPAGE 1\n", plot);
            Assert.Contains("MasterModelName=Site\n", plot);
            Assert.Equal(new[] { 0, 100 }, percents);

            byte[] graphics = null;
            bool wasGeometryOutput;
            engine.OnPreviewGraphics += bytes => graphics = bytes;
            Assert.True(engine.Preview(IntPtr.Zero, definition, null, null, new DPoint2d(0.5, 0.5), 60, out wasGeometryOutput));
            Assert.True(wasGeometryOutput);
            Assert.Contains("SCALE 0.5 0.5\n", Encoding.ASCII.GetString(graphics));
            engine.Close();
            definition.Close();
        }

        [Fact]
        public void Print_CancelledWhileRunning_FailsWithoutOutput()
        {
            CadPrintDefinition definition = CreateDefinition();
            string output = Path.Combine(s_directory, "cancelled.plt");
            PrintEngine engine = new PrintEngine();
            engine.OnStatus += status => PrintEngine.CancelGlobal();

            Assert.False(engine.Print(null, definition, null, null, output, false, 60, 1));

            Assert.False(File.Exists(output));
            engine.Close();
            definition.Close();
        }
    }
}
