using System;
using System.IO;
using System.Text;
using Bentley.Interop.MicroStationDGN;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;
using Bentley.Internal.MicroStation;
using PrintprepInterop;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace PrintprepInterop.Tests
{
    /// <summary>
    /// A script's path: the print preparation add-in is loaded by the host with a frame configuration, and the interop
    /// object answers from it through the interop library.
    /// </summary>
    public class PrintprepTests
    {
        private static readonly string s_directory = Path.Combine (Path.GetTempPath (), "printprep-interop-" + Guid.NewGuid ().ToString ("N"));

        static PrintprepTests ()
        {
            Directory.CreateDirectory (s_directory);
            string frame = Path.Combine (s_directory, "frame.xml");
            File.WriteAllText (frame, @"<framecfg scaleFormat=""1:{0}"" coordFormat=""{0:F2}"" rotationFormat=""{0:F1}"">
  <areas>
    <area name=""Primary Viewport"" mode=""8"" scale=""500"" rotation=""90"" view=""2"">
      <point x=""10"" y=""20"" z=""0""/><point x=""110"" y=""20"" z=""0""/><point x=""110"" y=""70"" z=""0""/><point x=""10"" y=""70"" z=""0""/>
    </area>
    <area name=""Overview"" mode=""1"" scale=""5000""><point x=""0"" y=""0""/><point x=""5"" y=""5""/></area>
  </areas>
  <texts><text name=""Title"" value=""Site plan""/></texts>
  <arrows><arrow/><arrow/></arrows>
</framecfg>");
            ModelReference.Active = new ModelReference ("Sheet");
            HostSession.DefineConfigurationVariable ("MS_PRINTPREP_FRAMECFG", frame);
            HostSession.LoadAddIn (typeof (Bentley.PrintPreparation.KeyinCommands).Assembly.Location);
        }

        [Fact]
        public void Interop_AnswersFromTheActiveFrameConfigurationAndSavesThePdf ()
        {
            IPrintprep printprep = new IPrintprep ();
            Assert.Equal ("1:{0}", printprep.ScaleFormat);
            printprep.RotationFormat = "{0:F3}";
            Assert.Equal ("{0:F3}", printprep.RotationFormat);
            Assert.Equal (2, printprep.ViewportCount);
            Assert.Equal (1, printprep.TextCount);
            Assert.Equal (2, printprep.ArrowCount);

            int key = printprep.GetViewportByName ("Primary Viewport");
            Assert.NotEqual (0, key);
            Assert.Equal (key, printprep.GetViewportByIndex (0));
            Assert.Equal (0, printprep.GetViewportByName ("None"));

            int mode = 0, view = 0;
            double scale = 0, rotation = 0;
            Point3d center = new Point3d (), delta = new Point3d ();
            IntPtr model = IntPtr.Zero;
            printprep.GetViewportInfo (ref mode, ref scale, ref center, ref delta, ref rotation, ref view, ref model, key);
            Assert.Equal (8, mode);
            Assert.Equal (500, scale);
            Assert.Equal (60, center.X, 6);
            Assert.Equal (45, center.Y, 6);
            Assert.Equal (100, delta.X, 6);
            Assert.Equal (50, delta.Y, 6);
            Assert.Equal (90, rotation, 6);
            Assert.Equal (2, view);

            string pdf = Path.Combine (s_directory, "sheet.pdf");
            printprep.SavePdf (pdf, false);
            string text = File.ReadAllText (pdf, Encoding.ASCII);
            Assert.StartsWith ("%PDF-1.4", text);
            Assert.Contains ("10 20 100 50 re S", text);
            Assert.Contains ("(Primary Viewport) Tj", text);
        }
    }
}
