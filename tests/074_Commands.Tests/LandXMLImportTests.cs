using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace Bentley.DTM.Commands.Tests
{
    /// <summary>The LandXML import: the surface names of a file, the dialog that picks them, and a logged import's rows.</summary>
    public unsafe class LandXMLImportTests
    {
        private static string Write (string name, string xml)
        {
            string path = Path.Combine (Path.GetTempPath (), name);
            File.WriteAllText (path, xml);
            return path;
        }

        /// <summary>An importer block on the file: its name list at 0, the path at 12, the linear unit at 16.</summary>
        private static LandXMLImporter* Importer (string path)
        {
            LandXMLImporter* importer = (LandXMLImporter*)Marshal.AllocHGlobal (sizeof (LandXMLImporter));
            Module1.AllocListHandle ((StringListRoot*)importer);
            Module1.AllocStringHandle ((StringRoot*)&((sbyte*)importer)[12]);
            Module1.AllocStringHandle ((StringRoot*)&((sbyte*)importer)[16]);
            Module1.SetStringHandle ((StringRoot*)&((sbyte*)importer)[12], path);
            return importer;
        }

        private static string[] Rows (IEnumerable<LandXMLImportForm.SurfaceData> rows)
        {
            return rows.Select (r => r.Surface + "|" + r.OriginalSurface + "|" + r.ElementTemplate).ToArray ();
        }

        /// <summary>A click on the row's Import box, as the grid gives it to the cell.</summary>
        private static void ClickImport (DataGridView grid, int row)
        {
            grid.CurrentCell = grid.Rows[row].Cells[0];
            typeof (DataGridView).GetMethod ("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (grid, new object[] { new DataGridViewCellEventArgs (0, row) });
        }

        [Fact]
        public void TheDialogListsTheFilesSurfacesAndImportsTheCheckedOnes ()
        {
            string path = Write ("074-surfaces.xml", "<LandXML version=\"1.2\"><Units><Metric linearUnit=\"meter\"/></Units>" +
                "<Surfaces><Surface name=\"EG\"><Definition surfType=\"TIN\"/></Surface><Surface name=\"FG\"/></Surfaces></LandXML>");
            LandXMLImporter* importer = Importer (path);
            List<string> names = Module1.GetSurfaceNames (importer);
            Assert.Equal (new[] { "EG", "FG" }, names);
            Assert.Equal ("meter", Module1.GetStringHandle ((StringRoot*)&((sbyte*)importer)[16]));
            Module1.SurfaceFilterImporter = importer;
            Assert.True (Module1.ContainsSurface (importer, "FG"));
            Assert.False (Module1.ContainsSurface (importer, "fg"));

            using (LandXMLImportForm form = new LandXMLImportForm (names.ToArray ()))
            {
                form.Show ();
                DataGridView grid = form.Controls.OfType<DataGridView> ().Single ();
                Button import = (Button)form.AcceptButton;
                Assert.Equal (new[] { "EG|EG|(None)", "FG|FG|(None)" }, Rows (form.SelectedSurfaces));
                Assert.True (import.Enabled);
                ClickImport (grid, 0);
                Assert.True (import.Enabled, "one box still checked");
                ClickImport (grid, 1);
                Assert.False (import.Enabled, "no box checked");
                ClickImport (grid, 1);
                Assert.True (import.Enabled);
                grid.EndEdit ();
                Assert.Equal (new[] { "FG|FG|(None)" }, Rows (form.SelectedSurfaces));
            }
        }

        [Fact]
        public void ALoggedImportGivesTheSurfacesWithTheirTemplatesOrNone ()
        {
            string path = Write ("074-imported.xml", "<Import><LandXMLFile Path=\"c:\\\\survey\\\\site.xml\"/>" +
                "<Surface Name=\"EG\" ElementTemplate=\"Terrain\\\\Existing\"/><Surface/><Surface Name=\"FG\"/></Import>");
            LandXMLLoggedImport logged = LandXMLLoggedImport.CreateParsed (path);
            Assert.Equal ("c:\\\\survey\\\\site.xml", logged.FileName);
            Assert.Equal (new[] { "EG|EG|Terrain\\\\Existing", "FG|FG|(None)" }, Rows (logged.Surfaces));
            Assert.Null (LandXMLLoggedImport.CreateParsed (path + ".missing"));
        }
    }
}
