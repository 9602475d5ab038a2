using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.CadInputQueue;
using Bentley.PrintPreparation;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace PrintPreparation.Tests
{
    /// <summary>
    /// The add-in loaded by the host's core with a frame configuration (two areas, two texts, an arrow); each job runs
    /// from its keyin and its messages are read from the output.
    /// </summary>
    public class PrintPreparationTests
    {
        internal static readonly string Directory = Path.Combine (Path.GetTempPath (), "printprep-" + Guid.NewGuid ().ToString ("N"));
        internal static readonly string FrameFile = Path.Combine (Directory, "frame.xml");
        private static bool s_loaded;

        internal const string Frame = @"<framecfg scaleFormat=""1:{0}"" coordFormat=""{0:F2}"" rotationFormat=""{0:F1}"">
  <files><seedmodel>templates\sheets.dgnlib\A3 Sheet</seedmodel></files>
  <areas>
    <area name=""Primary Viewport"" mode=""8"" scale=""500"" rotation=""30"" view=""2"">
      <point x=""10"" y=""10"" z=""0""/><point x=""300"" y=""10"" z=""0""/><point x=""300"" y=""200"" z=""0""/><point x=""10"" y=""200"" z=""0""/>
      <origin x=""2500.5"" y=""1200.25""/>
    </area>
    <area name=""Overview"" mode=""1"" scale=""5000"" rotation=""0"">
      <point x=""310"" y=""10"" z=""0""/><point x=""410"" y=""10"" z=""0""/><point x=""410"" y=""100"" z=""0""/><point x=""310"" y=""100"" z=""0""/>
    </area>
  </areas>
  <texts><text name=""Title"" value=""Site plan"" editable=""true""/><text name=""Date"" value=""2026""/></texts>
  <arrows><arrow/></arrows>
</framecfg>";

        internal static void Load ()
        {
            if (s_loaded)
                return;
            s_loaded = true;
            System.IO.Directory.CreateDirectory (Directory);
            File.WriteAllText (FrameFile, Frame);
            ModelReference.Active = new ModelReference ("Sheet");
            HostSession.DefineConfigurationVariable ("MS_PRINTPREP_FRAMECFG", FrameFile);
            HostSession.LoadAddIn (typeof (KeyinCommands).Assembly.Location);
        }

        /// <summary>Runs the keyins and returns what they printed.</summary>
        internal static string Run (params string[] keyins)
        {
            Load ();
            TextWriter original = Console.Out;
            StringWriter output = new StringWriter ();
            Console.SetOut (output);
            try
            {
                foreach (string keyin in keyins)
                    Assert.True (HostSession.ProcessKeyin (keyin), keyin);
            }
            finally
            {
                Console.SetOut (original);
            }
            return output.ToString ();
        }

        private static string Point (double x, double y)
        {
            TextWriter original = Console.Out;
            StringWriter output = new StringWriter ();
            Console.SetOut (output);
            try
            {
                CadInput.SendDataPoint (new DPoint3d (x, y, 0), 1);
            }
            finally
            {
                Console.SetOut (original);
            }
            return output.ToString ();
        }

        [Fact]
        public void Panel_DialogsOpenOnceAndClose ()
        {
            string output = Run ("printpreparation dialog open", "printpreparation toolbox show", "printpreparation dialog secondary", "printpreparation preview open");
            Assert.Equal (1, output.Split ('\n').Count (l => l.Trim () == "Dialog 10000 opened"));
            Assert.True (NativeDialogs.IsOpen (10000) && NativeDialogs.IsOpen (510000) && NativeDialogs.IsOpen (520000));

            output = Run ("printpreparation preview close", "printpreparation toolbox hide", "printpreparation dialog toggle", "printpreparation dialog close");
            Assert.Contains ("Dialog 520000 closed", output);
            Assert.False (NativeDialogs.IsOpen (520000));
            Assert.False (NativeDialogs.IsOpen (10000));
        }

        [Fact]
        public void Frames_PlacementMovesTheAreasToThePoint_SelectFindsTheArea ()
        {
            Run ("printpreparation panel reset", "printpreparation frame modify");
            Assert.Contains ("Frames rescanned: 2 areas", Point (0, 0));

            // Data points in master units, each taken once.
            string output = Run ("printpreparation frame place", "xy=1000,2000");
            Assert.Equal (1, output.Split ('\n').Count (l => l.Contains ("Frame placed at 1000, 2000: 2 areas, 2 texts, 1 arrows")));

            output = Run ("printpreparation frame secondary", "xy=1350,2050");
            Assert.Equal (1, output.Split ('\n').Count (l => l.Contains ("Area selected: Overview")));
            Assert.DoesNotContain ("Area selected", Run ("xy=0,0"));
        }

        [Fact]
        public void Frames_ResetRestartsThePlacementAndEndsTheSelection ()
        {
            Run ("printpreparation panel reset", "printpreparation frame place");
            Assert.Contains ("Native command > Enter data point", Run ("reset"));

            Run ("printpreparation frame secondary", "reset");
            Assert.DoesNotContain ("Area selected", Run ("xy=350,50"));
        }

        [Fact]
        public void FrameTexts_DataPointStoresTheTextsInTheUserTextFile ()
        {
            Run ("printpreparation panel reset", "printpreparation frame secondary", "xy=100,100");
            string textsFile = Path.ChangeExtension (FrameFile, ".texts.xml");
            File.Delete (textsFile);

            bool shown = false;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    timer.Stop ();
                    shown = Application.OpenForms.OfType<EditTextForm> ().Any (f => f.Visible);
                };
                timer.Start ();
                Run ("printpreparation text edit");
                for (int i = 0; i < 40 && timer.Enabled; i++)
                {
                    Application.DoEvents ();
                    System.Threading.Thread.Sleep (10);
                }
            }
            Assert.True (shown);
            Point (100, 100);

            XmlDocument texts = new XmlDocument ();
            texts.Load (textsFile);
            Assert.Equal ("Site plan", texts.SelectSingleNode ("FrameTexts/TextInfo[@key='Title']").InnerText);
            Assert.Null (texts.SelectSingleNode ("FrameTexts/TextInfo[@key='Date']"));
        }

        [Fact]
        public void Details_MarkedDetailIsHighlightedAndStored ()
        {
            string textsFile = Path.ChangeExtension (FrameFile, ".texts.xml");
            File.WriteAllText (textsFile, "<FrameTexts><TextInfo key=\"Details_1_2\">1</TextInfo></FrameTexts>");
            Run ("printpreparation panel reset");

            Run ("printpreparation detail mark");
            MarkDetailCommand command = Application.OpenForms.OfType<MarkDetailCommand> ().Single ();
            Point (0, 0);

            XmlDocument texts = new XmlDocument ();
            texts.Load (textsFile);
            Assert.Equal ("1", texts.SelectSingleNode ("FrameTexts/TextInfo[@key='Details_1_2']").InnerText);
            Assert.Null (texts.SelectSingleNode ("FrameTexts/TextInfo[@key='Details_2_1']"));
        }

        [Fact]
        public void BatchSheet_MakesTheSheetFromTheSeedModelAndReportsTheAreas ()
        {
            string batch = Path.Combine (Directory, "batch.xml");
            File.WriteAllText (batch, Frame);
            string output = Run ("printpreparation workflow runbatch " + batch);

            Assert.Contains ("Batch: sheet A3 Sheet from templates\\sheets.dgnlib\\A3 Sheet", output);
            Assert.Contains ("Area Primary Viewport: mode 8, scale 1:500, rotation 30.0, origin 2500.50, 1200.25", output);
            Assert.Equal ("A3 Sheet", ModelReference.Active.Name);

            Assert.Contains ("Batch: file not found", Run ("printpreparation workflow runbatch " + Path.Combine (Directory, "none.xml")));
        }

        [Fact]
        public void WriteConfig_WritesTheFrameConfigurationBack ()
        {
            string written = Path.Combine (Directory, "written.xml");
            Run ("printpreparation panel reset", "printpreparation writexmlconfig " + written);

            XmlDocument config = new XmlDocument ();
            config.Load (written);
            XmlElement area = (XmlElement) config.SelectSingleNode ("framecfg/areas/area[@name='Primary Viewport']");
            Assert.Equal ("8", area.GetAttribute ("mode"));
            Assert.Equal ("500", area.GetAttribute ("scale"));
            Assert.Equal ("30", area.GetAttribute ("rotation"));
            Assert.Equal (4, area.SelectNodes ("point").Count);
            Assert.Equal ("2500.5", ((XmlElement) area.SelectSingleNode ("origin")).GetAttribute ("x"));
            Assert.Equal ("Site plan", ((XmlElement) config.SelectSingleNode ("framecfg/texts/text[@name='Title']")).GetAttribute ("value"));
            Assert.Equal (1, config.SelectNodes ("framecfg/arrows/arrow").Count);
        }

        [Fact]
        public void Editor_ArrowEndGroupAndRemapKeys ()
        {
            Run ("printpreparation panel reset");
            Assert.Contains ("Editor: 5 keys remapped", Run ("printpreparation editor remapkeys"));
            Assert.Contains ("Editor: arrow 6 added", Run ("printpreparation editor arrow"));
            Assert.Contains ("Editor: group ended (2 areas, 2 texts, 2 arrows)", Run ("printpreparation editor endgroup"));
        }

        [Fact]
        public void PrintCommands_PlotPrintsEachAreaThroughThePrintStackAndTheRestReport ()
        {
            string design = Path.Combine (Directory, "sheet.dgn");
            File.WriteAllText (design, string.Empty);
            string plot = Path.Combine (Directory, "sheet.plt");
            string output = Run ("RD=" + design, "printpreparation panel reset", "printpreparation print plot " + plot, "printpreparation print query", "printpreparation print bmpscan", "printpreparation print nothing");

            // Each area is a CAD print definition of the sheet, printed by the print engine to its own file.
            Assert.Contains ("Plot: area Overview printed to " + Path.Combine (Directory, "sheet-2.plt"), output);
            Assert.Contains ("Plot: 2 areas printed", output);
            string first = File.ReadAllText (Path.Combine (Directory, "sheet-1.plt"));
            Assert.StartsWith ("PLOT 1\nPAGE 1\nSourceFile=" + design + "\nMasterModelName=" + ModelReference.Active.Name + "\nViewIndex=2\nOriginX=2500.5\nOriginY=1200.25\nSizeX=290\nSizeY=190\nRotation=30\nScaleMU=500\nScalePU=1\n", first);
            Assert.EndsWith ("ENDPAGE\nENDPLOT\n", first);
            Assert.Contains ("\nScaleMU=5000\n", File.ReadAllText (Path.Combine (Directory, "sheet-2.plt")));
            Assert.Contains ("Plot: ready, 2 areas", output);
            Assert.Contains ("Print preparation: command not available in this session", output);
            Assert.Contains ("Print: unknown command nothing", output);

            // A design file that is not there cannot be printed: nothing is written.
            string missing = Path.Combine (Directory, "missing.plt");
            output = Run ("RD=" + Path.Combine (Directory, "none.dgn"), "printpreparation print plot " + missing, "RD=" + design);
            Assert.Contains ("Plot: printing failed", output);
            Assert.False (File.Exists (Path.Combine (Directory, "missing-1.plt")));
        }
    }
}
