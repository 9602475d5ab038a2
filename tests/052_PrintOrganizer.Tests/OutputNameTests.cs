using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Xunit;

namespace PrintOrganizer.Tests
{
    /// <summary>The files a printed set writes, run from the organizer's keyins.</summary>
    public class OutputNameTests : IDisposable
    {
        public void Dispose ()
        {
            PrintOrganizerTests.Run ("printorganizer exit");
        }

        /// <summary>
        /// Prints a set of north.dgn and south.dgn after the keyins, a file for each definition unless they say otherwise,
        /// into a folder of its own (the destination, and MS_PLTFILES for a single job's file); the names of the files written there.
        /// </summary>
        private static string[] Print (string name, params string[] keyins)
        {
            string output = Path.Combine (PrintOrganizerTests.Directory, name);
            Directory.CreateDirectory (output);
            HostSession.DefineConfigurationVariable ("MS_PLTFILES", output);
            string north = PrintOrganizerTests.Design ("north.dgn"), south = PrintOrganizerTests.Design ("south.dgn");
            Assert.True (HostSession.ProcessKeyin ("rd=" + north));
            PrintOrganizerTests.Run (new[] { "printorganizer new", "printorganizer addfile " + north, "printorganizer addfile " + south, "printorganizer setsubmitas separate",
                                             "printorganizer setprintdestination " + output }.Concat (keyins).Concat (new[] { "printorganizer print all" }).ToArray ());
            return Directory.GetFiles (output).Select (Path.GetFileName).OrderBy (f => f).ToArray ();
        }

        // A standard name that says "design name" names the design file, without its folder or extension.
        [Fact]
        public void DesignNameIsTheFileName ()
        {
            Assert.Equal (new[] { "1-north.pdf", "2-south.pdf" }, Print ("counter", "printorganizer setoutputfilename <print counter>-<design name>"));
            Assert.Equal (new[] { "north-Default.pdf", "south-Default.pdf" }, Print ("model", "printorganizer setoutputfilename <design name>-<model name>"));
        }

        // An expression the evaluator can't read (an unknown name, the text of a standard name after it) previews as invalid in each row.
        [Fact]
        public void UnreadableExpressionPreviewsInvalid ()
        {
            PrintOrganizerTests.Run ("printorganizer dialog", "printorganizer new", "printorganizer addfile " + PrintOrganizerTests.Design ("north.dgn"), "printorganizer addfile " + PrintOrganizerTests.Design ("south.dgn"),
                                     "printorganizer saveas " + Path.Combine (PrintOrganizerTests.Directory, "preview.pset"));
            Form form = Application.OpenForms.Cast<Form> ().First (f => f.GetType ().Name == "AppForm");
            string[] names = null;
            Exception error = null;
            PrintOrganizerTests.Answer (((ToolStripMenuItem)form.MainMenuStrip.Items["m_menuFile"]).DropDownItems["m_menuItemOutputFileNames"].PerformClick, "NameExpressionDialog", DialogResult.Cancel, dialog => error = Record.Exception (() =>
            {
                dialog.Controls.Find ("m_textboxExpression", true).Single ().Text = "Sheet_<print counter>";
                ((Button)dialog.Controls.Find ("m_btnPreviewNames", true).Single ()).PerformClick ();
                Form preview = dialog.OwnedForms.Single ();
                names = ((ListView)preview.Controls.Find ("m_listViewNames", true).Single ()).Items.Cast<ListViewItem> ().Select (i => i.SubItems[1].Text).ToArray ();
                preview.Dispose ();
            }));
            Assert.Null (error);
            Assert.Equal (new[] { "LABEL_InvalidExpression", "LABEL_InvalidExpression" }, names);
        }

        // The names preview closes (and goes) with its expression dialog.
        [Fact]
        public void PreviewClosesWithItsDialog ()
        {
            PrintOrganizerTests.Run ("printorganizer dialog", "printorganizer new", "printorganizer addfile " + PrintOrganizerTests.Design ("plan.dgn"),
                                     "printorganizer saveas " + Path.Combine (PrintOrganizerTests.Directory, "closes.pset"));
            Form form = Application.OpenForms.Cast<Form> ().First (f => f.GetType ().Name == "AppForm");
            Form preview = null;
            PrintOrganizerTests.Answer (((ToolStripMenuItem)form.MainMenuStrip.Items["m_menuFile"]).DropDownItems["m_menuItemOutputFileNames"].PerformClick, "NameExpressionDialog", DialogResult.Cancel, dialog =>
            {
                ((Button)dialog.Controls.Find ("m_btnPreviewNames", true).Single ()).PerformClick ();
                preview = dialog.OwnedForms.Single ();
            });
            Assert.True (preview.IsDisposed);
        }

        // Submitted as a single job, the default PDF printer writes the whole set into one file: a page for each
        // definition, in the set's order (the pages are printed by the print worker into the file the set holds open).
        [Fact]
        public void SingleJobMakesOneFile ()
        {
            string file = Path.Combine (PrintOrganizerTests.Directory, "single", Assert.Single (Print ("single", "printorganizer setsubmitas single")));
            Assert.Equal (new[] { "north.dgn", "south.dgn" }.Select (d => "SourceFile=" + Path.Combine (PrintOrganizerTests.Directory, d)),
                          File.ReadAllLines (file).Where (l => l.StartsWith ("SourceFile=")));
        }
    }
}
