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
    }
}
