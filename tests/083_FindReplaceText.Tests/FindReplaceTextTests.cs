using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using FindReplaceText;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace FindReplaceText.Tests
{
    /// <summary>The CHNGTXT keyins run through the host on text elements of the active model.</summary>
    public class FindReplaceTextTests
    {
        static FindReplaceTextTests ()
        {
            HostSession.LoadAddIn (typeof (FindReplaceTextApp).Assembly.Location);
        }

        private static Element Text (string text)
        {
            return new Element (ModelReference.Active, Element.ElementType.TEXT) { Text = text };
        }

        /// <summary>A text at x, y (master units).</summary>
        private static Element Text (string text, double x, double y)
        {
            Element element = Text (text);
            element.Points.Add (new DPoint3d (x * ModelReference.Active.UorPerMaster, y * ModelReference.Active.UorPerMaster, 0));
            return element;
        }

        /// <summary>Runs the keyins (after clearing the options a test may have left) and returns what the host printed.</summary>
        private static string Keyins (params string[] keyins)
        {
            TextWriter saved = Console.Out;
            StringWriter output = new StringWriter ();
            Console.SetOut (output);
            try
            {
                foreach (string keyin in new[] { "FIND DIALOG SEARCHINSIDEFENCE False", "FIND DIALOG REGEX False", "FIND DIALOG WHOLEWORDS False", "FIND DIALOG MATCHCASE False" }.Concat (keyins))
                    Assert.True (HostSession.ProcessKeyin (keyin), keyin);
            }
            finally
            {
                Console.SetOut (saved);
            }
            return output.ToString ();
        }

        [Fact]
        public void FindShowsTheNextMatchAndChangeReplacesItThenMovesOn ()
        {
            Element first = Text ("alpha beta"), second = Text ("gamma ALPHA");
            string output = Keyins ("FIND DIALOG SEARCHSTRING alpha", "FIND DIALOG REPLACESTRING omega", "CHANGE TEXT FIND", "CHANGE TEXT CHANGE");
            Assert.Contains ("Info: Found \"alpha\" in \"alpha beta\"", output);
            Assert.Contains ("Info: Found \"ALPHA\" in \"gamma ALPHA\"", output);
            Assert.Equal ("omega beta", first.Text);
            Assert.Equal ("gamma ALPHA", second.Text);
        }

        [Fact]
        public void ChangeSingleReplacesTheMatchShownThenMovesOn ()
        {
            Element first = Text ("ROOM 1"), shown = Text ("ROOM 7"), next = Text ("hall room");
            string output = Keyins ("FIND DIALOG SEARCHSTRING ROOM", "FIND DIALOG REPLACESTRING Suite", "CHANGE TEXT FIND", "CHANGE TEXT CHANGE", "CHANGE TEXT SINGLE");
            Assert.Contains ("Info: Found \"ROOM\" in \"ROOM 7\"", output);
            Assert.Equal (new[] { "Suite 1", "Suite 7", "hall room" }, new[] { first.Text, shown.Text, next.Text });
        }

        [Fact]
        public void ChangeAllFilteredReplacesEveryMatchOfTheOptions ()
        {
            Element first = Text ("cut cutter Cut"), second = Text ("cot");
            string output = Keyins ("FIND DIALOG SEARCHSTRING c([ou])t", "FIND DIALOG REPLACESTRING p$1t", "FIND DIALOG REGEX True", "FIND DIALOG WHOLEWORDS True",
                                    "FIND DIALOG MATCHCASE True", "CHANGE TEXT ALLFILTERED");
            Assert.Equal ("put cutter Cut", first.Text);
            Assert.Equal ("pot", second.Text);
            Assert.Contains ("Info: Search complete: 2 of 2 replaced", output);
        }

        // Without a fence the fence keyins refuse; with one, each changes the texts inside it only.
        [Fact]
        public void FenceChangeNeedsAFenceChangesInsideItAndBadOptionsAreRefused ()
        {
            Element text = Text ("fenced word");
            string output = Keyins ("FIND DIALOG MATCHCASE maybe", "FIND DIALOG SEARCHSTRING [", "FIND DIALOG REGEX True", "CHANGE TEXT FIND",
                                    "FIND DIALOG REGEX False", "FIND DIALOG SEARCHSTRING fenced", "FIND DIALOG REPLACESTRING open", "FENCE CHANGE TEXT");
            Assert.Contains ("Error: No fence is active", output);
            Assert.Equal ("fenced word", text.Text);
            Assert.Contains ("Error: FormatException: String was not recognized as a valid Boolean.", output);
            Assert.Contains ("Error: Invalid regular expression: [", output);

            Element[] texts = { Text ("fenced word", 102, 103), Text ("fenced word", 120, 105), Text ("fenced word", 108, 109), Text ("fenced word", 95, 100) };
            Keyins ("PLACE FENCE", "XY=100,100", "XY=110,100", "XY=110,110", "XY=100,110", "RESET");
            Assert.Contains ("Info: Search complete: 2 of 2 replaced", Keyins ("FIND DIALOG SEARCHSTRING fenced", "FIND DIALOG REPLACESTRING open", "FENCE CHANGE TEXT"));
            Assert.Contains ("Info: Search complete: 2 of 2 replaced", Keyins ("FIND DIALOG SEARCHSTRING word", "FIND DIALOG REPLACESTRING text", "CHANGE TEXT FENCE"));
            Assert.Equal (new[] { "open text", "fenced word", "open text", "fenced word" }, texts.Select (t => t.Text));
            Assert.Equal ("fenced word", text.Text);
        }

        [Fact]
        public unsafe void ZoomLevelKeepsItsLastValueOutsideTwoTo128 ()
        {
            Keyins ("FIND DIALOG ZOOMLEVEL 64", "FIND DIALOG ZOOMLEVEL 200", "FIND DIALOG ZOOMLEVEL 1");
            Assert.Equal (64.0, FindReplaceTextApp.Application.State->m_searchSpeed);
        }

        [Fact]
        public void AReadOnlyModelIsFoundInButNotChanged ()
        {
            Element text = Text ("locked value");
            ModelReference.Active.IsReadOnly = true;
            try
            {
                string output = Keyins ("FIND DIALOG SEARCHSTRING locked", "FIND DIALOG REPLACESTRING open", "CHANGE TEXT ALL");
                Assert.Equal ("locked value", text.Text);
                Assert.Contains ("Info: Found \"locked\" in \"locked value\"", output);
            }
            finally
            {
                ModelReference.Active.IsReadOnly = false;
            }
        }

        // The dialog shows the search string keyed in before and while it is open, and sends its fields as keyins.
        [Fact]
        public void TheDialogShowsTheSearchStringAndSendsItsFieldsAsKeyins ()
        {
            Element text = Text ("typed needle");
            Keyins ("FIND DIALOG SEARCHSTRING typed", "DIALOG TEXT");
            Findreplacetextui dialog = FindReplaceTextApp.Application.ActiveDialog;
            Assert.True (dialog.Visible);
            TextBox find = (TextBox)dialog.Controls.Find ("findComboBox", true).Single ();
            TextBox replace = (TextBox)dialog.Controls.Find ("replaceComboBox", true).Single ();
            Assert.Equal ("typed", find.Text);
            Keyins ("FIND DIALOG SEARCHSTRING hello world");
            Assert.Equal ("hello world", find.Text);
            find.Text = "needle";
            replace.Text = "pin";
            Keyins ("CHANGE TEXT SINGLE");
            Assert.Equal ("typed pin", text.Text);
            dialog.Close ();
            Assert.Null (FindReplaceTextApp.Application.ActiveDialog);
        }
    }
}
