using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.Remoting;
using TextEditor;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace TextEditor.Tests
{
    public class SymbolSelectorTests
    {
        private static readonly IRemoteable s_addIn;

        static SymbolSelectorTests ()
        {
            HostSession.DefineConfigurationVariable ("MS_ARCHIVE", Path.GetDirectoryName (typeof (SymbolSelector).Assembly.Location) + "/");
            s_addIn = (IRemoteable)HostSession.LoadAddIn (typeof (SymbolSelector).Assembly.Location);
        }

        [Fact]
        public void WriteDescriptionsListsEachNamedCodePointOfTheShippedTable ()
        {
            string file = Path.GetTempFileName ();
            try
            {
                Assert.True (HostSession.ProcessKeyin ("SYMBOLSELECTOR WRITEDESCRIPTIONS " + file));
                string[] lines = File.ReadAllLines (file);
                Assert.Contains ("0041 LATIN CAPITAL LETTER A", lines);
                Assert.Contains ("20AC EURO SIGN", lines);
                Assert.DoesNotContain (lines, l => l.StartsWith ("0000 ") || l.StartsWith ("4E00 "));
                Assert.All (lines, l => Assert.Matches ("^[0-9A-F]{4} [ -~]+$", l));
            }
            finally
            {
                File.Delete (file);
            }
        }

        [Fact]
        public void TheRemotingObjectIsMadeOnceAndAFileThatCannotBeCreatedWritesNothing ()
        {
            MarshalByRefObject remote = s_addIn.GetMarshalByRefObject ();
            Assert.IsType<Remote> (remote);
            Assert.Same (remote, s_addIn.GetMarshalByRefObject ());
            Assert.True (HostSession.ProcessKeyin ("SYMBOLSELECTOR WRITEDESCRIPTIONS /no/such/folder/out.txt"));
            Assert.False (File.Exists ("/no/such/folder/out.txt"));
        }

        [DllImport ("libwordlib.so")]
        private static extern IntPtr standin_insertedText ();

        // Open shows the grid of the font's characters read from its cmap (the first is the space); a double click on
        // the first cell inserts it into the word processor; Close drops the window.
        [Fact]
        public void OpenShowsTheFontsCharactersAndADoubleClickInsertsOne ()
        {
            FieldInfo symbol = typeof (SymbolSelector).GetField ("m_symbol", BindingFlags.Static | BindingFlags.NonPublic);
            Assert.True (HostSession.ProcessKeyin ("SYMBOLSELECTOR OPEN DejaVu Sans"));
            Form window = (Form)symbol.GetValue (null);
            Assert.NotNull (window);
            Assert.True (window.Visible);
            Control grid = window.Controls.Cast<Control> ().Single (c => c.GetType ().Name == "CharGrid");
            foreach (string click in new[] { "OnMouseClick", "OnMouseDoubleClick" })
                typeof (Control).GetMethod (click, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke (grid, new object[] { new MouseEventArgs (MouseButtons.Left, 2, 1, 1, 0) });
            Assert.Equal (" ", Marshal.PtrToStringUni (standin_insertedText ()));

            Assert.True (HostSession.ProcessKeyin ("SYMBOLSELECTOR CLOSE"));
            Assert.Null (symbol.GetValue (null));
        }

        /// <summary>Runs the action; when a visible form of type T shows, answer runs on it and it closes with OK.</summary>
        private static void Answer<T> (Action action, Action<T> answer) where T : Form
        {
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    T form = Application.OpenForms.OfType<T> ().FirstOrDefault (f => f.Visible);
                    if (null == form)
                        return;
                    timer.Stop ();
                    answer (form);
                    form.DialogResult = DialogResult.OK;
                };
                timer.Start ();
                action ();
            }
        }

        // With no setting the favourites are kept in the user's preferences folder; Manage favourites lists each as
        // its code and description.
        [Fact]
        public void AFavoriteIsKeptInTheUsersPreferencesAndListedByCodeAndDescription ()
        {
            Assert.True (HostSession.ProcessKeyin ("SYMBOLSELECTOR OPEN DejaVu Sans"));
            SymbolInsertor window = (SymbolInsertor)typeof (SymbolSelector).GetField ("m_symbol", BindingFlags.Static | BindingFlags.NonPublic).GetValue (null);
            Answer<AddToFavoriteDialog> (() => window.AddToFavoriteList ('\u00A9'), f => f.Controls.OfType<TextBox> ().Single ().Text = "copyright sign");
            string file = Bentley.Internal.MicroStation.Environment.ExpandVariable ("_USTN_HOMEPREFS") + "FavoriteSymbols.xml";
            Assert.StartsWith (System.Environment.GetFolderPath (System.Environment.SpecialFolder.ApplicationData), file);
            Assert.Contains ("<Code>169</Code>", File.ReadAllText (file));
            string[] listed = null;
            Answer<ManageFavoriteList> (() => window.Controls.Find ("m_manageFavList", false).OfType<Button> ().Single ().PerformClick (),
                f => { ListBox list = f.Controls.OfType<ListBox> ().Single (); listed = list.Items.Cast<object> ().Select (list.GetItemText).ToArray (); });
            Assert.Equal (new[] { "169 copyright sign" }, listed);
            Assert.True (HostSession.ProcessKeyin ("SYMBOLSELECTOR CLOSE"));
        }
    }
}
