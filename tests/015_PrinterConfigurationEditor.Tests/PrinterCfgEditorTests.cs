using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Print;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace PrinterConfigurationEditor.Tests
{
    public class PrinterCfgEditorTests
    {
        private const string TaskId = "PRINTERCONFIGUR";
        private static readonly Assembly s_editor = Assembly.LoadFrom (Path.Combine (Path.GetDirectoryName (typeof (PrinterCfgEditorTests).Assembly.Location), "PrinterConfigurationEditor.dll"));
        private static readonly string s_dir = Path.Combine (Path.GetTempPath (), "prncfg-tests-" + Guid.NewGuid ().ToString ("N"));

        public PrinterCfgEditorTests ()
        {
            Directory.CreateDirectory (s_dir);
            if (!HostSession.IsAddInLoaded (TaskId))
                HostSession.LoadAddIn (s_editor.Location);
        }

        private static object App (string name)
        {
            return s_editor.GetType ("PrinterConfigurationEditor.MyApp").GetProperty (name, BindingFlags.Static | BindingFlags.NonPublic).GetValue (null);
        }

        private static T Doc<T> (string name)
        {
            object doc = App ("Doc");
            return (T)doc.GetType ().GetProperty (name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue (doc);
        }

        private static string Write (string name, string major, string driver, string forms)
        {
            string file = Path.Combine (s_dir, name);
            File.WriteAllText (file, "<PrinterConfiguration xmlns=\"PrinterConfiguration.01.03\"><VersionMajor>" + major + "</VersionMajor><VersionMinor>3</VersionMinor><Driver>" + driver + "</Driver><Forms>" + forms + "</Forms></PrinterConfiguration>");
            return file;
        }

        private static string Form (string name, double x, double y, Bentley.Print.Units units)
        {
            return "<Form><Units>" + (int)units + "</Units><DisplayName>" + name + "</DisplayName><Size><X>" + x + "</X><Y>" + y + "</Y></Size></Form>";
        }

        /// <summary>Runs the action while a timer answers each modal window it opens with its own close.</summary>
        private static void Answering (Action action, Func<Form, bool> answer)
        {
            using (Timer timer = new Timer ())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form> ().Where (f => f.Modal && f.Visible).ToArray ())
                        if (answer (form))
                            form.Close ();
                };
                timer.Start ();
                action ();
            }
        }

        /// <summary>Presses a button of the window (or types into a box and leaves it) through the control's own handlers.</summary>
        private static void Press (Form form, string name, string text = null)
        {
            Control control = form.Controls.Find (name, true)[0];
            if (null != text)
                control.Text = text;
            typeof (Control).GetMethod (null == text ? "OnClick" : "OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (control, new object[] { EventArgs.Empty });
        }

        /// <summary>Saves the document under a new name and opens the file again.</summary>
        private static IECInstance SaveAndReopen (string name)
        {
            string file = Path.Combine (s_dir, name);
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor saveas " + file));
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor open " + file));
            return Doc<IECInstance> ("Instance");
        }

        // Pens 0 and 1 set to 0.35 mm in the weight map dialog show so in the list and read back so.
        [Fact]
        public void PenWidthInMillimetersReadsBackAsSaved ()
        {
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor new TIFF"));
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor dialog"));
            Form main = (Form)App ("Form");
            try
            {
                ((CheckBox)main.Controls.Find ("checkBoxDefineWeightMaps", true)[0]).Checked = true;
                ListView weights = (ListView)main.Controls.Find ("listViewWeightMaps", true)[0];
                weights.Items[0].Selected = weights.Items[1].Selected = true;
                Answering (() => Press (main, "buttonEditWeightMaps"), f =>
                {
                    ((CheckBox)f.Controls.Find ("checkBoxDefinePrintWidth", true)[0]).CheckState = CheckState.Checked;
                    ((ComboBox)f.Controls.Find ("comboBoxPrintWidthUnits", true)[0]).SelectedIndex = 1;
                    Press (f, "textBoxPrintWidth", "0.35");
                    Press (f, "buttonOK");
                    return true;
                });
                Assert.Equal ("0.35 mm", weights.Items[1].SubItems[1].Text);
                IECInstance instance = SaveAndReopen ("pens.pltcfg");
                Assert.Equal (0.35, instance["WeightMaps[1].Width"].DoubleValue, 6);
                Assert.Equal ((int)Bentley.Print.Units.Millimeters, instance["WeightMaps[1].Units"].IntValue);
            }
            finally
            {
                // A failed check leaves the document unsaved: closing answers "no" to saving it.
                Answering (main.Close, f => { f.DialogResult = DialogResult.No; return false; });
            }
        }

        // A form added with a display name only, 420 x 297 mm with margins 5, 6, 7, 8, is saved with its size, reads back
        // so, and is offered by a printer made from the saved file, under that name and with its printable size.
        [Fact]
        public void AddedFormIsOfferedByAPrinterFromTheSavedFile ()
        {
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor new TIFF"));
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor dialog"));
            Form main = (Form)App ("Form");
            try
            {
                ((CheckBox)main.Controls.Find ("checkBoxDefineForms", true)[0]).Checked = true;
                Answering (() => Press (main, "buttonAddForm"), f =>
                {
                    ((ComboBox)f.Controls.Find ("comboBoxFormUnits", true)[0]).SelectedIndex = 0;
                    ((CheckBox)f.Controls.Find ("checkBoxFormMarginsLeftBottom", true)[0]).Checked = true;
                    ((CheckBox)f.Controls.Find ("checkBoxFormMarginsRightTop", true)[0]).Checked = true;
                    foreach (string[] box in new[] { new[] { "DisplayName", "Strip 420" }, new[] { "FormSizeX", "420" }, new[] { "FormSizeY", "297" },
                        new[] { "FormMarginsLeft", "5" }, new[] { "FormMarginsBottom", "6" }, new[] { "FormMarginsRight", "7" }, new[] { "FormMarginsTop", "8" } })
                        Press (f, "textBox" + box[0], box[1]);
                    Press (f, "buttonOK");
                    return true;
                });
                IECInstance instance = SaveAndReopen ("strip-printer.pltcfg");
                int index = ((IECArrayValue)instance["Forms"]).Count - 1;
                Assert.Equal ("Strip 420", instance["Forms[" + index + "].DisplayName"].StringValue);
                Assert.Equal (420, instance["Forms[" + index + "].Size.X"].DoubleValue, 6);
                Assert.Equal (297, instance["Forms[" + index + "].Size.Y"].DoubleValue, 6);
                Printer printer = new Printer ();
                Assert.True (printer.InitializeFromPrncfgFile (new Bentley.Print.FileSpec (Path.Combine (s_dir, "strip-printer.pltcfg"))));
                IPrinterForm form = printer.FindFormByName ("Strip 420");
                Assert.NotNull (form);
                Assert.Equal (408, form.GetPrintableSize (Bentley.Print.Units.Millimeters).X, 6);
                Assert.Equal (283, form.GetPrintableSize (Bentley.Print.Units.Millimeters).Y, 6);
            }
            finally
            {
                // A failed check leaves the document unsaved: closing answers "no" to saving it.
                Answering (main.Close, f => { f.DialogResult = DialogResult.No; return false; });
            }
        }

        // Two forms of different sizes and margins, edited together and switched to inches: each keeps its own
        // size and margins, converted (25.4 mm is 1 in), none cleared.
        [Fact]
        public void FormsEditedTogetherKeepTheirOwnSizesAndMarginsInNewUnits ()
        {
            string margins = "<Margins><Left>{0}</Left><Bottom>{0}</Bottom><Right>{0}</Right><Top>{0}</Top></Margins></Form>";
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor open " + Write ("mixed.pltcfg", "1", "PostScript",
                Form ("A", 254, 127, Bentley.Print.Units.Millimeters).Replace ("</Form>", string.Format (margins, 25.4)) +
                Form ("B", 508, 254, Bentley.Print.Units.Millimeters).Replace ("</Form>", string.Format (margins, 12.7)))));
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor dialog"));
            Form main = (Form)App ("Form");
            try
            {
                ListView forms = (ListView)main.Controls.Find ("listViewForms", true)[0];
                forms.Items[0].Selected = forms.Items[1].Selected = true;
                Answering (() => Press (main, "buttonEditForms"), f =>
                {
                    ((ComboBox)f.Controls.Find ("comboBoxFormUnits", true)[0]).SelectedIndex = 1;
                    Press (f, "buttonOK");
                    return true;
                });
                IECInstance instance = SaveAndReopen ("mixed-inches.pltcfg");
                Assert.Equal ((int)Bentley.Print.Units.Inches, instance["Forms[1].Units"].IntValue);
                Assert.Equal (10, instance["Forms[0].Size.X"].DoubleValue, 6);
                Assert.Equal (10, instance["Forms[1].Size.Y"].DoubleValue, 6);
                Assert.Equal (1, instance["Forms[0].Margins.Left"].DoubleValue, 6);
                Assert.Equal (0.5, instance["Forms[1].Margins.Top"].DoubleValue, 6);
            }
            finally
            {
                // A failed check leaves the document unsaved: closing answers "no" to saving it.
                Answering (main.Close, f => { f.DialogResult = DialogResult.No; return false; });
            }
        }

        [Fact]
        public void NewMakesAnUntitledDocumentForTheNamedDriver ()
        {
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor new pdf"));
            Assert.Equal (PrinterDriver.PDF, Doc<PrinterDriver> ("PrinterDriver"));
            Assert.True (Doc<bool> ("IsUntitled"));
            Assert.False (Doc<bool> ("IsReadOnly"));
            Assert.Equal ("Pdf", Doc<IECInstance> ("Instance")["Driver"].StringValue);

            // With no driver named, the open dialog's picker asks for one; the one picked makes the document.
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor dialog"));
            Form main = (Form)App ("Form");
            try
            {
                Answering (() => Assert.True (HostSession.ProcessKeyin ("printercfgeditor new")), f =>
                {
                    ListBox drivers = (ListBox)f.Controls["listBoxDrivers"];
                    drivers.SelectedIndex = drivers.Items.IndexOf (PrinterConfigurationUtil.GetDriverLongNameFromEnum (PrinterDriver.TIFF));
                    f.DialogResult = DialogResult.OK;
                    return false;
                });
                Assert.Equal (PrinterDriver.TIFF, Doc<PrinterDriver> ("PrinterDriver"));
                object picked = Doc<IECInstance> ("Instance");

                // Cancelling the picker leaves the document alone.
                Answering (() => Assert.True (HostSession.ProcessKeyin ("printercfgeditor new")), f => true);
                Assert.Same (picked, Doc<IECInstance> ("Instance"));
            }
            finally
            {
                main.Close ();
            }
        }

        // A form in feet is converted to inches, other units to millimeters; a bad or newer version or an unknown
        // driver opens read-only; a missing file leaves the document as it was.
        [Fact]
        public void OpenConvertsUnitsAndMakesBadVersionsAndUnknownDriversReadOnly ()
        {
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor open " + Write ("feet.pltcfg", "1", "PostScript",
                Form ("A", 1, 2, Bentley.Print.Units.Feet) + Form ("B", 1, 2, Bentley.Print.Units.Meters))));
            IECInstance instance = Doc<IECInstance> ("Instance");
            Assert.False (Doc<bool> ("IsReadOnly"));
            Assert.Equal ((int)Bentley.Print.Units.Inches, instance["Forms[0].Units"].IntValue);
            Assert.Equal (24, instance["Forms[0].Size.Y"].DoubleValue, 6);
            Assert.Equal ((int)Bentley.Print.Units.Millimeters, instance["Forms[1].Units"].IntValue);
            Assert.Equal (1000, instance["Forms[1].Size.X"].DoubleValue, 6);

            foreach (string file in new[] { Write ("v0.pltcfg", "0", "PostScript", ""), Write ("v2.pltcfg", "2", "PostScript", ""), Write ("unknown.pltcfg", "1", "NoSuchDriver", "") })
            {
                Assert.True (HostSession.ProcessKeyin ("printercfgeditor open " + file));
                Assert.Equal (file, Doc<string> ("FileHfs"));
                Assert.True (Doc<bool> ("IsReadOnly"), file);
            }

            Assert.True (HostSession.ProcessKeyin ("printercfgeditor open " + Path.Combine (s_dir, "missing.pltcfg")));
            Assert.EndsWith ("unknown.pltcfg", Doc<string> ("FileHfs"));
        }

        // Save as writes the current version; the written file reopens to the same instance. A configuration that
        // does not validate (unknown driver) is not written.
        [Fact]
        public void SaveAsWritesAFileThatReopensEqualAndRefusesAnInvalidOne ()
        {
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor open " + Write ("in.pltcfg", "1", "HPGL2",
                Form ("Letter", 8.5, 11, Bentley.Print.Units.Inches) + Form ("A4", 210, 297, Bentley.Print.Units.Millimeters))));
            string saved = Path.Combine (s_dir, "saved.pltcfg");
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor saveas " + saved));
            Assert.Equal (saved, Doc<string> ("FileHfs"));
            string first = new ECInstanceXmlStringWriter ().Serialize (Doc<IECInstance> ("Instance"));

            Assert.True (HostSession.ProcessKeyin ("printercfgeditor open " + saved));
            Assert.Equal (first, new ECInstanceXmlStringWriter ().Serialize (Doc<IECInstance> ("Instance")));
            Assert.Equal ("A4", Doc<IECInstance> ("Instance")["Forms[1].DisplayName"].StringValue);

            Assert.True (HostSession.ProcessKeyin ("printercfgeditor open " + Write ("bad.pltcfg", "1", "NoSuchDriver", "")));
            string refused = Path.Combine (s_dir, "refused.pltcfg");
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor saveas " + refused));
            Assert.False (File.Exists (refused));
        }

        // The print organizer's default configuration (shipped with 052) opens in place of the document before it.
        [Fact]
        public void OrganizersDefaultConfigurationOpens ()
        {
            string shipped = Path.Combine (Path.GetDirectoryName (typeof (PrinterCfgEditorTests).Assembly.Location), "printorganizer.pltcfg");
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor new postscript"));
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor open " + shipped));
            Assert.Equal (shipped, Doc<string> ("FileHfs"));
            Assert.Equal (PrinterDriver.PDF, Doc<PrinterDriver> ("PrinterDriver"));
            Assert.Equal ("ISO A3", Doc<IECInstance> ("Instance")["Forms[2].FormName"].StringValue);
        }

        [Fact]
        public void WriteSchemaWritesThePrinterConfigurationSchema ()
        {
            string file = Path.Combine (s_dir, "schema.xml");
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor writeschema " + file));
            string xml = File.ReadAllText (file);
            Assert.Contains ("schemaName=\"PrinterConfiguration\"", xml);
            Assert.Contains ("typeName=\"Form\"", xml);
        }

        // The modeless dialog shows the document on its eight tabs; each list's edit button opens its edit form.
        [Fact]
        public void DialogShowsTheDocumentOnEightTabsAndOpensTheEditForms ()
        {
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor open " + Write ("dialog.pltcfg", "1", "PostScript",
                Form ("Letter", 8.5, 11, Bentley.Print.Units.Inches))));
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor dialog"));
            Form main = (Form)App ("Form");
            try
            {
                Assert.True (main.Visible);
                TabControl tabs = main.Controls.OfType<TabControl> ().Single ();
                Assert.Equal (8, tabs.TabPages.Count);
                ListView forms = (ListView)tabs.TabPages["tabPageForms"].Controls["listViewForms"];
                Assert.Equal ("Letter", forms.Items[0].Text);
                forms.Items[0].Selected = true;

                // The file defines no color map: the list is empty until "define color maps" is ticked.
                ListView colorMaps = (ListView)tabs.TabPages["tabPageColorMaps"].Controls["listViewColorMaps"];
                Assert.Empty (colorMaps.Items);
                ((CheckBox)tabs.TabPages["tabPageColorMaps"].Controls["checkBoxDefineColorMaps"]).Checked = true;
                Assert.Equal (256, colorMaps.Items.Count);
                string[] opened = new string[0];
                foreach (string button in new[] { "buttonEditForms", "buttonEditWeightMaps", "buttonEditStyles", "buttonAddFontMap", "buttonAddProgram", "buttonEditColorMaps", "buttonEditColorMaps" })
                {
                    // The color map button edits a color map, or the background (entry 255) when only that is selected.
                    if ("buttonEditColorMaps" == button)
                    {
                        colorMaps.SelectedIndices.Clear ();
                        colorMaps.Items[opened.Contains ("ColorMapEditForm") ? 255 : 3].Selected = true;
                    }
                    TabPage page = tabs.TabPages.Cast<TabPage> ().Single (p => p.Controls.Find (button, true).Length > 0);
                    tabs.SelectedTab = page;
                    Button edit = (Button)page.Controls.Find (button, true)[0];
                    Answering (() => typeof (Control).GetMethod ("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (edit, new object[] { EventArgs.Empty }), f => { opened = opened.Concat (new[] { f.GetType ().Name }).ToArray (); return true; });
                }
                Assert.Equal (new[] { "PaperSizeEditForm", "WeightMapEditForm", "StyleEditForm", "FontMapEditForm", "ProgramEditForm", "ColorMapEditForm", "BackgroundColorMapEditForm" }, opened);
            }
            finally
            {
                main.Close ();
            }
        }

        // File > Exit closes the dialog and queues the host's silent unload of the add-in; so does closing the modal dialog.
        [Fact]
        public void ExitUnloadsTheAddIn ()
        {
            Answering (() => Assert.True (HostSession.ProcessKeyin ("printercfgeditor dialog modal")), f => f.GetType ().Name == "MainForm");
            Assert.False (HostSession.IsAddInLoaded (TaskId));
            HostSession.LoadAddIn (s_editor.Location);

            Assert.True (HostSession.ProcessKeyin ("printercfgeditor new hpgl2"));
            Assert.True (HostSession.ProcessKeyin ("printercfgeditor dialog"));
            Form main = (Form)App ("Form");
            MenuItem exit = main.Menu.MenuItems[0].MenuItems.Cast<MenuItem> ().Last ();
            exit.PerformClick ();
            Assert.False (main.Visible);
            Assert.False (HostSession.IsAddInLoaded (TaskId));
        }
    }
}
