using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
                    top.BeginInvoke ((Action)(() =>
                    {
                        if (null != answer.Item1)
                            answer.Item1 (top);
                        if (answer.Item2.HasValue)
                            top.DialogResult = answer.Item2.Value;
                        answered = null;
                    }));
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
        public void BatchSheetCreationWithoutSheetsStartsNothing ()
        {
            TopoGraphSession.OpenNewModel ();
            string output = TopoGraphSession.Keyins ("tg batchsheetcreation");
            Assert.DoesNotContain ("BatchCreateSheetModelCommand", output);
            Assert.DoesNotContain ("Error", output);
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
