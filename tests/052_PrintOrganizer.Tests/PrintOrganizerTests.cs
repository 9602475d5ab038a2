using System;
using System.Diagnostics;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Print;
using Xunit;

// The organizer's form and its print set are one per process, and WinForms classes must not run side by side.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace PrintOrganizer.Tests
{
    /// <summary>The add-in loaded by the host's core; each job runs from its keyin, its messages read from the output.</summary>
    public class PrintOrganizerTests : IDisposable
    {
        internal static readonly string Directory = Path.Combine (Path.GetTempPath (), "printorganizer-" + Guid.NewGuid ().ToString ("N"));
        private static bool s_loaded;

        static PrintOrganizerTests ()
        {
            System.IO.Directory.CreateDirectory (Directory);
        }

        /// <summary>Starts the host (its config file lists the add-in after the expression evaluator); loads the add-in again after an exit unloaded it.</summary>
        internal static void Load ()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            if (!s_loaded)
            {
                s_loaded = true;
                if (!HostSession.IsStarted)
                    HostSession.Start ();
                ModelReference.Active = new ModelReference ("Default");
            }
            if (!HostSession.IsAddInLoaded ("PrintOrganizer"))
                HostSession.LoadAddIn (Path.Combine (bin, "PrintOrganizer.dll"));
        }

        /// <summary>Each test ends the organizer: its set closes (and the set's print worker with it).</summary>
        public void Dispose ()
        {
            Run ("printorganizer exit");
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

        /// <summary>Runs the keyin while a timer answers the dialog of that class with the result (after a look at it).</summary>
        internal static string Answer (string keyin, string dialogClass, DialogResult result, Action<Form> look = null)
        {
            string output = null;
            Answer (() => output = Run (keyin), dialogClass, result, look);
            return output;
        }

        /// <summary>Does the action (a keyin, a click) while a timer answers the dialog of that class with the result (after a look at it).</summary>
        internal static void Answer (Action action, string dialogClass, DialogResult result, Action<Form> look = null)
        {
            bool shown = false;
            using (Timer timer = new Timer ())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f.GetType ().Name == dialogClass && f.Visible);
                    if (null == form)
                        return;
                    timer.Stop ();
                    shown = true;
                    look?.Invoke (form);
                    form.DialogResult = result;
                };
                timer.Start ();
                action ();
                Assert.True (shown, dialogClass + " was not shown");
            }
        }

        internal static string Design (string name)
        {
            string path = Path.Combine (Directory, name);
            File.WriteAllText (path, string.Empty);
            return path;
        }

        [Fact]
        public void AddedFilesAreSavedAsDefinitions ()
        {
            string plan = Design ("plan.dgn"), detail = Design ("detail.dgn");
            string pset = Path.Combine (Directory, "added.pset");
            Run ("printorganizer new", "printorganizer addfile " + plan);
            Answer ("printorganizer processxml <AddFilesDialog><AddFile><FileName>" + detail + "</FileName></AddFile></AddFilesDialog>", "CreatePrintDefsDialog", DialogResult.OK);
            Assert.Contains ("MESSAGE_DocumentSetSaved", Run ("printorganizer saveas " + pset));
            string[] definitions = Parts (pset, "CadPrintDefinition");
            Assert.Equal (2, definitions.Length);
            Assert.Contains (definitions, d => d.Contains (detail));
        }


        /// <summary>The parts of a saved set whose text starts with the element.</summary>
        internal static string[] Parts (string pset, string element)
        {
            using (Package package = Package.Open (pset, FileMode.Open, FileAccess.Read, FileShare.Read))
                return package.GetParts ().Select (p => new StreamReader (p.GetStream ()).ReadToEnd ()).Where (x => x.StartsWith ("<" + element + ">")).ToArray ();
        }

        // Selected by name and deleted, a definition leaves the set; a folder added stays.
        [Fact]
        public void SelectedDefinitionIsDeletedAndFolderKept ()
        {
            string plan = Design ("keep.dgn"), drop = Design ("drop.dgn");
            string pset = Path.Combine (Directory, "deleted.pset");
            Run ("printorganizer new", "printorganizer addfile " + plan, "printorganizer addfile " + drop, "printorganizer addfolder sheets",
                 "printorganizer selectname drop-Default", "printorganizer deleteselection", "printorganizer saveas " + pset);
            Assert.Equal (new[] { "keep-Default" }, Parts (pset, "CadPrintDefinition").Select (Name));
            Assert.Equal (new[] { "sheets" }, Parts (pset, "Folder").Select (Name));
            Assert.Contains ("MESSAGE_NameNotFound", Run ("printorganizer selectname nothing-Default"));
        }

        // A set opened for editing is locked: others read it, none writes it; opened read-only it is not locked.
        [Fact]
        public void OpenedSetKeepsWritersOut ()
        {
            string pset = Path.Combine (Directory, "locked.pset");
            Run ("printorganizer new", "printorganizer addfile " + Design ("locked.dgn"), "printorganizer saveas " + pset);
            Run ("printorganizer open " + pset);
            Assert.Single (Parts (pset, "CadPrintDefinition"));
            Assert.Throws<IOException> (() => File.Open (pset, FileMode.Open, FileAccess.Write, FileShare.ReadWrite).Dispose ());
            Run ("printorganizer openreadonly " + pset);
            File.Open (pset, FileMode.Open, FileAccess.Write, FileShare.ReadWrite).Dispose ();
        }

        // Renamed by a standard name expression, each definition takes its model's name; an unknown name is refused; find/replace changes the source file.
        [Fact]
        public void DefinitionsAreRenamedByExpression ()
        {
            string pset = Path.Combine (Directory, "renamed.pset");
            Run ("printorganizer new", "printorganizer addfile " + Design ("renamed.dgn"));
            Assert.Contains ("MESSAGE_InvalidExpressionName", Run ("printorganizer renameprintdef all <no such name>"));
            string found = Design ("found.dgn");
            Run ("printorganizer renameprintdef all <model name>", "printorganizer findreplace all renamed.dgn found.dgn", "printorganizer saveas " + pset);
            Assert.Equal (new[] { "Default" }, Parts (pset, "CadPrintDefinition").Select (Name));
            Assert.Contains (found, Parts (pset, "CadPrintDefinition")[0]);
        }

        // A definition is named by its design's name (its file's, without folder and extension) and its model's; renamed
        // by the standard name <design name>, by the design's name alone.
        [Fact]
        public void DefinitionIsNamedByTheDesignName ()
        {
            string pset = Path.Combine (Directory, "designname.pset");
            Run ("printorganizer new", "printorganizer addfile " + Design ("a.dgn"), "printorganizer saveas " + pset);
            Assert.Equal (new[] { "a-Default" }, Parts (pset, "CadPrintDefinition").Select (Name));
            Run ("printorganizer renameprintdef all <design name>", "printorganizer saveas " + pset);
            Assert.Equal (new[] { "a" }, Parts (pset, "CadPrintDefinition").Select (Name));
        }

        // The set's printer, read from its configuration file (a PDF driver's), is no system printer: a system printer's
        // name and a file destination are refused.
        [Fact]
        public void ConfigurationFilePrinterRefusesNameAndFileDestination ()
        {
            string output = Run ("printorganizer new", "printorganizer setprinter name Null", "printorganizer setprintto file");
            Assert.Contains ("MESSAGE_InvalidPrinterName", output);
            Assert.Contains ("MESSAGE_InvalidPrintOption", output);
        }

        // The main window and the property filter open as windows of their own.
        [Fact]
        public void WindowsOpen ()
        {
            Run ("printorganizer dialog", "printorganizer propertyfilter");
            Assert.Contains (Application.OpenForms.Cast<Form> (), f => f.GetType ().Name == "AppForm" && f.Visible);
            Form filter = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f.GetType ().Name == "PublishingForm");
            Assert.NotNull (filter);
            filter.Close ();
        }

        // Preview shows the definitions of the set; overrides edit the print dialog's definition of the active file. Each
        // shows every control inside its window, none over another: the icon toggles that stand for the preview's
        // buttons take their icon and text beside the definition list; the overrides sheet, shrunk by its code, keeps
        // its tab control and buttons inside.
        [Fact]
        public void PreviewAndOverridesShowTheirDialogs ()
        {
            Assert.True (HostSession.ProcessKeyin ("rd=" + Design ("active.dgn")));
            Run ("printorganizer new", "printorganizer addfile " + Design ("preview.dgn"));
            string misplaced = "";
            Action<Form> measure = form =>
            {
                Control[] shown = form.Controls.Cast<Control> ().Where (c => c.Visible).ToArray ();
                misplaced += string.Join (" ", shown.Where (c => !form.ClientRectangle.Contains (c.Bounds)).Select (c => c.Name + ":out")
                    .Concat (shown.Where (c => shown.Any (o => o != c && o.Bounds.IntersectsWith (c.Bounds))).Select (c => c.Name + ":over")));
            };
            Answer ("printorganizer preview all", "PreviewDialog", DialogResult.Cancel, measure);
            Answer ("printorganizer printoverrides", "SingleEditPropertySheet", DialogResult.Cancel, measure);
            Assert.Equal ("", misplaced);
        }

        // Printed as separate jobs, each definition's output lands in the destination folder named by the keyin, named as
        // the definition.
        [Fact]
        public void PrintAllWritesToTheDestination ()
        {
            string output = Path.Combine (Directory, "out");
            System.IO.Directory.CreateDirectory (output);
            Assert.True (HostSession.ProcessKeyin ("rd=" + Design ("printed.dgn")));
            Run ("printorganizer new", "printorganizer addfile " + Path.Combine (Directory, "printed.dgn"), "printorganizer setsubmitas separate",
                 "printorganizer setprintdestination " + output, "printorganizer print all");
            Assert.True (File.Exists (Path.Combine (output, "printed-Default.pdf")));
        }

        // A set opened in the main window is the first recent file, kept in the settings file from one session to the next.
        [Fact]
        public void RecentSetIsKeptAcrossSessions ()
        {
            string pset = Path.Combine (Directory, "recent.pset");
            string settings = Path.Combine (Bentley.General.Switchboard.StandardFileLocations.LocalUserApplicationDataPath, "PrintOrganizerSettings.xml");
            string first = "<a:Key>MruFile1</a:Key><a:Value>" + pset + "</a:Value>";
            Run ("printorganizer new", "printorganizer addfile " + Design ("recent.dgn"), "printorganizer saveas " + pset, "printorganizer exit");
            Run ("printorganizer dialog", "printorganizer open " + pset, "printorganizer exit");
            Assert.Contains (first, File.ReadAllText (settings));
            Run ("printorganizer dialog", "printorganizer exit");
            Assert.Contains (first, File.ReadAllText (settings));
        }

        // A new session of the program (new HOME, started outside its folder, every add-in of host.cfg loaded): its
        // first keyins add the files, and the set takes the printer configuration that host.cfg names beside it.
        [Fact]
        public void FirstKeyinsOfANewSessionSaveTheSet ()
        {
            string folder = System.IO.Directory.CreateDirectory (Path.Combine (Directory, "session")).FullName, pset = Path.Combine (folder, "s.pset");
            string install = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists (Path.Combine (install, "Directory.Build.props")) || File.Exists (Path.Combine (install, "..", "Directory.Build.props")))
                install = Path.GetDirectoryName (install.TrimEnd ('/'));
            string keyins = string.Join (" ", new[] { "new", "addfile " + Design ("a.dgn"), "addfile " + Design ("b.dgn"), "saveas " + pset }.Select (k => "-k \"printorganizer " + k + "\""));
            ProcessStartInfo start = new ProcessStartInfo ("mono", Path.Combine (install, "bin", "Host.exe") + " -n " + keyins)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["HOME"] = start.EnvironmentVariables["XDG_DATA_HOME"] = folder;
            using (Process host = Process.Start (start))
            {
                host.StandardInput.Close ();
                host.BeginOutputReadLine ();
                // A host left waiting on a dialog (the organizer asks for the printer configuration it does not find) is ended.
                if (!host.WaitForExit (60000))
                    host.Kill ();
            }
            Assert.Equal (2, Parts (pset, "CadPrintDefinition").Length);
            Assert.Contains ("<Ufs>" + Path.Combine (install, "bin", "printorganizer.pltcfg") + "</Ufs>", Parts (pset, "PrintSet")[0]);
        }

        /// <summary>Saves a print style of that name (its CAD section set by the action, if any) in the active design file, as the print style editor's Save does.</summary>
        private static void SaveStyle (string name, Action<CadPrintStyleSection> cad = null)
        {
            IPrintStyleManager manager = PrintManager.Singleton.CreatePrintStyleManager ();
            IPrintStyle style = manager.CreatePrintStyle ();
            style.Name = name;
            cad?.Invoke ((CadPrintStyleSection)style.AddSection (PrintStyleSectionType.CadPrintSettings));
            Assert.True (manager.SavePrintStyleInActiveDgnFile (style));
            manager.Close ();
        }

        /// <summary>Runs the keyins with the preference "variable definition mode" on (as the preferences dialog sets it).</summary>
        private static void RunInVariableDefinitionMode (params string[] keyins)
        {
            IFoundationPreferences preferences = PrintManager.Singleton.GetFoundationPreferences ();
            preferences.EnableVariableDefinitionMode = true;
            try
            {
                Run (keyins);
            }
            finally
            {
                preferences.EnableVariableDefinitionMode = false;
            }
        }

        // A file added with a print style that has no CAD settings is added (the style gets the section it sets).
        [Fact]
        public void FileAddedWithStyleWithoutCadSettings ()
        {
            string plan = Design ("styled.dgn"), pset = Path.Combine (Directory, "styled.pset");
            Assert.True (HostSession.ProcessKeyin ("rd=" + plan));
            SaveStyle ("Plain");
            Run ("printorganizer new", "printorganizer addfile " + plan + " Plain", "printorganizer saveas " + pset);
            Assert.Single (Parts (pset, "CadPrintDefinition"));
        }

        // A file added with a print style takes the settings its CAD section defines: border and comment, colour mode,
        // fence boundary, scale; those it leaves undefined stay as they were.
        [Fact]
        public void FileAddedWithStyleTakesItsCadSettings ()
        {
            string plan = Design ("bordered.dgn"), pset = Path.Combine (Directory, "bordered.pset");
            Assert.True (HostSession.ProcessKeyin ("rd=" + plan));
            SaveStyle ("Bordered", cad => { cad.PrintBorder = true; cad.BorderComment = "note"; cad.ColorMode = ColorMode.WhiteOnBlack; cad.PrintFenceBoundary = true; cad.Scale = new PrintScale (2, 1); });
            Run ("printorganizer new", "printorganizer addfile " + plan + " Bordered", "printorganizer saveas " + pset);
            string definition = Assert.Single (Parts (pset, "CadPrintDefinition"));
            foreach (string value in new[] { "<PrintBorder>True<", "<BorderComment>note<", "<ColorMode>" + (int)ColorMode.WhiteOnBlack + "<", "<PrintFenceBoundary>True<", "<ScaleMU>2<", "<ScalePU>1<", "<Rotation>0<" })
                Assert.Contains (value, definition);
        }

        // A model added with a print style that has CAD settings is the one definition of its file, with the style's settings.
        [Fact]
        public void ModelAddedWithStyleKeepsTheModel ()
        {
            string plan = Design ("models2.dgn"), pset = Path.Combine (Directory, "models2.pset");
            Assert.True (HostSession.ProcessKeyin ("rd=" + plan));
            new ModelReference ("Plot");
            SaveStyle ("Framed", cad => cad.PrintBorder = true);
            Run ("printorganizer new", "printorganizer addmodel " + plan + " Plot Framed", "printorganizer saveas " + pset);
            string definition = Assert.Single (Parts (pset, "CadPrintDefinition"));
            Assert.Equal ("models2-Plot", Name (definition));
            Assert.Contains ("<PrintBorder>True<", definition);
        }

        // In variable definition mode a file added with a print style is a query definition: saved as one; printed as a
        // separate job, its CAD definition's file is written.
        [Fact]
        public void VariableDefinitionModeMakesQueryDefinitions ()
        {
            string plan = Design ("query.dgn"), output = System.IO.Directory.CreateDirectory (Path.Combine (Directory, "query")).FullName;
            Assert.True (HostSession.ProcessKeyin ("rd=" + plan));
            SaveStyle ("QStyle");
            RunInVariableDefinitionMode ("printorganizer new", "printorganizer addfile " + plan + " QStyle", "printorganizer saveas " + Path.Combine (output, "q.pset"),
                                         "printorganizer setsubmitas separate", "printorganizer setprintdestination " + output, "printorganizer print all");
            Assert.Contains ("<PrintStyleName>QStyle</PrintStyleName>", Assert.Single (Parts (Path.Combine (output, "q.pset"), "QueryPrintDefinition")));
            Assert.True (File.Exists (Path.Combine (output, "query.pdf")));
        }

        // With View > View All Files on, a click on the name column sorts each folder's definitions among its children, also
        // in a folder whose definitions lie between two subfolders (so listed in three groups): the subfolders keep their places.
        [Fact]
        public void ViewAllSortsAFolderSplitBySubfolders ()
        {
            Run ("printorganizer new", "printorganizer addfile " + Design ("sortc.dgn"), "printorganizer addfolder X", "printorganizer activefolder X",
                 "printorganizer addfile " + Design ("sortx.dgn"), "printorganizer rootfolder", "printorganizer addfile " + Design ("sortb.dgn"),
                 "printorganizer addfolder Y", "printorganizer activefolder Y", "printorganizer addfile " + Design ("sorty.dgn"), "printorganizer rootfolder",
                 "printorganizer addfile " + Design ("sorta.dgn"), "printorganizer dialog");
            Form form = Application.OpenForms.Cast<Form> ().First (f => f.GetType ().Name == "AppForm");
            ListView list = (ListView)form.Controls.Find ("m_listView", true).Single ();
            ToolStripItem viewAll = ((ToolStripMenuItem)form.MainMenuStrip.Items["m_menuView"]).DropDownItems["m_menuItemViewViewAllFiles"];
            viewAll.PerformClick ();
            try
            {
                typeof (ListView).GetMethod ("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (list, new object[] { new ColumnClickEventArgs (0) });
                Assert.Equal (new[] { "sorta-Default", "sortx-Default", "sortb-Default", "sorty-Default", "sortc-Default" }, list.Items.Cast<ListViewItem> ().Select (i => i.Text));
            }
            finally
            {
                // The choice is kept in the settings; the other tests list a folder's children. Saved, the set closes without asking.
                viewAll.PerformClick ();
                Run ("printorganizer saveas " + Path.Combine (Directory, "sorted.pset"));
            }
        }

        // Edit > Properties on a query definition opens its sheet, which lists the models the host holds for the file
        // and keeps the one chosen; on two definitions it opens the multi-edit sheet.
        [Fact]
        public void QuerySheetListsTheFilesModels ()
        {
            string plan = Design ("models.dgn"), pset = Path.Combine (Directory, "models.pset"), edited = Path.Combine (Directory, "edited.pset");
            Assert.True (HostSession.ProcessKeyin ("rd=" + plan));
            new ModelReference ("Sheet 1");
            SaveStyle ("QStyle");
            RunInVariableDefinitionMode ("printorganizer new", "printorganizer addfile " + plan + " QStyle", "printorganizer addfile " + plan + " QStyle", "printorganizer saveas " + pset, "printorganizer dialog");
            Assert.Equal (2, Parts (pset, "QueryPrintDefinition").Length);
            string[] models = null;
            try
            {
                EditProperties (0, "QuerySingleEditPropertySheet", DialogResult.OK, sheet =>
                {
                    ComboBox combo = (ComboBox)sheet.Controls.Find ("m_comboBoxModelName", true).Single ();
                    models = combo.Items.Cast<object> ().Select (m => m.ToString ()).ToArray ();
                    combo.SelectedItem = "Sheet 1";
                    ((Button)sheet.Controls.Find ("m_btnOK", true).Single ()).PerformClick ();
                });
                EditProperties (1, "QueryMultiEditPropertySheet", DialogResult.Cancel);
            }
            finally
            {
                // Saved, the set closes without asking.
                Run ("printorganizer saveas " + edited);
            }
            Assert.Contains ("Default", models);
            Assert.Contains ("Sheet 1", models);
            Assert.Contains ("<ModelName>Sheet 1</ModelName>", Parts (edited, "QueryPrintDefinition")[0]);
        }

        // A definition's raster quality, set on its sheet's General tab, comes back when its set is saved and opened again.
        [Fact]
        public void RasterQualityComesBackWithTheSet ()
        {
            string pset = Path.Combine (Directory, "raster.pset");
            Run ("printorganizer new", "printorganizer addfile " + Design ("raster.dgn"), "printorganizer dialog");
            EditProperties (0, "SingleEditPropertySheet", DialogResult.OK, sheet => RasterQuality (sheet).Value = 50);
            Run ("printorganizer saveas " + pset, "printorganizer new", "printorganizer open " + pset, "printorganizer dialog");
            decimal quality = 0;
            EditProperties (0, "SingleEditPropertySheet", DialogResult.Cancel, sheet => quality = RasterQuality (sheet).Value);
            Assert.Equal (50, quality);
        }

        // In a locale whose decimal separator is a comma, the scale shown on a definition's sheet, edited there (its first
        // digit made 7) and the sheet closed with OK, is the definition's new scale.
        [Fact]
        public void ScaleEditedInACommaLocaleIsKept ()
        {
            string pset = Path.Combine (Directory, "comma.pset");
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo ("de-DE");
            try
            {
                Run ("printorganizer new", "printorganizer addfile " + Design ("comma.dgn"), "printorganizer dialog");
                EditProperties (0, "SingleEditPropertySheet", DialogResult.OK, sheet =>
                {
                    TextBox scale = (TextBox)sheet.Controls.Find ("m_textboxScale", true).Single ();
                    scale.Text = "7" + scale.Text.Substring (1);
                    sheet.ValidateChildren ();
                    ((Button)sheet.Controls.Find ("m_btnOK", true).Single ()).PerformClick ();
                });
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            Run ("printorganizer saveas " + pset);
            Assert.Contains ("<ScaleMU>7<", Assert.Single (Parts (pset, "CadPrintDefinition")));
        }

        // Maximize, pressed on a drawing's sheet while its preview runs, stops the preview: the worker took the cancel for a
        // callback's reply and never answered it, and nothing frees a sheet so hung (the run is ended instead).
        [Fact]
        public void MaximizeWhilePreviewRuns ()
        {
            string plan = Design ("shape.dgn");
            foreach (string keyin in new[] { "rd=" + plan, "place shape", "xy=0,0", "xy=12,0", "xy=12,7", "reset" })
                Assert.True (HostSession.ProcessKeyin (keyin), keyin);
            Run ("printorganizer new", "printorganizer addfile " + plan, "printorganizer dialog");
            using (new System.Threading.Timer (_ => { Console.Error.WriteLine ("MaximizeWhilePreviewRuns: the sheet hung"); System.Environment.Exit (1); }, null, 60000, -1))
                EditProperties (0, "SingleEditPropertySheet", DialogResult.Cancel, sheet =>
                    typeof (Control).GetMethod ("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (sheet.Controls.Find ("m_btnMaximize", true).Single (), new object[] { EventArgs.Empty }));
            Run ("printorganizer saveas " + Path.Combine (Directory, "shape.pset"));
        }

        /// <summary>The raster quality box of the sheet's General tab, the tab chosen.</summary>
        private static NumericUpDown RasterQuality (Form sheet)
        {
            ((TabControl)sheet.Controls.Find ("m_tabControl", true).Single ()).SelectedTab = (TabPage)sheet.Controls.Find ("m_tabpageGeneral", true).Single ();
            return (NumericUpDown)sheet.Controls.Find ("m_genSpinRasQualityFactor", true).Single ();
        }

        /// <summary>Edit > Properties on the definition listed at that index, its sheet answered with the result (after a look at it).</summary>
        private static void EditProperties (int index, string sheetClass, DialogResult result, Action<Form> look = null)
        {
            Form form = Application.OpenForms.Cast<Form> ().First (f => f.GetType ().Name == "AppForm");
            ListView list = (ListView)form.Controls.Find ("m_listView", true).Single ();
            list.Focus ();
            list.Items[index].Selected = true;
            Answer (((ToolStripMenuItem)form.MainMenuStrip.Items["m_menuEdit"]).DropDownItems["m_menuItemEditProperties"].PerformClick, sheetClass, result, look);
        }

        private static string Name (string part)
        {
            int start = part.IndexOf ("<Name>") + 6;
            return part.Substring (start, part.IndexOf ("</Name>") - start);
        }
    }
}
