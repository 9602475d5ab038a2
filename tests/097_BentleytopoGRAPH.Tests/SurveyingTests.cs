using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.Surveying;
using Bentley.topoGRAPH.Forms;
using TortaTix.Surveying;
using TortaTix.Surveying.GeoDatum;
using Xunit;
using ComUtilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>The surveying jobs (registers, settings, styles, points file, batch sheets, communication): the keyins through the host, and the rules they rest on.</summary>
    public class SurveyingTests
    {
        /// <summary>
        /// Runs the keyins while a timer answers the modal dialogs as a user would, one step at a time: the topmost
        /// dialog is recorded (a message box by its text), the step's action runs on it, then it closes with the step's
        /// result (none: it stays open, as when closing is refused). Dialogs beyond the steps are cancelled. Returns
        /// the dialogs seen, in order.
        /// </summary>
        private static List<string> Answer (Tuple<Action<Form>, DialogResult?>[] steps, params string[] keyins)
        {
            List<string> seen = new List<string> ();
            int step = 0;
            Form answered = null;
            using (Timer timer = new Timer ())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    Form top = Application.OpenForms.Cast<Form> ().LastOrDefault (f => f.Visible && f.Modal);
                    if (null == top || top == answered)
                        return;
                    answered = top;
                    seen.Add (top.GetType ().Name == "MessageBoxForm" ? "Message: " + MessageText (top) : top.Name);
                    Tuple<Action<Form>, DialogResult?> answer = step < steps.Length ? steps[step++] : Tuple.Create<Action<Form>, DialogResult?> (null, DialogResult.Cancel);
                    // Answered after the tick, so that a dialog the answer opens gets its own ticks.
                    top.BeginInvoke (() =>
                    {
                        if (null != answer.Item1)
                            answer.Item1(top);
                        if (answer.Item2.HasValue)
                            top.DialogResult = answer.Item2.Value;
                        answered = null;
                    });
                };
                timer.Start ();
                TopoGraphSession.Keyins (keyins);
            }
            return seen;
        }

        private static Tuple<Action<Form>, DialogResult?> Step (Action<Form> action, DialogResult? result)
        {
            return Tuple.Create (action, result);
        }

        /// <summary>The text a message box shows (the runtime's message box keeps it in a field).</summary>
        private static string MessageText (Form box)
        {
            return (string)box.GetType ().GetField ("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (box);
        }

        private static void Click (Form form, string button)
        {
            ((IButtonControl)form.Controls.Find (button, true).Single ()).PerformClick ();
        }

        [Fact]
        public void SymbolsOnlyWarns ()
        {
            TopoGraphSession.OpenNewModel ();
            Assert.Equal (new[] { "Message: " + CPTG3DStrings.String18 }, Answer (new[] { Step (null, DialogResult.OK) }, "tg symbols"));
        }

        [Fact]
        public void EquipmentRegisterIsWrittenOnCloseAndABlankInstrumentKeepsItOpen ()
        {
            TopoGraphSession.OpenNewModel ();
            string file = AppCfg.Instance.EquipmentFilePath;
            File.Delete (file);
            List<string> seen = Answer (new[]
            {
                // A new instrument has no name and no serial number: closing is refused with both faults listed.
                Step (f => Click (f, "buttonNew"), null),
                Step (null, DialogResult.OK),
                Step (null, DialogResult.OK),
                // Deleting it (confirmed) leaves the reserved default, which closes and is written.
                Step (f => Click (f, "buttonDelete"), null),
                Step (null, DialogResult.Yes),
                Step (null, DialogResult.OK),
            }, "tg equipment");

            // The register's messages (their text is their name).
            Assert.Equal (new[] { "DlgEquipment", "DlgEquipment", "Message: EquipmentNameInvalid\nEquipmentSerialNumberInvalid\n" }, seen.Take (3));
            CPEquipmentCollection written = CPEquipmentCollection.Load (file);
            Assert.Equal (CPEquipment.GuidDefault, written.Single ().Guid);
        }

        [Fact]
        public void DatumRegisterIsWrittenOnClose ()
        {
            TopoGraphSession.OpenNewModel ();
            string file = AppCfg.Instance.DatumFilePath;
            File.Delete (file);
            Assert.Equal (new[] { "DlgDatum" }, Answer (new[] { Step (null, DialogResult.OK) }, "tg datum"));
            Assert.Equal (5, CPDatumCollection.Load (file).Count);
        }

        [Theory]
        [InlineData ("tg codes", "DlgDescriptionCodes")]
        [InlineData ("tg appsurveyingsettings", "DlgSurveyingOptions")]
        [InlineData ("tg projsurveyingsettings", "DlgSurveyingOptions")]
        public void CodesAndSurveyingSettingsOpenTheirDialogs (string keyin, string dialog)
        {
            TopoGraphSession.OpenNewModel ();
            Assert.Equal (new[] { dialog }, Answer (new[] { Step (null, DialogResult.OK) }, keyin));
        }

        [Fact]
        public void DescriptionCodesLoadedFromAFileReplaceTheSettingsCodesOnClose ()
        {
            TopoGraphSession.OpenNewModel ();
            CPGraphic.Document.Settings.CPSurveyingSettings settings = AppCfg.Instance.AppSettings.SurveyingSettings;
            TortaTix.Surveying.Coordinates.CPDescriptionCodeCollection before = settings.DescriptionCodes;
            string file = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N") + ".cod");
            TortaTix.Surveying.Coordinates.CPDescriptionCodeCollection codes = new TortaTix.Surveying.Coordinates.CPDescriptionCodeCollection ();
            codes.Add (new TortaTix.Surveying.Coordinates.CPDescriptionCode ("FENCE", "FN", null));
            Assert.True (codes.Save (file));
            try
            {
                List<string> seen = Answer (new[]
                {
                    // Load: the host's open dialog takes the file, the overwrite is confirmed; Close keeps the codes.
                    Step (f => { Bentley.Internal.MicroStation.MSDocumentManager.AnswerFileName = file; Click (f, "buttonLoad"); }, null),
                    Step (null, DialogResult.Yes),
                    Step (f => Click (f, "buttonClose"), null),
                }, "tg codes");
                Assert.Equal (new[] { "DlgDescriptionCodes", "Message: Confirm_overwrite", "DlgDescriptionCodes" }, seen);
                Assert.Equal (new[] { "FN" }, AppCfg.Instance.AppSettings.SurveyingSettings.DescriptionCodes.Select (c => c.Code));
            }
            finally
            {
                settings.DescriptionCodes = before;
                File.Delete (file);
            }
        }

        [Fact]
        public void BatchSheetCreationWithoutSheetsStartsNothing ()
        {
            TopoGraphSession.OpenNewModel ();
            string output = TopoGraphSession.Keyins ("tg batchsheetcreation");
            Assert.DoesNotContain ("BatchCreateSheetModelCommand", output);
            Assert.DoesNotContain ("Error", output);
        }

        [Fact]
        public void BatchSheetCreationRunsThePrintPreparationBatchOnEachTgSheet ()
        {
            TopoGraphSession.OpenNewModel ();
            TopoGraphSession.DefinePointCells ();
            // As the host's config defines it: the batch descriptions and sheet templates shipped with the add-in.
            Bentley.Internal.MicroStation.HostSession.DefineConfigurationVariable ("MS_GEOPRINTPREP_DIR", Path.Combine (Path.GetDirectoryName (typeof (TGApplication).Assembly.Location), "GeoPrintPrep"));
            // The print preparation add-in the host loads (host.cfg), which runs the batches.
            string printPreparation = Path.Combine (Path.GetDirectoryName (typeof (TGApplication).Assembly.Location), "PrintPreparation.dll");
            if (!Bentley.Internal.MicroStation.HostSession.LoadedAddIns.Any (a => a.GetType ().Assembly.Location == printPreparation))
                Bentley.Internal.MicroStation.HostSession.LoadAddIn (printPreparation);
            TopoGraphSession.Keyins ("tg sheet", "xy=0,0", "xy=100,0", "tg sheet", "xy=500,0", "xy=600,0");
            // All sheets (the tool settings' default) are taken when the pick ends; each batch makes a sheet model and
            // activates it (the drawing is made active again after it).
            Bentley.Internal.MicroStation.ModelReference drawing = Bentley.Internal.MicroStation.ModelReference.Active;
            string output = TopoGraphSession.Keyins ("tg batchsheetcreation", "reset", "mdl unload PrintPrep");
            Assert.Equal ("ABNT A0", Bentley.Internal.MicroStation.ModelReference.Active.Name);
            Bentley.Internal.MicroStation.ModelReference.Active = drawing;
            string[] viewports = output.Split ('\n').Where (l => l.Contains ("Primary Viewport")).ToArray ();
            Assert.Equal (2, viewports.Length);
            Assert.Contains ("origin 0.572, 0.411", viewports[0]);
            Assert.Contains ("origin 500.572, 0.411", viewports[1]);
        }

        [Theory]
        [InlineData ("1,3-4", new[] { 0, 2, 3 })]
        [InlineData (" 10 - 8 ", new[] { 9, 8, 7 })]
        [InlineData ("2,5-", new int[0])]
        [InlineData ("-3", new int[0])]
        [InlineData ("1-2-3", new int[0])]
        public void SheetNumbersTypedAreOneBasedRangesAndABadGroupClearsThem (string typed, int[] indices)
        {
            BatchCreateSheetModelUserControl control = new BatchCreateSheetModelUserControl (new HashSet<int> { 42 });
            control.Controls.Find ("textBoxSheetNumbers", true).Single ().Text = typed;
            Assert.Equal (indices, control.CurrentSheetNumbers.ToArray ());
        }

        [Fact]
        public void CommunicationWizardGoesOnOnlyOnceAnOperationOfTheModelIsChosen ()
        {
            TopoGraphSession.OpenNewModel ();
            List<bool> next = new List<bool> ();
            Action<Form> choose = delegate (Form f)
            {
                Func<string, ListBox> list = name => (ListBox)f.Controls.Find (name, true).Single ();
                Control buttonNext = f.Controls.Find ("buttonNext", true).Single ();
                next.Add (buttonNext.Enabled);
                list ("listBoxManufacturer").SelectedItem = "Topcon";
                list ("listBoxModel").SelectedIndex = 0;
                next.Add (buttonNext.Enabled);
                list ("listBoxOperation").SelectedIndex = 2;
                next.Add (buttonNext.Enabled);
                // Another model: its operations are listed again and none is chosen yet.
                list ("listBoxModel").SelectedIndex = 1;
                next.Add (buttonNext.Enabled);
            };
            Assert.Equal (new[] { "DlgCommunicationWizard" }, Answer (new[] { Step (choose, DialogResult.Cancel) }, "tg communication"));
            Assert.Equal (new[] { false, false, true, false }, next);
        }

        /// <summary>An SDR33 record: the fields at their 1-based columns, blank between.</summary>
        private static string SdrRecord (params object[] columnsAndTexts)
        {
            StringBuilder line = new StringBuilder ();
            for (int i = 0; i < columnsAndTexts.Length; i += 2)
                line.Append (' ', (int)columnsAndTexts[i] - 1 - line.Length).Append ((string)columnsAndTexts[i + 1]);
            return line.ToString ();
        }

        [Fact]
        public void CommunicationWizardFormatsACollectorsSdrFileIntoAFieldBookOfTheProject ()
        {
            TopoGraphSession.OpenNewModel ();
            AppCfg.Instance.SurveyPath = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (AppCfg.Instance.SurveyPath);
            // A total station's job: header (angles in degrees, metres), job, a station 1.5 m high, reflector 1.6 m,
            // two shots (slope distance, zenith, horizontal angle, description).
            File.WriteAllLines (Path.Combine (AppCfg.Instance.SurveyPath, "JOB1.SDR"), new[]
            {
                SdrRecord (1, "00NMSDR33 V04-04.02", 25, "12-NOV-26 10:00", 41, "11"),
                SdrRecord (1, "10NMSURVEY1"),
                SdrRecord (1, "02TP", 5, "ST1", 69, "1.500"),
                SdrRecord (1, "03NM", 5, "1.600"),
                SdrRecord (1, "09F1", 21, "ST2", 37, "100.000", 53, "90.0000", 69, "0.0000", 85, "RE"),
                SdrRecord (1, "09F1", 21, "P1", 37, "50.000", 53, "85.0000", 69, "45.0000", 85, "HOUSE"),
            });
            CPGraphic.Document.CPProjectDoc project = AppCfg.Instance.CurrentProjectDoc;
            // A step that fails closes the wizard (the run would wait on it) and fails the test.
            Exception fault = null;
            Action<Form> format = delegate (Form f)
            {
                try
                {
                    Func<string, ListBox> list = name => TopoGraphSession.Find<ListBox> (f, name);
                    list ("listBoxManufacturer").SelectedItem = "Sokkia";
                    list ("listBoxModel").SelectedIndex = 0;
                    list ("listBoxOperation").SelectedIndex = 2;
                    Click (f, "buttonNext");
                    // The survey folder's files of the model are listed; picking one reads its job.
                    TopoGraphSession.Find<ListView> (f, "listViewDataFile").Items.Cast<ListViewItem> ().Single (i => i.Text == "JOB1.SDR").Selected = true;
                    Assert.Equal ("SURVEY1", TopoGraphSession.Find<Control> (f, "editDocName").Text);
                    Click (f, "buttonNext");
                    Click (f, "buttonFinish");
                }
                catch (Exception e)
                {
                    fault = e;
                    f.Close ();
                }
            };
            string output = TopoGraphSession.Output (() => Assert.Equal (new[] { "DlgCommunicationWizard" }, Answer (new[] { Step (format, null) }, "tg communication")));
            Assert.Null (fault);
            Assert.DoesNotContain ("Error", output);

            CPGraphic.Document.CPDocumentInfo info = project.Content.Get (CPGraphic.Document.DocInfoType.Fieldbook).Single (d => d.Name == "SURVEY1");
            CPGraphic.Document.CPGraphDocSurveyFieldBook book = (CPGraphic.Document.CPGraphDocSurveyFieldBook)project.CreateGraphDoc (CPGraphic.Document.GraphDocType.SurveyingFieldBook, "", "");
            book.LoadFromMemory (project.ReadDataFromProjectModel (info.GraphDocFileID));
            CPSurveyStation station = book.SurveySessions.Single ().Stations.Single ();
            Assert.Equal ("ST1", station.Name);
            Assert.Equal (1.5, station.InstrumentHeight);
            Assert.Equal (new[] { "ST2", "P1" }, station.SightedPoints.Cast<CPSurveySightedPointTS> ().Select (p => p.Name));
            CPSurveySightedPointTS shot = station.SightedPoints[1];
            Assert.Equal (50.0, shot.SlopeDistance.Value, 6);
            Assert.Equal (Math.PI / 4, shot.DirectHorizontalAngle.Radian, 9);
            Assert.Equal (85 * Math.PI / 180, shot.DirectVerticalAngle.Radian, 9);
            Assert.Equal (1.6, shot.SignalHeight.Value, 6);
        }

        [Theory]
        [InlineData (CoordinateSystem.Topographical)]
        [InlineData (CoordinateSystem.UTM)]
        public void TraverseWizardStepsBackWithNothingCalculatedWhenTheTraverseCannotBeInitialised (CoordinateSystem system)
        {
            TopoGraphSession.OpenNewModel ();
            CPGraphic.Document.CPGraphDocSurveyFieldBook book = (CPGraphic.Document.CPGraphDocSurveyFieldBook)AppCfg.Instance.CurrentProjectDoc.CreateGraphDoc (CPGraphic.Document.GraphDocType.SurveyingFieldBook, "", "");
            DlgTraverseWizard wizard = new DlgTraverseWizard (book, null);
            Func<string, object> field = name => typeof (DlgTraverseWizard).GetField (name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue (wizard);
            // As the earlier pages leave them: a sequence A-B-C (the empty field book holds no angle for it), the
            // coordinate system, the conventional method chosen; the method page is the current one.
            object reference = field ("collectedRefData");
            CPStationInfoCollection sequence = (CPStationInfoCollection)reference.GetType ().GetProperty ("SequencePoints").GetValue (reference);
            foreach (string station in new[] { "A", "B", "C" })
                sequence.AddSequence (new CPStationSummary (null, station, null, 0));
            object tolerances = field ("collectedToleranceData");
            tolerances.GetType ().GetProperty ("CoordinateSystem").SetValue (tolerances, system);
            ((Janus.Windows.EditControls.UIRadioButton)field ("radioCoventional")).Checked = true;
            Janus.Windows.UI.Tab.UITab tabs = (Janus.Windows.UI.Tab.UITab)field ("uiTabTraverse");
            // The tabs raise their events once their window is made (the wizard's Load, which needs stations, is not run).
            Assert.NotEqual (IntPtr.Zero, tabs.Handle);
            typeof (DlgTraverseWizard).GetField ("Forward", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (wizard, false);
            tabs.SelectedTab = (Janus.Windows.UI.Tab.UITabPage)field ("pageMethod");
            Control misclosure = TopoGraphSession.Find<Control> (wizard, "lblAngularMisclosure");
            string shown = misclosure.Text;
            // Next (its handler: the wizard is not shown): the missing angle is reported, the wizard steps back and
            // calculates no angular misclosure.
            MethodInfo next = typeof (DlgTraverseWizard).GetMethod ("buttonNext_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.OK, () => next.Invoke (wizard, new object[] { null, EventArgs.Empty }));
            Assert.Equal (shown, misclosure.Text);
            wizard.Dispose ();
        }

        [Fact]
        public void AllStylesListsTheStylesOfTheTgObjectsAndOkRestylesThePoints ()
        {
            TopoGraphSession.OpenNewModel ();
            TopoGraphSession.DefinePointCells ();
            TopoGraphSession.Keyins ("tg command ponto 0 0 P1");
            int rows = 0;
            Action<Form> ok = delegate (Form f)
            {
                rows = ((DataGridView)f.Controls.Find ("gridStyles", true).Single ()).Rows.Count;
                Click (f, "buttonOK");
            };
            string output = TopoGraphSession.Output (() => Assert.Equal (new[] { "DlgStyle" }, Answer (new[] { Step (ok, null) }, "tg setallstyles")));
            Assert.True (rows > 0);
            Assert.DoesNotContain ("Error", output);
        }

        [Fact]
        public void SelectedTgPointsBecomeANewCoordinateDocumentOfTheProject ()
        {
            TopoGraphSession.OpenNewModel ();
            TopoGraphSession.DefinePointCells ();
            TopoGraphSession.Keyins ("tg command ponto 0 0 P1", "tg command ponto 10 5 P2");
            CPGraphic.Document.CPProjectDoc project = AppCfg.Instance.CurrentProjectDoc;
            int before = project.GetExistingNames (CPGraphic.Document.GraphDocType.Topographic).Count;
            // Nothing selected: no document.
            Assert.Empty (Answer (new Tuple<Action<Form>, DialogResult?>[0], "tg createtgpointsfile"));
            foreach (Bentley.Internal.MicroStation.Elements.Element element in Bentley.Internal.MicroStation.ModelReference.Active.Elements.ToArray ())
                Bentley.Internal.MicroStation.SelectionSet.Add (element);
            Action<Form> name = delegate (Form f)
            {
                f.Controls.Find ("editName", true).Single ().Text = "Survey points";
                Click (f, "buttonOk");
            };
            Assert.Equal (new[] { "DlgNewDocument" }, Answer (new[] { Step (name, null) }, "tg createtgpointsfile"));
            Assert.Equal (before + 1, project.GetExistingNames (CPGraphic.Document.GraphDocType.Topographic).Count);
            Assert.Contains ("Survey points", project.GetExistingNames (CPGraphic.Document.GraphDocType.Topographic));
            Bentley.Internal.MicroStation.SelectionSet.Clear ();
        }
    }
}
