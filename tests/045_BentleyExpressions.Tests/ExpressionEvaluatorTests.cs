using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Bentley.ECObjects.Expressions;
using Bentley.Expressions;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Xunit;

namespace Expressions.Tests
{
    /// <summary>A symbol provider loaded the way MS_SYMBOLPROVIDER_APPS loads them: created on load, adds itself.</summary>
    [Bentley.Expressions.InstanceOnLoad]
    public class TestProviderLoader
    {
        public TestProviderLoader ()
        {
            ExpressionEvaluator.AddSymbolsProvider (new TestProvider ());
        }
    }

    public class TestProvider : IECSymbolProvider
    {
        public string Name { get { return "TestProvider"; } }

        public void DocumentSymbols (XmlTextWriter writer) { }

        public void PublishSymbols (ref ECContext context, object contextObject, StringCollection requiredSymbolSets)
        {
            context.AddSymbol (new ValueSymbol ("Answer", 42));
        }

        public void SymbolUsageComplete (StringCollection contextStrings) { }
    }

    public class ExpressionEvaluatorTests : IDisposable
    {
        private static readonly object s_load = new object ();
        private readonly StringWriter m_output = new StringWriter ();
        private readonly TextWriter m_console = Console.Out;
        private readonly string m_folder = Path.Combine (Path.GetTempPath (), "expr-tests-" + Guid.NewGuid ().ToString ("N"));

        public ExpressionEvaluatorTests ()
        {
            lock (s_load)
            {
                if (!HostSession.IsAddInLoaded ("EVALUATOR"))
                {
                    HostSession.DefineConfigurationVariable ("MS_SYMBOLPROVIDER_APPS", typeof (TestProvider).Assembly.Location);
                    HostSession.LoadAddIn (typeof (ExpressionEvaluatorApp).Assembly.Location);
                }
            }
            Directory.CreateDirectory (m_folder);
            NamedExpressionManager.LoadNamedExpressions (false).Cast<string> ().ToList ().ForEach (n => NamedExpressionManager.DeleteExpressionByName (n));
            SelectionSet.Clear ();
            Console.SetOut (m_output);
        }

        public void Dispose ()
        {
            Console.SetOut (m_console);
            SelectionSet.Clear ();
            Directory.Delete (m_folder, true);
        }

        private string Run (string keyin)
        {
            m_output.GetStringBuilder ().Clear ();
            Assert.True (HostSession.ProcessKeyin (keyin));
            return m_output.ToString ();
        }

        private static void Save (string name, string expression)
        {
            NamedExpressionManager.SaveToMasterFile (new NamedExpression (name, name, "", expression, null, null));
        }

        [Fact]
        public void EvaluatePrintsOnceWithoutSelectionAndOncePerSelectedElement ()
        {
            Assert.Contains ("(2+2)/4 = 1", Run ("expression evaluate (2+2)/4"));
            Assert.Contains ("1 + = ERROR_CantEvaluate", Run ("expression evaluate 1 +"));

            ModelReference model = new ModelReference ("m");
            SelectionSet.Add (new Element (model, Element.ElementType.LINE) { Weight = 2 });
            SelectionSet.Add (new Element (model, Element.ElementType.SHAPE) { Weight = 5 });
            string output = Run ("expression evaluate Weight * 10");
            Assert.Contains ("Weight * 10 = 20", output);
            Assert.Contains ("Weight * 10 = 50", output);
        }

        [Fact]
        public void AssignSetsEachSelectedElementUnderOneUndoMark ()
        {
            ModelReference model = new ModelReference ("m");
            Element a = new Element (model, Element.ElementType.LINE), b = new Element (model, Element.ElementType.LINE);
            SelectionSet.Add (a);
            SelectionSet.Add (b);
            int marks = UndoMark.History.Count;
            Run ("expression assign Weight = 1 + 2");
            Assert.Equal (3, a.Weight);
            Assert.Equal (3, b.Weight);
            Assert.Equal (marks + 1, UndoMark.History.Count);
            Assert.Equal ("UNDO_ApplyExpressionAssignment", UndoMark.History.Last ());
        }

        [Fact]
        public void NamedExpressionsAreFoundByNameOrReported ()
        {
            Save ("Half", "10/2");
            Assert.Contains ("10/2 = 5", Run ("expression evaluatenamedexpression half"));
            Assert.Contains ("[Nope] ERROR_NoExpressionFound", Run ("expression evaluatenamedexpression Nope"));
            Assert.Contains ("[Nope] ERROR_NoExpressionFound", Run ("expression assignnamedexpression Nope"));
        }

