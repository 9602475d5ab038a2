using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Xunit;

namespace Bentley.PointCloud.Tests
{
    /// <summary>POINTCLOUD IMPORTDATA and POINTCLOUD EXPORT: their dialogs answered by a timer, as a user would.</summary>
    public class ImportExportTests
    {
        public ImportExportTests ()
        {
            Host.Load ();
        }

        internal static IEnumerable<Control> All (Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All (child))
                    yield return grandChild;
            }
        }

        /// <summary>Runs the keyin while a timer does what answer says to the first open form of type T.</summary>
        internal static string Answer<T> (string keyin, Action<T> answer) where T : Form
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T> ().FirstOrDefault ();
                if (null == form)
                    return;
                timer.Stop ();
                answer (form);
            };
            StringWriter output = new StringWriter ();
            TextWriter console = Console.Out;
            Console.SetOut (output);
            try
            {
                timer.Start ();
                Assert.True (HostSession.ProcessKeyin (keyin));
            }
            finally
            {
                timer.Dispose ();
                Console.SetOut (console);
            }
            return output.ToString ();
        }

        [Fact]
        public void ImportReadsTheTextFilesPointsIntoAnAttachment ()
        {
            string file = Path.Combine (Path.GetTempPath (), "j5_import.xyz");
            File.WriteAllText (file, "1 2 3\n-4 5.5 6\nnot a point\n7 -8 9\n");
            Answer<ModelImportForm> ("POINTCLOUD IMPORTDATA", form =>
            {
                All (form).OfType<TextBox> ().Single (t => "Filename" == t.Name).Text = file;
                All (form).OfType<Button> ().Single (b => "BrowseModels" == b.Name).PerformClick ();
            });
            PointCloudElement cloud = ModelReference.Active.Elements.OfType<PointCloudElement> ().Last ();
            Assert.Equal (Path.GetFullPath (file), cloud.FileName);
            Assert.Equal (3, cloud.NumPoints);
            Assert.Equal (-4.0, cloud.LowerExtent.X);
            Assert.Equal (9.0, cloud.UpperExtent.Z);
        }

        [Fact]
        public void ImportOfAMissingFileKeepsTheDialogOpenAndAddsNothing ()
        {
            int before = ModelReference.Active.Elements.Count;
            Answer<ModelImportForm> ("POINTCLOUD IMPORTDATA", form =>
            {
                All (form).OfType<TextBox> ().Single (t => "Filename" == t.Name).Text = "/nonexistent/none.xyz";
                All (form).OfType<Button> ().Single (b => "BrowseModels" == b.Name).PerformClick ();
                Assert.True (form.Visible);
                form.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal (before, ModelReference.Active.Elements.Count);
        }

        [Fact]
        public void ExportDialogReportsTheChosenFormatAndDensity ()
        {
            string output = Answer<ExportForm> ("POINTCLOUD EXPORT", form =>
            {
                All (form).OfType<ComboBox> ().Single ().SelectedIndex = 2;
                All (form).OfType<NumericUpDown> ().Single ().Value = 40;
                All (form).OfType<Button> ().Single (b => DialogResult.OK == b.DialogResult).PerformClick ();
            });
            Assert.Contains ("XYZ, 40%", output);
        }
    }
}
