using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Xunit;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>
    /// The shell's jobs as a user runs them: the start, the keyin table, the project panel a design file opens, the
    /// licence gate, settings, toggles, the debug keyins and the command file.
    /// </summary>
    public class ShellTests
    {
        private static TGApplication App
        {
            get { return TopoGraphSession.Load (); }
        }

        /// <summary>A new design file of that extension in a fresh folder, opened with the host's RD= keyin.</summary>
        private static string OpenDesignFile (string extension)
        {
            string folder = Path.Combine (Path.GetTempPath (), "tg-shell-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (folder);
            string file = Path.Combine (folder, "project" + extension);
            File.WriteAllBytes (file, new byte[0]);
            TopoGraphSession.Keyins ("rd=" + file);
            return file;
        }

        [Fact]
        public void TheStartLoadsTheSettingsAndTheTogglesFollowThem ()
        {
            Assert.Same (App, TGApplicationBase.Instance);
            Assert.True (HostSession.IsAddInLoaded ("TG"));
            Assert.Equal ("pt-BR", CultureInfo.DefaultThreadCurrentUICulture.Name);
            Assert.NotNull (AppCfg.Instance.AppSettings);
            Assert.Equal (AppCfg.Instance.FreeCreation, App.MenuItemToggleManager.FreeElement);
            Assert.Equal (AppCfg.Instance.JoinPoints, App.MenuItemToggleManager.JoinPoints);
        }

        [Fact]
        public void EveryKeyinOfTheTableReachesAMethodOfItsForm ()
        {
            Assembly assembly = typeof (TGApplication).Assembly;
            XDocument table;
            using (Stream stream = assembly.GetManifestResourceStream (assembly.GetManifestResourceNames ().Single (n => n.EndsWith ("tg.commands.xml"))))
                table = XDocument.Load (stream);
            var handlers = table.Descendants ().Where (e => e.Name.LocalName == "KeyinHandler").Select (e => new { Keyin = (string)e.Attribute ("Keyin"), Function = (string)e.Attribute ("Function") }).ToList ();
            Assert.NotEmpty (handlers);
            foreach (var handler in handlers)
            {
                int dot = handler.Function.LastIndexOf ('.');
                MethodInfo method = assembly.GetType (handler.Function.Substring (0, dot)).GetMethod (handler.Function.Substring (dot + 1), BindingFlags.Public | BindingFlags.Static, null, new[] { typeof (string) }, null);
                Assert.True (null != method, handler.Keyin + " -> " + handler.Function);
                string[] words = handler.Keyin.Split (' ');
                // TG COMMAND <name> reaches <name>Command, as the code sends it; TG DTM CREATEFROMFILE its method; others TG <method>.
                if (words.Length == 3 && words[1] == "COMMAND")
                    Assert.Equal (words[2] + "COMMAND", method.Name.ToUpperInvariant ());
                else if (words.Length == 2)
                    Assert.Equal (words[1], method.Name.ToUpperInvariant ());
            }
        }

        [Fact]
        public void ADesignFileOpensTheProjectPanelLibrariesDetachItAndDwgIsRefused ()
        {
            string file = OpenDesignFile (".dgn");
            DockingWindowManager windows = (DockingWindowManager)App.WindowManager;
            Assert.True (windows.WindowExists (DockingWindowManager.PROJECT_WINDOW_ID));
            ModelReference data = App.ProjectControl.ProjectDataModel.GetModelReference ();
            Assert.Equal (AppCfg.ProjectDataModelName, data.Name);

            // Saved with the file, the project is loaded from its data model when the file opens again.
            CPProjectControl first = App.ProjectControl;
            TopoGraphSession.Keyins ("filedesign", "rd=" + file);
            Assert.NotSame (first, App.ProjectControl);
            Assert.Same (data, App.ProjectControl.ProjectDataModel.GetModelReference ());

            TopoGraphSession.Keyins ("tg window delete_tg_model");
            Assert.DoesNotContain (ModelReference.Models, m => m.Name == AppCfg.ProjectDataModelName);

            OpenDesignFile (".dgnlib");
            Assert.Null (App.ProjectControl);

            // The refusal is an error box (Mono draws its text: the title is read).
            string title = null;
            TopoGraphSession.AnswerDialog ("MessageBoxForm", f => title = f.Text, DialogResult.OK, "rd=" + Path.Combine (Path.GetTempPath (), "drawing.dwg"));
            Assert.Equal ("Error", title);
            Assert.Null (App.ProjectControl);
        }

        [Fact]
        public void TheRefusedLicenceHidesTheTreeAndKeepsGatedKeyinsShut ()
        {
            OpenDesignFile (".dgn");
            Assert.NotEqual ("LICENSE_STATUS_Ok", TGLicensingProxy.TgLicenseStatus);
            Assert.True (TGLicensingProxy.IsTgTrialExpired);
            Assert.False (TopoGraphSession.Find<Control> (App.ProjectControl, "treeViewProject").Visible);
            Assert.True (TopoGraphSession.Find<Control> (App.ProjectControl, "labelExpired").Visible);

            // A gated keyin opens nothing: the timer would close any dialog it showed.
            bool opened = false;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form> ().Where (f => f.Modal).ToArray ())
                    {
                        opened = true;
                        form.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start ();
                string output = TopoGraphSession.Keyins ("tg userservicenote", "tg crosssectionstemplates", "tg projroadssettings",
                    "tg saveashorizontalalignment", "tg approadssettings");
                Assert.DoesNotContain ("CPTgSaveHAlignmentCmd", output);
            }
            Assert.False (opened);
        }

        [Fact]
        public void SettingsSavedToAFileAreReadBack ()
        {
            OpenDesignFile (".dgn");
            string folder = Path.Combine (Path.GetTempPath (), "tg-settings-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (folder);
            int precision = AppCfg.Instance.AppSettings.LinearPrecision;
            TopoGraphSession.AnswerDialog ("DlgSaveObject", delegate (Form f)
            {
                TextBox[] boxes = f.Controls.OfType<TextBox> ().ToArray ();
                boxes[0].Text = "mine";
                boxes[1].Text = folder;
                f.Controls.OfType<Button> ().Single (b => b.Text == "OK").PerformClick ();
            }, DialogResult.OK, "tg appsavesettings");
            string saved = Path.Combine (folder, "mine.tg3dcfg");
            Assert.True (File.Exists (saved));
            Assert.Equal (folder, AppCfg.Instance.SettingsPath);

            AppCfg.Instance.AppSettings.LinearPrecision = precision + 3;
            MSDocumentManager.AnswerFileName = saved;
            TopoGraphSession.Keyins ("tg apploadsettings");
            Assert.Equal (precision, AppCfg.Instance.AppSettings.LinearPrecision);
        }

        [Theory]
        [InlineData ("tg applicationsettings")]
        [InlineData ("tg projectsettings")]
        public void TheSettingsDialogShowsOkAndKeepsTheChangeItConfirms (string keyin)
        {
            OpenDesignFile (".dgn");
            string company = null, shown = null, okBounds = null;
            TopoGraphSession.AnswerDialog ("DlgSettings", delegate (Form f)
            {
                // OK within its panel, which spans the dialog: where a user sees it.
                Button ok = f.Controls.Cast<Control> ().SelectMany (c => c.Controls.OfType<Button> ()).Single (b => b.Text == "OK");
                if (!ok.Parent.ClientRectangle.Contains (ok.Bounds) || ok.Parent.Width != f.ClientSize.Width)
                    okBounds = ok.Bounds + " in " + ok.Parent.Bounds;
                Dialogs.DlgSettings dialog = (Dialogs.DlgSettings)f;
                company = dialog.Settings.CompanyName;
                dialog.Settings.CompanyName = "Changed";
                ok.PerformClick ();
            }, DialogResult.None, keyin);
            Assert.Null (okBounds);
            // Opened again it shows the change (then the name goes back, for the other tests).
            TopoGraphSession.AnswerDialog ("DlgSettings", delegate (Form f)
            {
                shown = ((Dialogs.DlgSettings)f).Settings.CompanyName;
                ((Dialogs.DlgSettings)f).Settings.CompanyName = company;
            }, DialogResult.OK, keyin);
            Assert.Equal ("Changed", shown);
        }

        [Fact]
        public void TheTogglesFlipAndTheSettingsKeepTheirState ()
        {
            OpenDesignFile (".dgn");
            bool free = App.MenuItemToggleManager.FreeElement, join = App.MenuItemToggleManager.JoinPoints;
            TopoGraphSession.Keyins ("tg freecreation", "tg joinpoints");
            Assert.Equal (!free, App.MenuItemToggleManager.FreeElement);
            Assert.Equal (!free, AppCfg.Instance.FreeCreation);
            Assert.Equal (!join, App.MenuItemToggleManager.JoinPoints);
            Assert.Equal (!join, AppCfg.Instance.JoinPoints);
            TopoGraphSession.Keyins ("tg freecreation", "tg joinpoints");
            Assert.Equal (free, AppCfg.Instance.FreeCreation);
            Assert.Equal (join, AppCfg.Instance.JoinPoints);
        }

        [Fact]
        public void TheDebugWindowTracesKeyinsAndTheTestFeaturesAreRefused ()
        {
            OpenDesignFile (".dgn");
            TopoGraphSession.Keyins ("tg window show");
            DockingWindowManager windows = (DockingWindowManager)App.WindowManager;
            Assert.True (windows.WindowExists (DockingWindowManager.DEBUG_WINDOW_ID));
            TopoGraphSession.Keyins ("tg freecreation", "tg freecreation", "tg testmarkfeature");
            Control traceWindow = (Control)typeof (DockingWindowManager).GetField ("_testingControl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (windows);
            ListBox trace = TopoGraphSession.Find<ListBox> (traceWindow, "messageListBox");
            string[] lines = trace.Items.Cast<string> ().ToArray ();
            Assert.Contains ("FreeCreation", lines);
            Assert.Contains ("Mark feature result: " + TGLicensingProxy.MarkFeature (TGFeatureIds.TEST), lines);
            Assert.NotEqual (0, TGLicensingProxy.MarkFeature (TGFeatureIds.TEST));

            TopoGraphSession.AnswerDialog ("DlgTgLicense", null, DialogResult.OK, "tg debug license");
        }

        [Fact]
        public void EachLineOfTheCommandFileIsSentAsATgCommand ()
        {
            string file = Path.GetTempFileName ();
            File.WriteAllLines (file, new[] { "NOSUCHONE", "", "  TG COMMAND NOSUCHTWO  " });
            MSDocumentManager.AnswerFileName = file;
            string output = TopoGraphSession.Keyins ("tg runcommands");
            Assert.Contains ("Unknown keyin: TG COMMAND NOSUCHONE", output);
            Assert.Contains ("Unknown keyin: TG COMMAND NOSUCHTWO", output);
            Assert.DoesNotContain ("COMMAND TG COMMAND", output);
        }
    }
}