        [Fact]
        public void DeletingRecordsAnUndoStepOnlyWhenSomethingWentAway ()
        {
            Save ("A", "1");
            Save ("B", "2");
            int marks = UndoMark.History.Count;
            Assert.Contains ("[A] ERROR_NamedExpressionDeleted", Run ("expression deleteexpressions A"));
            Assert.Contains ("[A] ERROR_NoExpressionFound", Run ("expression deleteexpressions A"));
            Assert.Equal (marks + 1, UndoMark.History.Count);
            Run ("expression deleteallexpressiondata");
            Assert.Equal ("UNDO_DeleteAllExpressionData", UndoMark.History.Last ());
            Assert.Empty (NamedExpressionManager.LoadNamedExpressions (false));
        }

        [Fact]
        public void ExportedXmlLoadsBackAndDumpListsTheNames ()
        {
            Save ("Area", "3*4");
            NamedExpressionManager.SaveToMasterFile (new NamedExpressionKeyword ("Model", "Model", "", "DesignModel"));
            string file = Path.Combine (m_folder, "e.xml");
            HostSession.DefineConfigurationVariable ("MS_DGNLIB_EXPORT_ENCODING", "UTF16");
            try
            {
                Run ("expression exportxmlfile " + file);
            }
            finally
            {
                HostSession.DefineConfigurationVariable ("MS_DGNLIB_EXPORT_ENCODING", "");
            }
            byte[] bytes = File.ReadAllBytes (file);
            Assert.Equal (new byte[] { 0xFF, 0xFE }, bytes.Take (2).ToArray ());
            Run ("expression deleteallexpressiondata");
            Run ("expression loadxmlfile " + file);
            Assert.Equal ("Begin Expression List\nArea\nEnd Expression List\n", Run ("expression dumpexpressions").Replace ("\r", ""));
            Assert.NotNull (NamedExpressionManager.GetKeywordByName ("Model"));
            Assert.Contains ("missing.xml", Run ("expression loadxmlfile " + Path.Combine (m_folder, "missing.xml")));
        }

        [Fact]
        public void ReportsTransformTheExpressionsAndListTheDocumentedSymbols ()
        {
            Save ("Area", "3*4");
            string html = Path.Combine (m_folder, "r.html");
            HostSession.DefineConfigurationVariable ("MS_NAMEDEXPRESSION_REPORT_STYLESHEET", Path.Combine (Path.GetDirectoryName (typeof (ExpressionEvaluatorApp).Assembly.Location), "NamedExpressions.xsl"));
            string graphics = Environment.GetEnvironmentVariable ("DISPLAY");
            Environment.SetEnvironmentVariable ("DISPLAY", null);
            try
            {
                Run ("expression reportexpressions " + html);
            }
            finally
            {
                Environment.SetEnvironmentVariable ("DISPLAY", graphics);
            }
            Assert.Contains ("<td>3*4</td>", File.ReadAllText (html, Encoding.Unicode));

            string report = Run ("expression reportsymbols");
            string path = report.Substring (report.IndexOf (": ") + 2).Trim ();
            string text = File.ReadAllText (path);
            Assert.Contains ("GetExpandedConfigVar", text);
            Assert.Contains ("The snap mode Center.", text);
        }

        [Fact]
        public void EditDialogListsEachKeywordByItsLabel ()
        {
            Run ("expression edit");
            System.Windows.Forms.CheckedListBox keywords = System.Windows.Forms.Application.OpenForms.OfType<NamedExpressionDialog> ().Single ().Controls.Find ("m_KeywordCheckedListBox", true).OfType<System.Windows.Forms.CheckedListBox> ().Single ();
            Assert.Contains ("LABEL_Annotation", keywords.Items.Cast<object> ().Select (keywords.GetItemText));
        }

        [Fact]
        public void AKeywordRenamedAndThenDeletedInTheKeywordDialogLeavesTheFile ()
        {
            NamedExpressionManager.SaveToMasterFile (new NamedExpressionKeyword ("Kerb", "Kerb", "", ""));
            Run ("expression edit");
            NamedExpressionDialog dialog = System.Windows.Forms.Application.OpenForms.OfType<NamedExpressionDialog> ().Single ();
            System.Windows.Forms.ToolStrip[] strips = dialog.Controls.Find ("m_FilterToolStrip", true).OfType<System.Windows.Forms.ToolStrip> ().ToArray ();
            strips.SelectMany (t => t.Items.Cast<System.Windows.Forms.ToolStripItem> ()).Single (b => b.Name == "m_NewExpressionToolStripButton").PerformClick ();
            EventHandler drive = null;
            drive = delegate
            {
                KeywordDialog keywordDialog = System.Windows.Forms.Application.OpenForms.OfType<KeywordDialog> ().SingleOrDefault ();
                if (null == keywordDialog)
                    return;
                System.Windows.Forms.Application.Idle -= drive;
                System.Windows.Forms.ListBox list = keywordDialog.Controls.Find ("m_KeyWordListBox", true).OfType<System.Windows.Forms.ListBox> ().Single ();
                list.SelectedIndex = list.Items.Cast<object> ().Select (list.GetItemText).ToList ().IndexOf ("Kerb");
                keywordDialog.Controls.Find ("m_NameTextBox", true).Single ().Text = "Curb";
                keywordDialog.Controls.Find ("m_KeyWordToolStrip", true).OfType<System.Windows.Forms.ToolStrip> ().Single ().Items["m_DeleteKeyTSButton"].PerformClick ();
                System.Windows.Forms.Button ok = keywordDialog.Controls.Find ("m_OKButton", true).OfType<System.Windows.Forms.Button> ().Single ();
                if (ok.Enabled)
                    ok.PerformClick ();
                else
                    keywordDialog.Close ();
            };
            System.Windows.Forms.Application.Idle += drive;
            System.Windows.Forms.ToolStrip menu = dialog.Controls.Find ("m_MainMenuStrip", true).OfType<System.Windows.Forms.ToolStrip> ().Single ();
            menu.Items.OfType<System.Windows.Forms.ToolStripMenuItem> ().SelectMany (m => m.DropDownItems.Cast<System.Windows.Forms.ToolStripItem> ()).Single (m => m.Name == "m_EditKeywordsMenuItem").PerformClick ();
            dialog.Close ();
            Assert.Null (NamedExpressionManager.GetKeywordByName ("Kerb"));
        }

        [Fact]
        public void AnExpressionMadeInTheDialogEvaluatesByNameWithTheSymbolSetsItUses ()
        {
            Run ("expression edit");
            NamedExpressionDialog dialog = System.Windows.Forms.Application.OpenForms.OfType<NamedExpressionDialog> ().Single ();
            Bentley.ECObjects.UI.ExpressionBuilder builder = dialog.Controls.Find ("expressionBuilder", true).OfType<Bentley.ECObjects.UI.ExpressionBuilder> ().Single ();
            Assert.NotEmpty (builder.Controls.OfType<System.Windows.Forms.ListBox> ().Single ().Items);
            System.Windows.Forms.ToolStripItem[] buttons = dialog.Controls.Find ("m_FilterToolStrip", true).OfType<System.Windows.Forms.ToolStrip> ().SelectMany (t => t.Items.Cast<System.Windows.Forms.ToolStripItem> ()).ToArray ();
            buttons.Single (b => b.Name == "m_NewExpressionToolStripButton").PerformClick ();
            dialog.Controls.Find ("m_NameTextBox", true).Single ().Text = "SheetTitle";
            builder.Controls.OfType<System.Windows.Forms.TextBox> ().Single ().Text = "\"Plan \" & Session.ActiveModelName";
            buttons.Single (b => b.Name == "m_SaveExpressionToolStripButton").PerformClick ();
            dialog.Close ();
            Assert.Contains ("= Plan Default", Run ("expression evaluatenamedexpression SheetTitle"));
        }

        [Fact]
        public void LibraryEvaluatesWithPublishedAndAddedProviders ()
        {
            ExpressionEvaluator evaluator = ExpressionEvaluator.Instance;
            HostSession.DefineConfigurationVariable ("EXPR_TEST", "abc");
            Assert.Equal ("abc!", evaluator.EvaluateExpression ("ConfigVar.GetExpandedConfigVar(\"EXPR_TEST\") & \"!\"", null, null));
            Assert.Equal (42, evaluator.EvaluateExpression ("Answer", null, null));
            StringCollection onlyMenuMarks = new StringCollection { "MenuMark" };
            Assert.Equal (1, evaluator.EvaluateExpression ("MenuMark.Check", null, onlyMenuMarks));
            Assert.ThrowsAny<Exception> (() => evaluator.EvaluateExpression ("SnapMode.Center", null, onlyMenuMarks));
            Assert.ThrowsAny<Exception> (() => evaluator.EvaluateExpression ("Application.ProductID.GetID()", null, new StringCollection { "Application" }));
            ExpressionEvaluator.RemoveSymbolsProvider ("TestProvider");
            Assert.ThrowsAny<Exception> (() => evaluator.EvaluateExpression ("Answer", null, null));
            ExpressionEvaluator.AddSymbolsProvider (new TestProvider ());
        }
    }
}
